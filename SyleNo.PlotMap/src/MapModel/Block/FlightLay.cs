/*
 * Map overlay for an aircraft, linked to its FlightPlanInfo through Entity and OriginalObject. Its
 * type reports Copter for the 3号图 image and AirLay otherwise. Turning off CanChoose first drops
 * any current selection. FollowScale switches the drawn size between the aircraft's real
 * dimensions and a fixed 21 by 21.
 */
using MapCore;
using System.ComponentModel;
using SyleNo.Model;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.Common.Common.Helper;
using System;
using Newtonsoft.Json;
using System.Drawing;
using System.Linq;

namespace SyleNo.PlotMap.MapModel.Block
{
    /// <summary>
    /// 飞行器对象
    /// </summary>
    public class FlightLay : OverLay
    {
        /// <summary>
        /// 类型
        /// </summary>
        [Description("类型")]
        [JsonIgnore]
        override public OverType OverLayType
        {
            get 
            {
                if (ImageType == MapCore.OverLayType.显示程序集中的3号图)
                    return OverType.Copter;
                else
                    return OverType.AirLay;
            }
        }

        /// <summary>
        /// 是否启动 
        /// </summary>
        [Description("是否启动")]
        public bool IsAction
        {
            get;set;
        }

        /// <summary>
        /// 是否可以选择
        /// </summary>
        [Description("是否可以选中")]
        public new bool CanChoose 
        {
            get => base.CanChoose;
            set 
            {
                if (base.CanChoose!=value)
                {
                    // Selection is cleared while CanChoose is still true, and only then is the
                    // flag lowered; assigning the current value does nothing.
                    if (value == false)
                    {
                        UpdateSelect(false, true);
                    }
                    base.CanChoose = value;
                }
            }
        }
        /// <summary>
        /// 实体
        /// </summary>
        [JsonIgnore]
        public FlightPlanInfo Entity { get; set; }

        [Description("飞机是否跟着缩放")]
        public bool FollowScale 
        {
            get=> followScale;
            set 
            {
                followScale = value;
                // Example: MainWing 30 and PlaneLength 36 give a 36 by 36 icon. With no Entity the
                // size falls back to 40 by 40.
                if (followScale)
                {
                    float? dim = null;
                    if (Entity!=null)
                        dim = (float)Math.Max(Entity.MainWing, Entity.PlaneLength);
                    width = dim ?? 40;
                    height = dim ?? 40;
                }
                else 
                {
                    width =21;
                    height = 21;
                }
            }
        }

        public FlightLay(string path, double x, double y, double rotate)
            : base(path, x, y, rotate)
        {
             Icon= "./Image/OverLay/Fly/air.svg";

            // Starts as the 1号图 image at 40 by 40; the second constructor replaces the image type
            // after this body runs.
            this.ImageType = MapCore.OverLayType.显示程序集中的1号图;
            base.height = 40f;
            base.width = 40f;
        }

        public FlightLay(string path, double x, double y, double rotate, OverLayType overType):this(path,x,y,rotate)
        {
            this.ImageType = overType;
        }

        public double? InitHeight { get; set; }

        public object OriginalObject { get; set; }
    }
}
