/*
 * Models an airport map item that groups RoadAuxiliary arcs around one intersection point, draws
 * them as child shapes in ListShapes, and sends its data to and from a remote service. Its
 * property setters keep colour, layer and icon in step with those child shapes. InitPoint re-binds
 * the intersection point and each arc's two points to live objects from the airport's point list
 * and recomputes the arcs, so it runs before each redraw. ModifyToSource applies edits to both the
 * AirPortData collection and the DrawCore canvas, while the IBaseDal methods build HTTP requests
 * from the class's ApiName attribute.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Newtonsoft.Json.Linq;
using SyleNo.Common;
using SyleNo.Common.Common;
using SyleNo.Common.Http;
using SyleNo.Common.InterfaceDal;
using SyleNo.PlotMap.MapModel.LayerInfo;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Model;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// 辅助设施信息
    /// </summary>
    [Serializable]
    [ApiName(DefaultApiName = "AuxiliaryInfo",
        SaveApiName = "AuxiliaryInfo",
        DeleteApiName = "AuxiliaryInfo",
        PrimaryKey = "id")]
    [JsonObject(MemberSerialization.OptIn)]
    [Description("转弯半径")]
    public class AuxiliaryInfo : UnionShape, IBaseDal, ICloneable, IRefreshSource
    {
        /// <summary>
        /// Kept out of JSON; ModifyToSource reads the Add value to tell a cancelled new record from
        /// a cancelled edit, and Add sets it on fresh instances.
        /// </summary>
        [Description("修改状态")]
        [JsonIgnore]
        public StateType State { get; set; } = StateType.Normal;

        /// <summary>
        /// A new item starts green, with bLock false and bOrder 50, and takes a shape id from
        /// InitShapeId unless one is already set.
        /// </summary>
        public AuxiliaryInfo()
        {
            ShapeColor = ColorHelper.ColorToInt(Color.Green);
            bLock = false;
            bOrder = 50;
            InitShapeId();
        }
        /// <summary>
        /// Both are null when Id or the intersection point is unset; ModifyToSource finds matching
        /// records by this Key.
        /// </summary>
        [JsonIgnore]
        public string Key => Id?.ToString();
        [JsonIgnore]
        public string Value => IntersectionPointInfo?.PointName;
        [Description("Id")]
        [JsonProperty("id")]
        public int? Id { get; set; }
        [Description("机场ID")]
        [JsonProperty("airportId")]
        public int AirportId { get; set; }
        /// <summary>
        /// Read-only and derived from the bound point, so it is written to JSON but cannot be set
        /// from it; rebinding IntersectionPointInfo changes it.
        /// </summary>
        [Description("转弯交点ID")]
        [JsonProperty("intersectionPointId")]
        public int? IntersectionPointId => IntersectionPointInfo?.PointId;
        [JsonIgnore]
        public string IntersectionPointInfoName => IntersectionPointInfo?.PointName;
        [Description("转弯交点")]
        [JsonProperty("intersectionPointInfo")]
        public PointInfo IntersectionPointInfo { get; set; }
        [Description("形状颜色")]
        [JsonProperty("lineColor")]
        [FieldCheck(InputType = TextInputType.Color)]
        public string LineColor
        {
            // The colour is stored only as the integer ShapeColor; this string form converts it
            // both ways.
            get => ColorHelper.IntToStringColor(this.ShapeColor);
            set
            {
                // A null or empty value falls back to silver instead of failing the conversion.
                if (string.IsNullOrEmpty(value))
                {
                    this.ShapeColor = ColorHelper.ColorToInt(System.Drawing.Color.Silver);
                }
                else
                {
                    this.ShapeColor = ColorHelper.ColorToInt(value);
                }
                // Child arcs take the same integer colour so the drawn group stays one colour.
                ListShapes?.ForEach(f =>
                {

                    f.UpdateShapeColor(this.ShapeColor,false);
                    //只更改型码这个属性。不保存
                });
            }
        }

        private BaseLayer _positionLayer = null;
        public string PositionLayerName => PositionLayer?.LayerName;
        [Description("位置图层")]
        [JsonProperty("locationLayer")]
        public BaseLayer PositionLayer
        {
            get => _positionLayer;
            set
            {
                _positionLayer = value;
                // A null layer is stored as id -1 with an empty name, and -1 is the value that
                // hides the location below.
                locationLayer.LayerID = value?.LayerId ?? -1;
                locationLayer.LayerName = value?.LayerName ?? "";
                // Each child shape gets the same layer id and name so it is drawn on the parent's
                // layer.
                ListShapes?.ForEach(f =>
                {
                    f.locationLayer.LayerID = locationLayer.LayerID;
                    f.locationLayer.LayerName = locationLayer.LayerName;
                });
                // Example: a layer with id 5 shows the location, while clearing the layer gives -1
                // and hides it.
                var isShow = (locationLayer?.LayerID ?? -1) != -1;
                UpdateLocationShow(isShow);
            }
        }
        private string _iconUrl;
        [Description("线段形状(url)")]
        [JsonProperty("iconUrl")]
        public string IconUrl
        {
            get => _iconUrl;
            set
            {
                _iconUrl = value;
                // Icon is changed and bFresh raised only when the value differs, so setting the
                // same URL again does not mark the item for refresh.
                if (this.Icon != value)
                {
                    this.Icon = value;
                    bFresh = true;
                }
            }
        }
        [Description("转弯半径详细信息")]
        [JsonProperty("turnAuxiliaryDetail")]
        public List<RoadAuxiliary> RoadAuxiliarys { get; set; }
        
        public void InitShapeId()
        {
            // Only an unset id of 0 is replaced, so a shape id already given is kept.
            if (ShapeID == 0)
            {
                ShapeID = GetHashCode();
            }
        }
        public void InitPoint(BaseMapData baseMapData, IEnumerable<BasePointInfo> pointInfos, string name,
            int color, int nameColor)
        {
            // The shape list is rebuilt from scratch so arcs from an earlier call are not drawn
            // twice.
            ListShapes?.Clear();
            // The intersection point is matched by PointId against non-deleted points and replaced
            // by that instance; if it is missing, deleted or not a PointInfo, the reference
            // becomes null and GetCenter returns null.
            var pointInfo =
                pointInfos.Where(w => w.State != StateType.Delete && IntersectionPointInfo != null &&
                                 w.PointId == IntersectionPointInfo.PointId)
                    .FirstOrDefault();
            if (pointInfo != null)
            {
                IntersectionPointInfo = pointInfo as PointInfo;
            }
            else
            {
                IntersectionPointInfo = null;
            }
            if (RoadAuxiliarys?.Where(w => w.State != StateType.Delete).Any() ?? false)
            {
                // Deleted arcs are skipped and are neither recalculated nor drawn.
                RoadAuxiliarys?.Where(w => w.State != StateType.Delete).ToList().ForEach(f =>
                {
                    // isCal stays true only when both end points are found; one missing point
                    // skips CalArc and clears that point reference.
                    bool isCal = true;
                    var p1 = pointInfos.Where(w => w.State != StateType.Delete && f.AuxiliaryPointInfo1 != null && w.PointId == f.AuxiliaryPointInfo1.PointId).FirstOrDefault();
                    if (p1 != null)
                    {
                        f.AuxiliaryPointInfo1 = p1 as PointInfo;
                    }
                    else
                    {
                        isCal = false;
                        f.AuxiliaryPointInfo1 = null;
                    }
                    var p2 = pointInfos.Where(w => w.State != StateType.Delete && f.AuxiliaryPointInfo2 != null && w.PointId == f.AuxiliaryPointInfo2.PointId).FirstOrDefault();
                    if (p2 != null)
                    {
                        f.AuxiliaryPointInfo2 = p2 as PointInfo;
                    }
                    else
                    {
                        isCal = false;
                        f.AuxiliaryPointInfo2 = null;
                    }
                    if (isCal)
                    {
                        f.CalArc(this);
                    }
                    // An arc is drawn only when it has both Start and End.
                    if (f.Start != null && f.End != null)
                    {
                        this.ListShapes.Add(f);
                    }
                    // Location and name visibility follow whether the map data holds the matching
                    // layers.
                    UpdateLocationShow(baseMapData.IsContainLayer(locationLayer));
                    UpdateNameShow(baseMapData.IsContainLayer(nameLayer));
                });
            }

        }
        #region 接口实现
        public object Clone()
        {
            // MemberwiseClone is shallow, so the copy starts with the same field values as this
            // item, ShapeID included.
            var clone = (AuxiliaryInfo)MemberwiseClone();
            this.Copy(clone);
            // The layer is cloned and set through the PositionLayer setter, so the copy's location
            // layer fields are updated as well.
            clone.PositionLayer = this.PositionLayer?.Clone() as BaseLayer;
            // Each arc is cloned so edits to the copy's arcs do not reach this item; a null or
            // empty list yields an empty list, and null entries stay null.
            var details = new List<RoadAuxiliary>();
            if (RoadAuxiliarys?.Count > 0)
            {
                RoadAuxiliarys.ForEach(f =>
                {
                    details.Add(f?.Clone() as RoadAuxiliary);
                });
            }
            clone.RoadAuxiliarys = details;
            return clone;
        }
        public BaseResultEnt DeleteData(IBaseDal obj)
        {
            var ret = new BaseResultEnt();
            try
            {
                ret = new BaseResultEnt();
                var t = obj.GetType();
                // The ApiName attribute on the runtime type of obj, not of this instance, supplies
                // the primary key and delete endpoint.
                object[] attributes = t.GetCustomAttributes(typeof(ApiNameAttribute), true);
                if (attributes.Any())
                {
                    ApiNameAttribute apiNameAttribute = attributes[0] as ApiNameAttribute;
                    // Example: PrimaryKey "id" and Key "12" give the body {"id":12}, with the key
                    // written unquoted.
                    string jsonStr =
                        $"{{\"{apiNameAttribute.PrimaryKey}\":{obj.Key}}}";
                    var success = HttpResponse<IBaseDal>.Delete(
                        ApiNameHelper.GetDeleteApiName(apiNameAttribute.DeleteApiName), jsonStr,
                        out string msg);
                    ret.ResultFlg = success;
                    ret.ResultMsg = msg;
                }
                else
                {
                    ret.ResultMsg = "没有设置主键!";
                }
            }
            catch (Exception ex)
            {
                ret.ResultFlg = false;
                ret.ResultMsg = ex.Message;
            }
            return ret;
        }
        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            var ret = new BaseResultEnt();
            var ids = new List<int>();
            try
            {
                if (objs?.Count > 0)
                {
                    // The attribute of the first item's type is used for the whole batch.
                    var t = objs[0].GetType();
                    object[] attributes = t.GetCustomAttributes(typeof(ApiNameAttribute), true);
                    if (attributes.Any())
                    {
                        foreach (IBaseDal item in objs)
                        {
                            // Keys that do not parse, or parse to 0, are left out; example: keys
                            // "3", "x", "7" give [3,7].
                            int.TryParse(item.Key, out var key);
                            if (key != default(int))
                            {
                                ids.Add(key);
                            }
                        }
                        ApiNameAttribute apiNameAttribute = attributes[0] as ApiNameAttribute;
                        //{datas:[key1,key2...}
                        dynamic body = new System.Dynamic.ExpandoObject();
                        body.datas = ids;
                        string jsonStr = JsonConvert.SerializeObject(body);
                        var success = HttpResponse<IBaseDal>.Delete(
                            ApiNameHelper.GetDeleteApiName(apiNameAttribute.DeleteApiName), jsonStr,
                            out string msg);
                        ret.ResultFlg = success;
                        ret.ResultMsg = msg;
                    }
                    else
                    {
                        ret.ResultMsg = "没有设置主键!";
                    }
                }
                else
                {
                    ret.ResultMsg = "没有需要删除的数据!";
                }
            }
            catch (Exception ex)
            {
                ret.ResultFlg = false;
                ret.ResultMsg = ex.Message;
            }
            return ret;
        }
        public BaseResultEnt GetDataList<T>(IBaseDal param)
        {
            var ret = new BaseResultEnt
            {
                ResultFlg = false
            };
            // Only MapParamsDal parameters whose MapData is an AirPortData succeed; in every other
            // case ResultFlg stays false.
            if (param is MapParamsDal mapParamsDal && param != null)
            {
                if (mapParamsDal.MapData is AirPortData airPortData)
                {
                    ret.ResultFlg = true;
                    // The airport's in-memory list is returned, not data fetched from the service,
                    // and a null list becomes an empty one.
                    ret.ResultList = airPortData.AuxiliaryInfos ?? new List<AuxiliaryInfo>();
                }
            }
            return ret;
        }
        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotSupportedException();
        }
        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Builds a separate new record and does not add it to the airport data; ModifyToSource
        /// with OperateType.Add does that. Input that is not AirPortData returns null.
        /// </summary>
        public AuxiliaryInfo Add(IBaseDal mapData)
        {
            if (mapData is AirPortData data)
            {
                var auxiliaryInfo = new AuxiliaryInfo
                {
                    AirportId = data.AirportId ?? -1,
                    State = StateType.Add
                };
               
                auxiliaryInfo.RoadAuxiliarys = new List<RoadAuxiliary>();
                // The first layer in list order whose group is Facility or Building becomes the
                // position layer; with none, the layer stays unset.
                var layer = data?.LayerInfos?.Where(w =>
                    w.LayerGroupType == LayerGroundTypeEnum.Facility ||
                    w.LayerGroupType == LayerGroundTypeEnum.Building)
                    ?.FirstOrDefault();
                if (layer != null)
                {
                    auxiliaryInfo.PositionLayer = layer;
                }

                return auxiliaryInfo;
            }
            return null;
        }

        public BaseResultEnt SaveData<T>(T data)
        {
            var ret = new BaseResultEnt();
            var t = this.GetType();
            object[] attributes = t.GetCustomAttributes(typeof(ApiNameAttribute), true);
            if (attributes.Any())
            {
                ApiNameAttribute apiNameAttribute = attributes[0] as ApiNameAttribute;
                // The body sent to Update is this instance, posted to SaveApiName or, when that is
                // null, DefaultApiName.
                return HttpResponse<AuxiliaryInfo>.Update(ApiNameHelper.GetSaveApiName(apiNameAttribute.SaveApiName ?? apiNameAttribute.DefaultApiName), this);
            }
            ret.ResultMsg = "没有配置服务接口!";
            return ret;
        }

        /// <summary>
        /// The base check accepts every record with an empty message; derived classes can override
        /// it.
        /// </summary>
        public virtual bool Verify(out string msg)
        {
            msg = "";
            return true;
        }

        public void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
        {
            // Only AirPortData sources are handled; for any other source nothing happens.
            if (source != null && source is AirPortData)
            {
                var airPortData = source as AirPortData;
                var findSource = airPortData.AuxiliaryInfos.Where(w => w.Key == this.Key).FirstOrDefault();
                if (operate == OperateType.Add)
                {
                    // The record is added to the airport list before InitPoint, then drawn and
                    // selected.
                    airPortData.AuxiliaryInfos.Add(this);
                    InitPoint(airPortData, airPortData.PointInfos, name, ShapeColor, ShapeNameColor);
                    dc.AppendShape(new List<BaseShape> { this });
                    this.UpdateSelect(true, true);
                    this.UpdateShapeSelect(true);
                }
                else if (operate == OperateType.Delete)
                {
                    // Removes the record from the list and its shape from the canvas, here with 1
                    // as the second argument where the other branches pass 0.
                    airPortData.AuxiliaryInfos.Remove(this);
                    dc.DeleteShape(ShapeID, 1);
                }
                else if (operate == OperateType.Cancel)
                {
                    // Cancelling an add removes this record and its shape from the map.
                    if (state == StateType.Add)
                    {
                        airPortData.AuxiliaryInfos.Remove(this);
                        dc.DeleteShape(ShapeID,0);
                    }
                    else
                    {
                        // For other cancels, and on modify, the old shape is removed before
                        // the points are resolved again and the shape is drawn again, so the map
                        // shows the current arcs only once.
                        dc.DeleteShape(ShapeID,0);
                        InitPoint(airPortData, airPortData.PointInfos, name, ShapeColor, ShapeNameColor);
                        dc.AppendShape(new List<BaseShape> { this });
                        this.UpdateSelect(true, true);
                        this.UpdateShapeSelect(true);
                    }
                }
                else if (operate == OperateType.Modify)
                {
                    // Modify follows the same remove, resolve and redraw order as a cancelled
                    // edit, so the canvas shows the arcs recalculated from current points.
                    dc.DeleteShape(ShapeID,0);
                    InitPoint(airPortData, airPortData.PointInfos, name, ShapeColor, ShapeNameColor);
                    dc.AppendShape(new List<BaseShape> { this });
                    this.UpdateSelect(true, true);
                    this.UpdateShapeSelect(true);
                }
            }
        }
        #endregion

        /// <summary>
        /// The centre is the bound intersection point, which InitPoint may have set to null.
        /// </summary>
        public override BasePoint GetCenter()
        {
            return IntersectionPointInfo;
        }
    }
}
