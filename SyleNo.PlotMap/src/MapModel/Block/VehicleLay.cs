/*
 * Map overlay for a vehicle image that is fixed at 35 by 35 and reports its kind as Vehicle.
 */
using System;
using System.ComponentModel;
using MapCore;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.Block;
using Newtonsoft.Json;
namespace SyleNo.PlotMap.MapModel.Block
{
    /// <summary>
    /// 车辆贴图
    /// </summary>
    public class VehicleLay : OverLay
    {
        public VehicleLay(String path, double x, double y, double rotate)
            : base(path, x, y, rotate)
        {
            // These lines run after the base constructor, so they replace any image type or size
            // that it assigns.
            this.ImageType = MapCore.OverLayType.BlobImg;
            this.height = 35;
            this.width = 35;
        }
        [Description("类型"), JsonIgnore]
        public override OverType OverLayType
        {
            get { return OverType.Vehicle; }
        }
    }
}
