/*
 * Models a map point of the DgPoint type that is stored under an airport's DgMapData. The Add
 * methods build new points in the Add state: one at the map origin, or points placed at a distance
 * and angle from an existing start point. Verify only checks that the point has a name.
 * ModifyToSource then applies an add, delete or cancel to both the airport's point list and the
 * DrawCore canvas. JSON serialization is opt-in, so only members marked JsonProperty, such as
 * PointId under "id", are written, and the layer objects are skipped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MapCore;
using Newtonsoft.Json;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.PlotMap.MapModel.AirPort;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    ///     场监点数据
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    [Description("场监点数据")]
    [ApiName(DefaultApiName = "DgPointInfo", SaveApiName = "SaveOrUpdateDrawPointInfo",DeleteApiName = "DeleteDrawPoint",
        PrimaryKey = "pointId")]
    public class DgPointInfo : BasePointInfo,IRefreshSource
    {
        /// <summary>
        ///     点Id
        /// </summary>
        [JsonProperty("id")]
        public override int? PointId
        {
            // This override only gives the property the JSON name "id"; the value is still stored
            // in the base class.
            get => base.PointId;
            set => base.PointId = value;
        }
        /// <summary>
        ///     位置层
        /// </summary>
        [JsonIgnore]
        public override BaseLayer PositionLayer { get; set; }

        /// <summary>
        ///     标签层
        /// </summary>
        [JsonIgnore]
        public override BaseLayer LabelLayer { get; set; }
        /// <summary>
        ///     点类型
        /// </summary>
        [JsonIgnore]
        public override SyleNo.PlotMap.Common.Enum.PointClassifyType PointClassify => SyleNo.PlotMap.Common.Enum.PointClassifyType.DgPoint;

        public DgPointInfo()
        {
            //点的画图顺序越大,则越在最前面
            this.bOrder = 69;
            // The location and name layers start as new LayerInfo objects with LayerID -99 rather
            // than as null.
            this.locationLayer = new MapCore.LayerInfo { LayerID = -99 };
            this.nameLayer = new MapCore.LayerInfo { LayerID = -99 };
            // The shape id set here is embedded by the Add methods in default point names, so it
            // must exist before those names are built.
            this.InitShapeId();
        }
        /// <summary>
        ///     验证数据
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool Verify(out string msg)
        {
            // A null or empty PointName is the only case that returns false; no other field is
            // checked.
            var result = true;
            msg = "";
            if (string.IsNullOrEmpty(this.PointName))
            {
                result = false;
                msg = "点名称不能为空!";
            }
            return result;
        }
        #region 增

        /// <summary>
        ///     增加点
        /// </summary>
        /// <param name="mapData"></param>
        /// <returns></returns>
        public DgPointInfo Add(AirPortData mapData)
        {
            // Builds a point at (0,0) whose Z is the airport's standard height, or 0 when that
            // height is unset, and stamps the current time as its creation date.
            var info = new DgPointInfo
            {
                AirportId = mapData?.AirportId,
                PointX = 0,
                PointY = 0,
                PointZ = mapData.StandardHeight.GetValueOrDefault(),
                CreateDate = DateTime.Now,
            };
            info.ConverteToLatAndLon();
            info.State = StateType.Add;
            return info;
        }

        /// <summary>
        ///     增加普通点类型
        /// </summary>
        public DgPointInfo Add(BaseMapData map, BasePointInfo start, double angle, double distancd, int direction)
        {
            var info = new DgPointInfo();
            var mapData = map as AirPortData;
            // Moves from the start point's X/Y by distancd along angle; the result becomes the new
            // point's position.
            var cor = CoordinateHelper.CalNextCoordinateByAngle(new SyleNo.Common.Model.Coordinate(start.PointX, start.PointY),
                angle, distancd);
            //点名称是Key
            info.PointName = $"newpoint{info.ShapeID}";
            info.PointX = cor.X;
            info.PointY = cor.Y;
            info.PointZ = mapData.StandardHeight.GetValueOrDefault();
            // A missing airport id is stored as -1.
            info.AirportId = mapData.AirportId ?? -1;
            info.State = StateType.Add;
            // Latitude and longitude are derived only after X/Y are final, so they match the
            // computed position.
            info.ConverteToLatAndLon();
            return info;
        }
        /// <summary>
        ///     增加
        /// </summary>
        /// <param name="map"></param>
        /// <param name="pointType"></param>
        /// <param name="start"></param>
        /// <param name="angle"></param>
        /// <param name="distancd"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        public override List<BasePointInfo> Add(BaseMapData map, IBaseDal pointType, BasePointInfo start, double angle,
            double distancd, int direction)
        {
            var list = new List<DgPointInfo>();
            var mapData = map as AirPortData;
            var startCor = new SyleNo.Common.Model.Coordinate(start.PointX, start.PointY);
            var cor = CoordinateHelper.CalNextCoordinateByAngle(startCor, angle, distancd);

            // Reuses Add(mapData) for the height, creation date and Add state, then overwrites the
            // origin position; that is why ConverteToLatAndLon runs again below.
            var info = Add(mapData);
            info.PointName = $"NewPoint{info.ShapeID}";
            info.PointX = cor.X;
            info.PointY = cor.Y;
            info.AirportId = mapData.AirportId ?? -1;
            info.ConverteToLatAndLon();
            list.Add(info);
            // Direction 2 also places a mirrored point at the same distance on the opposite side
            // of start: for example, angle 30 becomes 210. Any other value yields a single point.
            if (direction == 2)
            {
                angle = 180 + angle;
                var cor2 = CoordinateHelper.CalNextCoordinateByAngle(startCor, angle, distancd);
                var info2 = Add(mapData);
                info2.PointName = $"NewPoint{info2.ShapeID}";
                info2.PointX = cor2.X;
                info2.PointY = cor2.Y;
                info2.AirportId = mapData.AirportId ?? -1;
                info2.ConverteToLatAndLon();
                list.Add(info2);
            }

            // The list is built as DgPointInfo and converted to the base type that the override
            // must return.
            return list.Cast<BasePointInfo>()?.ToList();
        }
        #endregion
        #region 改
        /// <summary>
        ///     修改
        /// </summary>
        /// <param name="source"></param>
        /// <param name="state"></param>
        /// <param name="operate"></param>
        /// <param name="dc"></param>
        public override void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
        {
            // Only AirPortData sources are handled. Any other source, any other operation, or a
            // Cancel on a point that is not in the Add state changes nothing.
            if (source != null && source is AirPortData)
            {
                // A missing DgMapData or point list is created on demand, so the first point added
                // to an airport has somewhere to go.
                var dgMapDataInfo = (source as AirPortData).DgMapDataInfo;
                if (dgMapDataInfo == null)
                {
                    (source as AirPortData).DgMapDataInfo = dgMapDataInfo = new DgMapData();
                }
                if (dgMapDataInfo.DgPointInfos == null)
                {
                    dgMapDataInfo.DgPointInfos = new List<DgPointInfo>();
                }
                var info = dgMapDataInfo.DgPointInfos.Where(w => w.Key == this.Key).FirstOrDefault();
                //新增的点
                if (operate == OperateType.Add)
                {
                    // The point is appended to both the list and the canvas without a duplicate
                    // check, then marked as selected.
                    dgMapDataInfo.DgPointInfos.Add(this);
                    dc.AppendShape(new List<BaseShape>() { this });
                    this.UpdateSelect(true, true);
                    this.UpdateShapeSelect(true);
                }
                //删除数据
                else if (operate == OperateType.Delete)
                {
                    // Removes this instance from the list and erases its shape from the canvas by
                    // ShapeID.
                    dgMapDataInfo.DgPointInfos.Remove(this);
                    dc.DeleteShape(this.ShapeID, 0);
                }
                else if (operate == OperateType.Cancel && state == StateType.Add)
                {
                    // Cancelling a point still in the Add state takes it off the list and the
                    // canvas, the same as a delete.
                    dgMapDataInfo.DgPointInfos.Remove(this);
                    dc.DeleteShape(this.ShapeID, 0);
                }
            }
        }
        #endregion
    }
}
