/*
 * Models one vehicle parking spot on an airport map, exchanged as JSON through its opt-in
 * properties and drawn with shapes taken from a referenced bus-way road. InitPoint turns the
 * stored ids for the in point, gate point, stand and road into objects from the airport data, then
 * rebuilds ListShapes from the road and applies the spot's name and colours to it. ModifyToSource
 * handles add, delete, cancel and modify by changing the airport's VehicleParkInfos list and
 * redrawing through DrawCore, always running InitPoint before AppendShape. The spot subscribes to
 * its road's ModifyEvent, so road edits are routed back into ModifyToSource. Colour and layer
 * setters push their values down to the VehicleParkInfo entries in ListShapes, and the HTTP
 * members pass work to helper classes using the ApiName attribute.
 */
using DotSpatial.Data;
using MapCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// ApiName supplies the endpoint names and the primary key "vehicleParkId" that DeleteData and
    /// DeleteList read by reflection. With OptIn, only members marked JsonProperty are serialized,
    /// so State, the resolved road, the point objects and AirportStands never go over the wire.
    /// </summary>
    [Serializable]
    [ApiName(DefaultApiName = "VehicleParkInfo", GetListApiName = "ReadSimpleVehicleParkInfo", SaveApiName = "VehicleParkInfo", DeleteApiName = "VehicleParkInfo", PrimaryKey = "vehicleParkId")]
    [JsonObject(MemberSerialization.OptIn)]
    [Description("停车位")]
    public class VehicleParkInfo : UnionShape, IBaseMapShape
    {
        /// <summary>
        /// New instances start enabled (1). The type is nullable so that incoming JSON can carry
        /// null.
        /// </summary>
        [JsonProperty("enableFlag")]
        [Description("停机位是否启用")]
        public int? EnableFlag { get; set; } = 1;

        /// <summary>
        /// 修改状态
        /// </summary>
        [JsonIgnore]
        [Description("修改状态")]
        public StateType State { get; set; } = StateType.Normal;

        /// <summary>
        /// Sets the base shape fields: unlocked, classified as ParkingStand, and bOrder set to 40.
        /// It then gives the instance a ShapeID if it has none yet.
        /// </summary>
        public VehicleParkInfo()
        {
            bLock = false;
            classType = ClassifyShapeType.ParkingStand;
            bOrder = 40;
            InitShapeId();
        }

        /// <summary>
        /// The id as text, or null while VehicleParkId is unset. ModifyToSource matches on it, and
        /// DeleteData writes it into the request body.
        /// </summary>
        [JsonIgnore]
        public string Key => VehicleParkId?.ToString();

        [JsonIgnore]
        public string Value => VehicleParkName;

        [JsonProperty("vehicleParkId")]
        [Description("停车位id")]
        public int? VehicleParkId { get; set; }

        [JsonProperty("airportId")]
        [Description("机场ID")]
        public int? AirportId { get; set; }

        /// <summary>
        /// Reads and writes the base name field. Setting it also renames any VehicleParkInfo
        /// entries held in ListShapes.
        /// </summary>
        [JsonProperty("vehicleParkName")]
        [Description("停车位名称")]
        public string VehicleParkName
        {
            get { return name; }
            set
            {
                name = value;
                ListShapes?.ForEach(f => { if (f is VehicleParkInfo) f.name = value; });
            }
        }

        [JsonProperty("vehicleTypeId")]
        [Description("车辆类型ID")]
        public int? VehicleTypeId { get; set; }

        [JsonProperty("vehicleTypeName")]
        [Description("车辆类型名称")]
        public string VehicleTypeName { get; set; }

        [JsonProperty("airportStandsId")]
        [Description("关联停机位")]
        public int? AirportStandsId { get; set; }

        /// <summary>
        /// Serialized, but derived from the AirportStands object that InitPoint resolves. Until
        /// that resolution it yields "", and it also yields "" when no stand matches.
        /// </summary>
        [JsonProperty("airportStandsName")]
        [Description("关联停机位名称")]
        public string AirportStandsName => AirportStands?.AirportStandsName ?? "";

        [JsonIgnore]
        public AirportStandsInfo AirportStands { get; set; }

        /// <summary>
        /// The getter converts the stored ShapeNameColor integer to text. Setting null or "" stores
        /// Silver instead of keeping the old colour. The new integer is then pushed to
        /// VehicleParkInfo entries in ListShapes.
        /// </summary>
        [JsonProperty("nameColor")]
        [Description("停机位名称颜色")]
        public string NameColor
        {
            get { return ColorHelper.IntToStringColor(ShapeNameColor); }
            set
            {
                if (string.IsNullOrEmpty(value))
                    ShapeNameColor = ColorHelper.ColorToInt(Color.Silver);
                else
                    ShapeNameColor = ColorHelper.ColorToInt(value);

                ListShapes?.ForEach(f => { if (f is VehicleParkInfo) f.UpdateNameShapeColor(ShapeNameColor); });
            }
        }

        /// <summary>
        /// Works like NameColor, but for ShapeColor, which is the line colour. Null or empty input
        /// also falls back to Silver.
        /// </summary>
        [JsonProperty("lineColor")]
        [Description("停车位线颜色")]
        public string LineColor
        {
            get { return ColorHelper.IntToStringColor(ShapeColor); }
            set
            {
                if (string.IsNullOrEmpty(value))
                    ShapeColor = ColorHelper.ColorToInt(Color.Silver);
                else
                    ShapeColor = ColorHelper.ColorToInt(value);

                ListShapes?.ForEach(f => { if (f is VehicleParkInfo) f.UpdateShapeColor(ShapeColor); });
            }
        }

        /// <summary>
        /// Holds the layer object itself. The base locationLayer keeps only the id and name that
        /// were copied from it.
        /// </summary>
        private BaseLayer _positionLayer;

        [JsonProperty("locationLayer")]
        [Description("位置图层")]
        public BaseLayer PositionLayer
        {
            get { return _positionLayer; }
            // Assigning null keeps the previous id and name in locationLayer, but the setter still
            // copies them to the shapes and recomputes visibility. A layer whose LayerId is null
            // is stored as -1, which hides the location, while LayerId 4 shows it.
            set
            {
                _positionLayer = value;
                if (value != null)
                {
                    locationLayer.LayerID = value.LayerId ?? -1;
                    locationLayer.LayerName = value.LayerName;
                }
                ListShapes?.ForEach(ApplyLocationLayer);
                bool flag = (locationLayer?.LayerID ?? -1) != -1;
                UpdateLocationShow(flag);
            }
        }

        [JsonIgnore]
        public string PositionLayerName => PositionLayer?.LayerName ?? "";

        private BaseLayer _labelLayer;

        [JsonProperty("nameLayer")]
        [Description("文字图层")]
        public BaseLayer LabelLayer
        {
            get { return _labelLayer; }
            // Mirrors PositionLayer for the base nameLayer. Name visibility turns on only when
            // nameLayer.LayerID differs from -1.
            set
            {
                _labelLayer = value;
                if (value != null)
                {
                    nameLayer.LayerID = value.LayerId ?? -1;
                    nameLayer.LayerName = value.LayerName;
                }
                ListShapes?.ForEach(ApplyNameLayer);
                bool flag = (nameLayer?.LayerID ?? -1) != -1;
                UpdateNameShow(flag);
            }
        }

        [JsonIgnore]
        public string NameLayerName => LabelLayer?.LayerName ?? "";

        [JsonIgnore]
        public virtual string LabelLayerName => LabelLayer?.LayerName ?? "";

        /// <summary>
        /// The persisted road reference. CiteRoad is filled from it only in InitPoint, and only
        /// when a matching bus-way road that is not deleted exists.
        /// </summary>
        [JsonProperty("roadId")]
        [Description("引用车道")]
        public int? RoadId { get; set; }

        [JsonIgnore]
        [Description("被引用的车道")]
        public RoadInfo CiteRoad { get; set; }

        [JsonIgnore]
        public string CiteRoadName => CiteRoad?.RoadName ?? "";

        /// <summary>
        /// The persisted id. InPoint is resolved from it in InitPoint, among the airport's points
        /// that are not deleted.
        /// </summary>
        [JsonProperty("inPointId")]
        [Description("入位点")]
        public int? InPointId { get; set; }

        [JsonIgnore]
        [DisplayName("入位点")]
        public PointInfo InPoint { get; set; }

        [JsonIgnore]
        public string InPointName => InPoint?.PointName ?? "";

        /// <summary>
        /// The persisted id. GatePoint is resolved from it in InitPoint the same way.
        /// </summary>
        [JsonProperty("gatePointId")]
        [Description("停位点")]
        public int? GatePointId { get; set; }

        [JsonIgnore]
        [DisplayName("停车位点")]
        public PointInfo GatePoint { get; set; }

        /// <summary>
        /// Serialized separately from GatePoint. Nothing in this class copies the point's
        /// coordinates into GatePointX, GatePointY or Orientation.
        /// </summary>
        [JsonProperty("gatePointX")]
        [DisplayName("停车位点x")]
        public double? GatePointX { get; set; }

        [JsonProperty("gatePointY")]
        [DisplayName("停车位点y")]
        public double? GatePointY { get; set; }

        [JsonProperty("orientation")]
        [DisplayName("朝向")]
        public double? Orientation { get; set; }

        [JsonIgnore]
        public string GatePointName => GatePoint?.PointName ?? "";

        /// <summary>
        /// Assigns the instance hash code only while ShapeID is 0, so an id that is already set
        /// survives repeated calls. DrawCore deletes drawings by this id.
        /// </summary>
        public void InitShapeId()
        {
            if (ShapeID == 0)
            {
                ShapeID = this.GetHashCode();
            }
        }

        /// <summary>
        /// Rebuilds every resolved reference from the stored ids. baseMapData and roadInfos must
        /// both be non-null, because IsContainLayer and Where are called on them directly.
        /// </summary>
        public void InitPoint(BaseMapData baseMapData, IEnumerable<RoadInfo> roadInfos, string name, int color, int nameColor)
        {
            if (baseMapData is AirPortData mapdata)
            {
                // Deleted points are excluded from the search. An id with no match leaves the
                // property null because of FirstOrDefault.
                var pointInfos = mapdata.PointInfos?.Where(w => w.State != StateType.Delete);
                InPoint = pointInfos?.Where(w => w.PointId == InPointId)?.FirstOrDefault();

                GatePoint = pointInfos?.Where(w => w.PointId == GatePointId)?.FirstOrDefault();

                AirportStands = mapdata.AirportStandsInfos?.Where(w => w.AirportStandsId == AirportStandsId)?.FirstOrDefault();
            }
            else
            {
                // For map data that is not airport data, old references are cleared, so stale
                // points or stands never linger.
                InPoint = null;
                GatePoint = null;
                AirportStands = null;
            }

            // Only a road of type BusWay that is not deleted and carries the same RoadId counts.
            // Any other road leaves CiteRoad null.
            var road = roadInfos.Where(w => w.RoadType == RoadType.BusWay && w.State != StateType.Delete && w.RoadId == RoadId).FirstOrDefault();
            if (road != null)
            {
                CiteRoad = road;
                // Removing before adding keeps exactly one handler when InitPoint runs again for
                // the same road, as it does on every Modify and Cancel; without it each redraw
                // would add another subscription.
                CiteRoad.ModifyEvent -= CiteRoad_ModifyEvent;
                CiteRoad.ModifyEvent += CiteRoad_ModifyEvent;
            }
            else
            {
                CiteRoad = null;
            }
            // ListShapes comes from the RoadInfo that Copy(false) returns for the referenced road.
            // Without a road it becomes an empty list, never null.
            ListShapes = (CiteRoad?.Copy(false) as RoadInfo)?.ListShapes;

            if (ListShapes == null) ListShapes = new List<BaseShape>();
            if (ListShapes?.Count > 0)
            {
                // Every road-derived shape gets the caller's name and colours. ModifyToSource
                // passes the spot's own VehicleParkName, ShapeColor and ShapeNameColor.
                ListShapes.ForEach(f =>
                {
                    f.UpdateName(name);
                    f.UpdateShapeColor(color);
                    f.UpdateNameShapeColor(nameColor);
                });
            }

            // Visibility depends on whether the map data contains each layer. This runs even when
            // baseMapData is not AirPortData.
            UpdateLocationShow(baseMapData.IsContainLayer(locationLayer));
            UpdateNameShow(baseMapData.IsContainLayer(nameLayer));
        }

        /// <summary>
        /// Starts from a memberwise copy and runs Copy(info). It then replaces the layers, road and
        /// points with the results of their Clone&lt;T&gt; calls. Assigning the layers goes through
        /// the setters, so the clone's layer fields and visibility are recomputed.
        /// </summary>
        public virtual object Clone()
        {
            VehicleParkInfo info = (VehicleParkInfo)this.MemberwiseClone();
            this.Copy(info);
            info.PositionLayer = PositionLayer?.Clone<BaseLayer>();
            info.LabelLayer = LabelLayer?.Clone<BaseLayer>();
            info.CiteRoad = CiteRoad?.Clone<RoadInfo>();
            info.InPoint = InPoint?.Clone<PointInfo>();
            info.GatePoint = GatePoint?.Clone<PointInfo>();
            return info;
        }

        /// <summary>
        /// Creates and returns a fresh spot and leaves this one unchanged. The result is null
        /// unless mapData is AirPortData. State Add marks it as local only, so a later Cancel
        /// removes it instead of redrawing it.
        /// </summary>
        public VehicleParkInfo Add(IBaseDal mapData)
        {
            if (mapData is AirPortData airport)
            {
                var vehiclePark = new VehicleParkInfo();
                vehiclePark.AirportId = airport.AirportId;
                vehiclePark.VehicleParkName = "NewPark";
                vehiclePark.State = StateType.Add;
                airport.SetDeafaultLayerInfo(vehiclePark);

                return vehiclePark;
            }
            return null;
        }

        #region Http方法
        /// <summary>
        /// Serves the airport's in-memory list and makes no request. ResultFlg stays false unless
        /// the map data is AirPortData.
        /// </summary>
        public BaseResultEnt GetDataList<T>(IBaseDal param)
        {
            BaseResultEnt result = new BaseResultEnt() { ResultFlg = false };
            if (param is MapParamsDal data && param != null)
            {
                if (data.MapData is AirPortData airport)
                {
                    result.ResultFlg = true;
                    result.ResultList = airport.VehicleParkInfos;
                }
            }
            return result;
        }

        /// <summary>
        /// Ignores the data argument and always saves this instance.
        /// </summary>
        public BaseResultEnt SaveData<T>(T data)
        {
            return HttpSaveDataHelper.SaveData<VehicleParkInfo>(this);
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
        /// Reads ApiName from obj's runtime type, not from this one. For Key "12" the body becomes
        /// {"vehicleParkId":12}. Exceptions are returned as a failed result with their message.
        /// </summary>
        public BaseResultEnt DeleteData(IBaseDal obj)
        {
            BaseResultEnt result = new BaseResultEnt();
            try
            {
                var attributes = obj.GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
                if (attributes.Length > 0)
                {
                    var attr = attributes[0] as ApiNameAttribute;
                    result = HttpDeleteHelper.DeleteData($"{{\"{attr.PrimaryKey}\":{obj.Key}}}", attr.DeleteApiName);
                }
                else
                {
                    result.ResultMsg = "没有设置主键!";
                }
            }
            catch (Exception ex)
            {
                result.ResultFlg = false;
                result.ResultMsg = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Takes the attribute from the first item only. Keys that fail to parse or equal 0 are
        /// dropped: Keys "5", null, "abc" and "7" produce {"datas":[5,7]}. An empty or null list
        /// returns a message without sending a request.
        /// </summary>
        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            BaseResultEnt result = new BaseResultEnt();
            List<int> list = new List<int>();
            try
            {
                if (objs?.Count > 0)
                {
                    var attributes = objs[0].GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
                    if (attributes.Length > 0)
                    {
                        foreach (var item in objs)
                        {
                            int.TryParse(item.Key, out int key);
                            if (key != 0)
                                list.Add(key);
                        }

                        var attr = attributes[0] as ApiNameAttribute;
                        dynamic body = new System.Dynamic.ExpandoObject();
                        body.datas = list;
                        string json = JsonConvert.SerializeObject(body);
                        result.ResultFlg = HttpResponse<IBaseDal>.Delete(ApiNameHelper.GetDeleteApiName(attr.DeleteApiName), json, out string msg);
                        result.ResultMsg = msg;
                    }
                    else
                    {
                        result.ResultMsg = "没有设置主键!";
                    }
                }
                else
                {
                    result.ResultMsg = "没有需要删除的数据!";
                }
            }
            catch (Exception ex)
            {
                result.ResultFlg = false;
                result.ResultMsg = ex.Message;
            }

            return result;
        }
        #endregion

        #region IBaseMapShape
        /// <summary>
        /// Checks fields in a fixed order and reports only the first failure. msg stays "" when
        /// everything passes.
        /// </summary>
        public bool Verify(out string msg)
        {
            bool flag = true;
            msg = "";
            if (string.IsNullOrEmpty(VehicleParkName))
            {
                msg = "停车位名称不能为空!";
                flag = false;
            }
            else if (!VehicleTypeId.HasValue)
            {
                msg = "准停车辆类型不允许为空!";
                flag = false;
            } 
            else if (!RoadId.HasValue)
            {
                msg = "引用车辆道路!";
                flag = false;
            } 
            else if (!GatePointId.HasValue)
            {
                msg = "停车位点不允许为空!";
                flag = false;
            } 
            else if (LabelLayer == null)
            {
                msg = "名称图层不允许为空!";
                flag = false;
            } 
            else if (string.IsNullOrEmpty(NameColor))
            {
                msg = "名称颜色不允许为空!";
                flag = false;
            } 
            else if (PositionLayer == null)
            {
                msg = "位置图层不允许为空!";
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// 修改数据到源
        /// </summary>
        /// <param name="source">源</param>
        public void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
        {
            // Any source other than AirPortData is ignored, so nothing changes and nothing is
            // redrawn.
            if (source != null && source is AirPortData)
            {
                var airport = source as AirPortData;

                var model = airport.VehicleParkInfos.Where(w => w.Key == Key).FirstOrDefault();

                // The spot is added to the list and resolved before AppendShape, so the drawing
                // reflects the current road, points and colours.
                if (operate == OperateType.Add)
                {
                    airport.VehicleParkInfos.Add(this);
                    InitPoint(airport, airport.RoadInfos, VehicleParkName, ShapeColor, ShapeNameColor);
                    dc.AppendShape(new List<BaseShape> { this });
                    UpdateSelect(true);
                    this.UpdateShapeSelect(true);
                }
                else if (operate == OperateType.Delete)
                {
                    // Unsubscribing stops later road edits from reaching a spot that has been
                    // removed.
                    airport.VehicleParkInfos.Remove(this);
                    dc.DeleteShape(ShapeID);
                    if (CiteRoad != null)
                    {
                        CiteRoad.ModifyEvent -= CiteRoad_ModifyEvent;
                    }
                }
                else if (operate == OperateType.Cancel)
                {
                    // Cancelling a spot that was only ever added locally removes it outright.
                    if (state == StateType.Add)
                    {
                        airport.VehicleParkInfos.Remove(this);
                        dc.DeleteShape(ShapeID);
                        if (CiteRoad != null)
                        {
                            CiteRoad.ModifyEvent -= CiteRoad_ModifyEvent;
                        }
                    }
                    else
                    {
                        // For a saved spot, cancel rebuilds from the current property values. The
                        // old drawing is deleted by ShapeID first, so a second copy is not left on
                        // the map.
                        dc.DeleteShape(ShapeID);
                        InitPoint(airport, airport.RoadInfos, VehicleParkName, ShapeColor, ShapeNameColor);
                        dc.AppendShape(new List<BaseShape> { this });
                        UpdateSelect(true);
                        this.UpdateShapeSelect(true);
                    }
                }
                else if (operate == OperateType.Modify)
                {
                    // Modify uses the same delete, rebuild, append and select sequence as
                    // cancelling a saved spot.
                    dc.DeleteShape(ShapeID);
                    InitPoint(airport, airport.RoadInfos, VehicleParkName, ShapeColor, ShapeNameColor);
                    dc.AppendShape(new List<BaseShape> { this });
                    UpdateSelect(true);
                    this.UpdateShapeSelect(true);
                }
            }
        }

        #endregion
        /// <summary>
        /// Picks the centre by priority: the gate point, then the in point, then the road's centre.
        /// It returns null when none of these is resolved.
        /// </summary>
        public override BasePoint GetCenter()
        {
            if (GatePoint != null)
                return GatePoint;

            if (InPoint != null)
                return InPoint;

            if (CiteRoad != null)
                return CiteRoad.GetCenter();

            return null;
        }

        public override void UpdateSelect(bool flag, bool pointflag = true)
        {
            base.UpdateSelect(flag, pointflag);
        }

        /// <summary>
        /// airportId is inserted into the filter without quotes, so "3" gives {"airportId":3}.
        /// </summary>
        public BaseResultEnt GetVehicleParkList(string airportId)
        {
            return HttpGetListHelper.GetDataListByWhere<VehicleParkInfo>($@"{{""airportId"":{airportId}}}");
        }

        /// <summary>
        /// Whatever operation the road reports is applied to this spot as if it were its own, so a
        /// Delete from the road removes the spot. The cast throws if the source is not AirPortData.
        /// </summary>
        private void CiteRoad_ModifyEvent(object source, StateType state, OperateType operate, DrawCore dc)
        {
            this.ModifyToSource((AirPortData)source, state, operate, dc);
        }

        /// <summary>
        /// Copies the layer only to VehicleParkInfo entries, so other shape types in ListShapes
        /// keep their own location layer.
        /// </summary>
        private void ApplyLocationLayer(BaseShape f)
        {
            if (f is VehicleParkInfo)
            {
                f.locationLayer.LayerID = locationLayer.LayerID;
                f.locationLayer.LayerName = locationLayer.LayerName;
            }
        }

        /// <summary>
        /// Does the same as ApplyLocationLayer, but for nameLayer.
        /// </summary>
        private void ApplyNameLayer(BaseShape f)
        {
            if (f is VehicleParkInfo)
            {
                f.nameLayer.LayerID = nameLayer.LayerID;
                f.nameLayer.LayerName = nameLayer.LayerName;
            }
        }
    }
}
