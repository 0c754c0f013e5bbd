/*
 * A holding-procedure route for the map: a RouteInfo that carries a ProcedureWaitDetailInfo and
 * draws it as one rounded rectangle at the wait point. InitPoint looks up the detail's WaitPointId
 * in the supplied point list, stores the matching point back into the detail, and rebuilds
 * ListShapes around it. GetCenter then reads that stored point, so InitPoint must have found the
 * point before the centre is asked for. Clone copies the route part and the detail separately, so
 * the copy does not share the detail object.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Model;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    ///  等待程序对象
    /// </summary>
    [Serializable]
    [System.ComponentModel.Description("等待程序")]
    public class ProcedureWaitInfo : RouteInfo
    {
        /// <summary>
        /// These are static, so every instance starts from the same default position and name
        /// colours; the constructor applies them.
        /// </summary>
        private static System.Drawing.Color DefaultLoacationColor = System.Drawing.Color.AliceBlue;
        private static System.Drawing.Color DefaultNameColor = System.Drawing.Color.AliceBlue;


        /// <summary>
        /// The base RouteInfo constructor runs first and sets the shape colour to blue; the two
        /// lines below then override it with the holding defaults.
        /// </summary>
        public ProcedureWaitInfo() : base()
        {
            ShapeColor = ColorHelper.ColorToInt(DefaultLoacationColor);
            ShapeNameColor = ColorHelper.ColorToInt(DefaultNameColor);
        }

        /// <summary>
        /// 等待程序对象
        /// </summary>
        [System.ComponentModel.Description("等待程序信息")]
        [JsonProperty(propertyName: "procedureWaitInfo")]
        public ProcedureWaitDetailInfo ProcedureWaitData { get; set; }


        #region 方法
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // This follows the same shallow-copy-then-replace pattern as RouteInfo.Clone. The
            // layers are assigned through their property setters, so the clone's layer ids and
            // show flags are recomputed from the cloned layers.
            var data = (ProcedureWaitInfo)MemberwiseClone();
            Copy(data);
            data.LabelLayer = LabelLayer.Clone<BaseLayer>();
            data.PositionLayer = PositionLayer.Clone<BaseLayer>();
            // A null ProcedureWaitData stays null in the clone.
            data.ProcedureWaitData = ProcedureWaitData.Clone<ProcedureWaitDetailInfo>();
            return data;
        }

        /// <summary>
        /// 初始节点
        /// </summary>
        /// <param name="baseMapData">数据集</param>
        /// <param name="pointInfos">点集合</param>
        /// <param name="name"></param>
        /// <param name="color"></param>
        /// <param name="nameColor"></param>
        public override void InitPoint(BaseMapData baseMapData, IEnumerable<BasePointInfo> pointInfos, string name, int color, int nameColor)
        {
            // With no detail data the method does nothing. Existing shapes are kept, and layer
            // visibility is not updated, because this override does not call the base InitPoint.
            if (ProcedureWaitData != null)
            {
               // The HasValue test means a detail with no WaitPointId matches no point at all.
               // Otherwise the first point whose PointId equals the wait point id is taken, and
               // any later duplicates are ignored.
               var point= pointInfos.Where(w => ProcedureWaitData.WaitPointId.HasValue && w.PointId == ProcedureWaitData.WaitPointId).FirstOrDefault();
                if (point != null)
                {
                    // Shapes are cleared only once a point is found. An unmatched id therefore
                    // leaves the previously drawn rectangle on the map.
                    ListShapes.Clear();
                    // The "as" cast stores null if the matched point is a BasePointInfo of another
                    // type. GetCenter would then fail on the null PointInfo.
                    ProcedureWaitData.PointInfo = point as AirSpacePointInfo;
                    BasePoint basePoint = new BasePoint(point.X, point.Y);
                    // The rectangle is anchored at the wait point with fixed sizes of 5000 by 2000
                    // and corner radius 500. RouteName is used as its label rather than the name
                    // argument.
                    var rectangle = new Rectangle(basePoint, 5000, 2000);
                    rectangle.name = RouteName;
                    rectangle.bRadius = true;
                    rectangle.radiusX = 500;
                    rectangle.radiusY = 500;
                    rectangle.ShapeColor = color;
                    rectangle.ShapeNameColor = nameColor;
                    ListShapes.Add(rectangle);
                }
            }
        }

        /// <summary>
        /// 获取点信息
        /// </summary>
        /// <returns></returns>
        public override BasePoint GetCenter()
        {
            // This needs ProcedureWaitData and its PointInfo to be non-null, which holds only
            // after InitPoint has matched an AirSpacePointInfo. Otherwise it throws
            // NullReferenceException.
            return ProcedureWaitData.PointInfo.GetCenter();
        }

        #endregion
    }
}
