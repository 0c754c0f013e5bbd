/*
 * Models an airspace corridor point that is read from and written to JSON under field names
 * prefixed with airspacePoint, while reusing the base point's members, so PointX, PointY and
 * PointName read and write the shape's own X, Y and name. The constructor fixes the shape
 * defaults. The Add and Convert factories build new points named NewPoint plus a number and attach
 * layers taken from an AirSpaceData, and GetMaxId supplies that number. ModifyToSource keeps an
 * AirSpaceData point list and a DrawCore in step when a point is added, deleted or a pending add
 * is cancelled. The angle-and-distance Add overload places one or two points relative to a start
 * point.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using MapCore;
using SyleNo.PlotMap.MapModel.LayerInfo;
using System.ComponentModel;
using SyleNo.Common;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Common.Http;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.PlotMap.Common.Enum;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 空中走廊点信息
    /// </summary>
    [Serializable]
    [ApiName(DefaultApiName = "AirSpacePointInfo", PrimaryKey = "airspacePointId")]
    [JsonObject(MemberSerialization.OptOut)]
    public class AirSpacePointInfo : BasePointInfo, IRefreshSource
    {
        /// <summary>
        /// 点类型
        /// </summary>
        [Description("点类型")]
        [JsonProperty("airspacePointType", NullValueHandling = NullValueHandling.Ignore)]
        [DefaultValue(AirSpacePointType.DME)]
        public AirSpacePointType AirSpacePointType { get; set; } = AirSpacePointType.DME;

        /// <summary>
        /// 强制报告点
        /// </summary>
        [JsonProperty("mandatoryReportingPoint", NullValueHandling = NullValueHandling.Ignore)]
        public BoolType? MandatoryReportingPoint { get; set; } = BoolType.No;

        /// <summary>
        /// 定义图形的默认颜色
        /// </summary>
        private static Color DefaultLoacationColor = Color.Yellow;

        /// <summary>
        /// 名称颜色的默认颜色
        /// </summary>
        private static Color DefaultNameColor = Color.Yellow;

        /// <summary>
        /// 构造函数，初始化
        /// </summary>
        public AirSpacePointInfo()
        {
            // Every instance, including one Json.NET builds through this parameterless
            // constructor, starts unlocked, flagged as airspace and classed as an airspace point,
            // with its shape colour stored as the integer form of the yellow default.
            this.ShapeColor = DefaultLoacationColor.ColorToInt();
            this.bLock = false;
            this.bAirspace = true;
            this.bOrder = 30;
            this.classType = ClassifyShapeType.AirSpacePoint;
        }

        #region 重写

        /// <summary>
        /// key值
        /// </summary>
        [JsonIgnore]
        public override string Key => this.PointId?.ToString();

        /// <summary>
        /// Value信息
        /// </summary>
        [JsonIgnore]
        public override string Value => this.PointName;

        /// <summary>
        /// 点分类类型
        /// </summary>
        [JsonIgnore]
        public override PointClassifyType PointClassify => PointClassifyType.AirspacePoint;

        /// <summary>
        /// 图标Url
        /// </summary>
        [JsonProperty("airspacePointIconUrl")]
        public override string IconUrl { get => base.IconUrl; set => base.IconUrl = value; }


        /// <summary>
        /// 点编号
        /// </summary>
        [JsonProperty("airspacePointNo")]
        public string PointNo { get; set; }

        /// <summary>
        /// 空中走廊点X坐标
        /// </summary>
        [JsonProperty("airspacePointX", NullValueHandling = NullValueHandling.Ignore)]
        [DefaultValue(0)]
        public override double PointX { get => this.X; set => this.X = value; }

        /// <summary>
        /// 空中走廊点Y坐标
        /// </summary>
        [DefaultValue(0)]
        [JsonProperty("airspacePointY", NullValueHandling = NullValueHandling.Ignore)]
        public override double PointY { get => this.Y; set => this.Y = value; }

        /// <summary>
        /// 空中走廊点Z坐标
        /// </summary>
        [JsonProperty("airspacePointZ", NullValueHandling = NullValueHandling.Ignore)]
        [DefaultValue(0)]
        public override double PointZ { get; set; }

        /// <summary>
        /// 点位名称颜色
        /// </summary>
        [JsonProperty("airspacePointNameColor")]
        public override string NameColor { get => base.NameColor; set => base.NameColor = value; }

        /// <summary>
        /// 点位颜色
        /// </summary>
        [JsonProperty("airspacePointColor")]
        public override string PointColor { get => base.PointColor; set => base.PointColor = value; }

        /// <summary>
        /// 点位ID
        /// </summary>

        [JsonProperty("airspacePointId")]
        public override int? PointId { get; set; }

        /// <summary>
        /// 点位名称
        /// </summary>

        [JsonProperty("airspacePointName")]
        public override string PointName { get => this.name; set => this.name = value; }

        /// <summary>
        /// 标签图层
        /// </summary>

        [JsonProperty("nameLayerResponse", NullValueHandling = NullValueHandling.Ignore)]
        public override BaseLayer LabelLayer { get => base.LabelLayer; set => base.LabelLayer = value; }

        /// <summary>
        /// 位置图层
        /// </summary>

        [JsonProperty("locationLayerResponse")]
        public override BaseLayer PositionLayer { get => base.PositionLayer; set => base.PositionLayer = value; }

        /// <summary>
        /// 图层名称
        /// </summary>
        [JsonIgnore]
        public string PositionLayerName => this.PositionLayer?.LayerName ?? "";

        /// <summary>
        /// 图层名称
        /// </summary>
        [JsonIgnore]
        public string LabelLayerName => this.LabelLayer?.LayerName ?? "";

        /// <summary>
        /// 点类型ID
        /// </summary>
        [JsonProperty("airspacePointTypeId")]
        public override int? PointTypeId { get; set; }

        /// <summary>
        /// 点分类名称
        /// </summary>
        [Description("点分类名称")]

        [JsonProperty("airspacePointTypeName")]
        public override string PointTypeName { get; set; }

        #endregion 重写

        /// <summary>
        /// 获取空中走廊点列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public virtual BaseResultEnt GetDataList<T>()
        {
            // The type argument is not used: the request always targets the read API name for
            // AirSpacePointInfo, passes an empty JSON object as its argument and parses the items
            // as AirSpacePointInfo.
            return HttpResponse<AirSpacePointInfo>.GetList(ApiNameHelper.GetReadApiName("AirSpacePointInfo"), ("{}"));
        }

        public override object Clone()
        {
            // MemberwiseClone copies fields shallowly, so the copy would hold the same layer
            // references as this point; both layers are then replaced with the result of
            // Clone<BaseLayer>().
            var clone = (AirSpacePointInfo)this.MemberwiseClone();
            this.Copy(clone);
            clone.LabelLayer = this.LabelLayer.Clone<BaseLayer>();
            clone.PositionLayer = this.PositionLayer.Clone<BaseLayer>();
            return clone;
        }

        public override void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
        {
            // Only an AirSpaceData source is handled; any other source, or null, leaves both the
            // data and the drawing unchanged.
            if (source != null && source is AirSpaceData)
            {
                var data = source as AirSpaceData;
                var one = data.PointInfos.Where(w => w.Key == this.Key).FirstOrDefault();
                if (operate == OperateType.Add)
                {
                    // Adding puts this point in the list and on the map, then marks it selected
                    // both as data and as a shape.
                    data.PointInfos.Add(this);

                    dc.AppendShape(new List<BaseShape>() { this });
                    this.UpdateSelect(true, true);
                    this.UpdateShapeSelect(true);
                }
                else if (operate == OperateType.Delete)
                {
                    // Remove matches this exact instance in the list, and the shape is removed
                    // from the drawing by its ShapeID.
                    data.PointInfos.Remove(this);
                    dc.DeleteShape(this.ShapeID);
                }
                else if (operate == OperateType.Cancel && state == StateType.Add)
                {
                    // Cancelling a point still in the Add state undoes the unsaved addition by
                    // dropping its shape and list entry; a cancel in any other state does nothing.
                    dc.DeleteShape(this.ShapeID);
                    data.PointInfos.Remove(this);
                }
            }
        }

        /// <summary>
        /// Defers entirely to the base implementation.
        /// </summary>
        public override MapCore.BasePoint GetCenter()
        {
            return base.GetCenter();
        }

        /// <summary>
        /// 添加点信息
        /// </summary>
        /// <param name="mapData">空中走廊数据</param>
        /// <returns></returns>
        public AirSpacePointInfo Add(IBaseDal mapData)
        {
            // With airspace data, the name number comes from GetMaxId and the height from
            // StandardHeight, or 0 when that is null; otherwise the name uses this object's hash
            // code and both layers stay null.
            if (mapData is AirSpaceData)
            {
                var airPortData = mapData as AirSpaceData;
                // The new point sits at X = 0, Y = 0 with type VOR and state Add, so a later
                // cancel through ModifyToSource removes it rather than keeping it.
                var info = new AirSpacePointInfo()
                {
                    PointName = $"NewPoint{this.GetMaxId(airPortData)}",
                    CreateDate = DateTime.Now,
                    AirSpacePointType = AirSpacePointType.VOR,
                    State = StateType.Add,
                    PointX = 0.0,
                    PointY = 0.0,
                    PointZ = airPortData.StandardHeight ?? 0,
                };
                // Runs after the initializer has set the planar coordinates, so it works on the
                // final X and Y.
                info.ConverteToLatAndLon();
                // Cast throws when enumerated if any LayerInfos entry is not an AirspaceLayerInfo.
                // Label candidates are the TypeAll, TypePointName and TypePointAll layers, and
                // position candidates are TypeAll, TypeLocation and TypePointLocation, so a
                // TypeAll layer can serve as both.
                var labelLayers = airPortData?.LayerInfos?.Cast<AirspaceLayerInfo>()?.Where(t => t.LayerType == LayerRelationTypeEnum.TypeAll || t.LayerType == LayerRelationTypeEnum.TypePointName || t.LayerType == LayerRelationTypeEnum.TypePointAll)?.ToList();
                var positionLayers = airPortData?.LayerInfos?.Cast<AirspaceLayerInfo>()?.Where(t => t.LayerType == LayerRelationTypeEnum.TypeAll || t.LayerType == LayerRelationTypeEnum.TypeLocation || t.LayerType == LayerRelationTypeEnum.TypePointLocation)?.ToList();

                // The first matching layer in list order is used; with no match the property is
                // not assigned here.
                if (labelLayers?.FirstOrDefault() is AirspaceLayerInfo labelLayer)
                {
                    info.LabelLayer = labelLayer;
                }

                if (positionLayers?.FirstOrDefault() is AirspaceLayerInfo positionLayer)
                {
                    info.PositionLayer = positionLayer;
                }

                return info;
            }
            else
            {
                var info = new AirSpacePointInfo()
                {
                    PointName = $"NewPoint{this.GetHashCode()}",
                    CreateDate = DateTime.Now,
                    AirSpacePointType = AirSpacePointType.VOR,
                    State = StateType.Add,
                    PointX = 0.0,
                    PointY = 0.0,
                    PointZ = 0,
                    LabelLayer = null,
                    PositionLayer = null
                };
                info.ConverteToLatAndLon();

                return info;
            }
        }

        /// <summary>
        /// 将选择的默认对象转为当前对象
        /// </summary>
        /// <param name="data"></param>
        /// <param name="mapData"></param>
        /// <returns></returns>
        public AirSpacePointInfo Convert<T>(T data, IBaseDal mapData)
        {
            AirSpacePointInfo temp = null;
            // A non-null argument is reused, not copied, so the layer defaults below are written
            // onto the caller's object; a null argument gets a fresh DME point at the origin.
            if (data != null)
            {
                temp = data as AirSpacePointInfo;
            }
            else
            {
                temp = new AirSpacePointInfo()
                {
                    PointName = $"NewPoint{this.GetHashCode()}",
                    CreateDate = DateTime.Now,
                    AirSpacePointType = AirSpacePointType.DME,
                    State = StateType.Add,
                    PointX = 0.0,
                    PointY = 0.0,
                    PointZ = 0,
                    LabelLayer = null,
                    PositionLayer = null
                };
                temp.ConverteToLatAndLon();

            }

            if (mapData != null)
            {
                if (mapData is AirSpaceData)
                {
                    var airPortData = mapData as AirSpaceData;
                    // The fallback is the first layer in LayerInfos whatever its type, and it only
                    // fills a label or position layer that is still null.
                    var layerInfo = airPortData?.LayerInfos?.FirstOrDefault();
                    if (layerInfo != null)
                    {
                        if (temp.LabelLayer == null)
                        {
                            temp.LabelLayer = layerInfo;
                        }
                        if (temp.PositionLayer == null)
                        {
                            temp.PositionLayer = layerInfo;
                        }
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// 最大id
        /// </summary>
        /// <param name="airPortData"></param>
        /// <returns></returns>
        private int GetMaxId(AirSpaceData airPortData)
        {
            // A null or empty point list gives 1.
            int id = 1;
            if (airPortData?.PointInfos?.Count > 0)
            {
                // Only points with a PointId are scanned for names, and the NewPoint prefix test
                // ignores case.
                var ienum = airPortData.PointInfos.Where(w => w.PointId != null);
                var idMax = 0;
                if (ienum != null && ienum.Count() > 0)
                {
                    if (ienum.Where(w => w.PointName.ToUpper().StartsWith("NewPoint".ToUpper())).Any())
                    {
                        // Once any scanned name starts with NewPoint, every scanned name is parsed
                        // after removing each NEWPOINT from its upper-cased form, and text that is
                        // not a number counts as 0; for example, NewPoint3, Gate and NewPoint7
                        // give 7.
                        idMax = ienum.Max(m =>
                        {
                            var result = 0;
                            int.TryParse(m.PointName.ToUpper().Replace("NewPoint".ToUpper(), ""), out result);
                            return result;
                        });
                    }
                }
                // Points still in the Add state are counted on top of the maximum; for example, a
                // maximum of 7 with two such points gives 7 + 2 + 1 = 10.
                var newCount = airPortData.PointInfos.Where(w => w.State == StateType.Add).Count();

                id = idMax + newCount + 1;
            }
            return id;
        }

        #region 添加

        public override List<BasePointInfo> Add(BaseMapData map, IBaseDal pointType, BasePointInfo start, double angle, double distancd, int direction)
        {
            // One number from GetMaxId names the forward point, and the reverse point takes the
            // next number.
            var data = map as AirSpaceData;
            List<AirSpacePointInfo> result = new List<AirSpacePointInfo>();
            var startInfo = new Coordinate(start.PointX, start.PointY);
            int id = this.GetMaxId(data);
            // The target is computed from the start point's X and Y, the angle and the distance,
            // and its height comes from StandardHeight, or 0 when that is null.
            var next = CoordinateHelper.CalNextCoordinateByAngle(startInfo, angle, distancd);
            var po = new AirSpacePointInfo()
            {
                PointName = $"NewPoint{id}",
                PointX = next.X,
                PointY = next.Y,
                PointZ = data.StandardHeight ?? 0,
                CreateDate = DateTime.Now,
                State = StateType.Add,
            };
            // Type setup runs before ConverteToLatAndLon, and the new points are only returned,
            // not added to PointInfos or drawn.
            po.InitPointType(pointType, map);
            po.ConverteToLatAndLon();
            result.Add(po);
            //双向的
            if (direction == 2)
            {
                // Direction 2 adds a second point the same distance in the opposite direction; for
                // example, angle 30 gives 210, and angle 270 gives 450, which is passed on without
                // wrapping. Any other direction yields one point.
                angle = 180 + angle;
                var next2 = CoordinateHelper.CalNextCoordinateByAngle(startInfo, angle, distancd);
                var po2 = new AirSpacePointInfo()
                {
                    PointName = $"NewPoint{id + 1}",
                    PointX = next2.X,
                    PointY = next2.Y,
                    PointZ = data.StandardHeight ?? 0,
                    CreateDate = DateTime.Now,
                    State = StateType.Add
                };
                po2.InitPointType(pointType, map);
                po2.ConverteToLatAndLon();

                result.Add(po2);
            }
            // The list is returned as the base point type to match the overridden signature.
            return result.Cast<BasePointInfo>().ToList();
        }

        #endregion 添加

    }
}
