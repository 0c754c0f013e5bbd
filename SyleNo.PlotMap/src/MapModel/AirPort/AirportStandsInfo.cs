/*
 * Models an airport parking stand as a composite map shape. It holds the stand's attributes for
 * JSON exchange and copies its name, colours and layer assignments onto the AirportStandsInfo
 * entries in its ListShapes. Its drawable geometry comes from a copy of a referenced taxiway plus
 * the shapes of its road relations. InitPoint resolves that taxiway against the live road list,
 * subscribes to its ModifyEvent and rebuilds ListShapes. ModifyToSource keeps
 * AirPortData.AirportStandsInfos and the drawing canvas in step for add, delete, cancel and modify
 * operations. Save and delete calls take their endpoint names from the class's ApiName attribute.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Model;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    ///     停机位
    /// </summary>
    [ApiName(DefaultApiName = "AirportStandsInfo", SaveApiName = "AirportStandsInfo",
         DeleteApiName = "AirportStandsInfo", PrimaryKey = "airportStandsId")]
    [Serializable]
    [Description("停机位")]
    [JsonObject(MemberSerialization.OptIn)]
    public class AirportStandsInfo : MapCore.UnionShape, IBaseMapShape
    {
        #region 属性

        /// <summary>
        /// The stand id as text, or null while no id is set; DeleteList parses it back to an int
        /// and ModifyToSource matches stored stands by it.
        /// </summary>
        [JsonIgnore]
        public string Key => AirportStandsId?.ToString();

        [JsonIgnore]
        public string Value => AirportStandsName;

        /// <summary>
        ///     机场ID
        /// </summary>
        [JsonProperty("airportId")]
        [Description("机场ID")]
        public int? AirportId { get; set; }

        /// <summary>
        /// Backing field, so the setter can assign a shape id as a side effect.
        /// </summary>
        private int? _airportStandsId;
        /// <summary>
        ///     停机位编号
        /// </summary>
        [JsonProperty("airportStandsId")]
        public int? AirportStandsId {
            get {
                return _airportStandsId;
            }
            set {
                // The id is stored before InitShapeId runs; that method only writes ShapeID while
                // it is still 0, so an id already assigned to the shape is kept.
                _airportStandsId = value;
                InitShapeId();
            }
        }

        /// <summary>
        ///     停机位名称
        /// </summary>
        [JsonProperty("airportStandsName")]
        [Description("停机位名称")]
        public string AirportStandsName {
            get {
                // The name lives in the inherited name field, so AirportStandsName and the shape's
                // drawn name are the same value.
                return name;
            }
            set {
                name = value;
                // Only child shapes that are AirportStandsInfo take the new name; other shape
                // types in ListShapes keep theirs.
                ListShapes?.ForEach(f =>
                {
                    if (f is AirportStandsInfo)
                    {
                        f.name = value;
                    }
                });
            }
        }

        /// <summary>
        ///     名称颜色
        /// </summary>
        [JsonProperty("nameColor")]
        [Description("停机位名称颜色")]
        public string NameColor {
            get {
                return ColorHelper.IntToStringColor(ShapeNameColor);
            }
            set {
                // A null or empty string falls back to silver, so the stored integer colour is
                // never left unset by an empty value.
                if (string.IsNullOrEmpty(value))
                {
                    ShapeNameColor = ColorHelper.ColorToInt(System.Drawing.Color.Silver);
                }
                else
                {
                    ShapeNameColor = ColorHelper.ColorToInt(value);
                }
                ListShapes?.ForEach(f =>
                {
                    if (f is AirportStandsInfo)
                    {
                        // The integer colour is pushed to AirportStandsInfo children with false as
                        // the second argument, the same flag InitPoint passes when recolouring.
                        f.UpdateNameShapeColor(ShapeNameColor, false);
                    }
                });
            }
        }

        /// <summary>
        ///     线颜色
        /// </summary>
        [JsonProperty("lineColor")]
        [Description("停机位线颜色")]
        public string LineColor {
            get {
                return ColorHelper.IntToStringColor(ShapeColor);
            }
            set {
                // Same fallback as NameColor: an empty value becomes silver before the colour is
                // applied to this shape and its AirportStandsInfo children.
                if (string.IsNullOrEmpty(value))
                {
                    ShapeColor = ColorHelper.ColorToInt(System.Drawing.Color.Silver);
                }
                else
                {
                    ShapeColor = ColorHelper.ColorToInt(value);
                }
                ListShapes?.ForEach(f =>
                {
                    if (f is AirportStandsInfo)
                    {
                        f.UpdateShapeColor(ShapeColor, false);
                    }
                });
            }
        }

        /// <summary>
        ///     停机位图层
        /// </summary>
        private BaseLayer _positionLayer;

        [JsonProperty("locationLayer")]
        [Description("位置图层")]
        public BaseLayer PositionLayer {
            get {
                return _positionLayer;
            }
            set {
                // The backing field is set first; locationLayer is then updated only for a
                // non-null layer, with a null LayerId stored as -1.
                _positionLayer = value;
                if (value != null)
                {
                    locationLayer.LayerID = value.LayerId ?? -1;
                    locationLayer.LayerName = value.LayerName;
                }
                ListShapes?.ForEach(f =>
                {
                    if (f is AirportStandsInfo)
                    {
                        // Children copy the values now in locationLayer, so after a null
                        // assignment they receive whatever was there before.
                        f.locationLayer.LayerID = locationLayer.LayerID;
                        f.locationLayer.LayerName = locationLayer.LayerName;
                    }
                });
                bool flag;
                // Visibility follows the layer id. For example, a layer with LayerId 5 gives 5 and
                // shows the location shape, while a LayerId of null becomes -1 and hides it.
                if ((locationLayer?.LayerID ?? -1) == -1)
                {
                    flag = false;
                }
                else
                {
                    flag = true;
                }
                UpdateLocationShow(flag);
            }
        }

        /// <summary>
        ///     停机位图层名称
        /// </summary>
        [JsonIgnore]
        public virtual string PositionLayerName => PositionLayer?.LayerName ?? "";

        /// <summary>
        ///     文字图层
        /// </summary>
        private BaseLayer _labelLayer;

        [JsonProperty("nameLayer")]
        [Description("文字图层")]
        public BaseLayer LabelLayer {
            get {
                return _labelLayer;
            }
            set {
                // Same sequence as PositionLayer, applied to nameLayer and the name text.
                _labelLayer = value;
                if (value != null)
                {
                    nameLayer.LayerID = value.LayerId ?? -1;
                    nameLayer.LayerName = value.LayerName;
                }
                ListShapes?.ForEach(f =>
                {
                    if (f is AirportStandsInfo)
                    {
                        f.nameLayer.LayerID = nameLayer.LayerID;
                        f.nameLayer.LayerName = nameLayer.LayerName;
                    }
                });
                bool flag;
                // The name text is shown only when nameLayer holds an id other than -1; a missing
                // nameLayer counts as -1.
                if ((nameLayer?.LayerID ?? -1) == -1)
                {
                    flag = false;
                }
                else
                {
                    flag = true;
                }
                UpdateNameShow(flag);
            }
        }

        /// <summary>
        ///     文字图层名称
        /// </summary>
        [JsonIgnore]
        public virtual string LabelLayerName => LabelLayer?.LayerName ?? "";

        /// <summary>
        ///     滑行道
        /// </summary>
        [JsonProperty("roadInfo")]
        [Description("被引用的滑行道")]
        public RoadInfo CiteRoad { get; set; }

        /// <summary>
        ///     入口点
        /// </summary>
        [JsonProperty("inPointInfo")]
        [DisplayName("入位点")]
        public PointInfo InPoint { get; set; }

        /// <summary>
        ///     出入位口
        /// </summary>
        [JsonProperty("gatePointInfo")]
        [DisplayName("停机位点")]
        public PointInfo GatePoint { get; set; }

        /// <summary>
        ///     拖车到地时间
        /// </summary>
        [JsonProperty("trailerArriveTime")]
        [Description("停机位拖车到达时长(分钟)")]
        public int? TrailerArriveTime { get; set; }

        /// <summary>
        ///     直接滑出
        /// </summary>
        [JsonProperty("trailerFlag")]
        [DisplayName("停机位是否直接滑出")]
        public BoolType? TrailerFlag { get; set; } = BoolType.No;

        /// <summary>
        ///     固定路线
        /// </summary>
        [JsonProperty("roadLineFlag")]
        [DisplayName("停机位是否要设置固定路线")]
        public BoolType? RoadLineFlag { get; set; } = BoolType.是;

        /// <summary>
        ///     国内，国际
        /// </summary>
        [JsonProperty("airlinerType")]
        [DisplayName("国际航班")]
        public BoolType? AirlinerType { get; set; } = BoolType.是;

        /// <summary>
        ///     允许最大翼展
        /// </summary>
        [JsonProperty("allowMaxWingspan")]
        [DisplayName("允许最大翼展")]
        public int? AllowMaxWingspan { get; set; }

        /// <summary>
        ///     允许最大翼展名称
        /// </summary>
        [JsonProperty("allowMaxWingspanName")]
        [DisplayName("允许最大翼展名称")]
        public string AllowMaxWingspanName { get; set; }

        /// <summary>
        /// Defaults to 0 rather than null, so a new stand serializes explicit zero limits.
        /// </summary>
        [JsonProperty("allowMaxLength")]
        [Description("允许最大长度")]
        public double? AllowMaxLength { get; set; } = 0;

        [JsonProperty("allowMaxWidth")]
        [Description("允许最大宽度")]
        public double? AllowMaxWidth { get; set; } = 0;

        /// <summary>
        /// Has no JsonProperty, and the class opts in to JSON members, so this value is never
        /// written to or read from JSON.
        /// </summary>
        [Description("允许停最大飞机宽度尺寸M")]
        [Obsolete("拆成两个字段(AllowMaxLength|AllowMaxWidth)")]
        public double AllowMaxSize { get; set; }

        /// <summary>
        ///     允许停放的航空公司ids
        /// </summary>
        [JsonProperty("allowParkAirline")]
        [Description("准停航司（空：所有 0：0个航空公司 N：n个航空公司）")]
        public int? AllowParkAirline { get; set; }

        /// <summary>
        ///     被连接的滑行道
        /// </summary>
        [JsonProperty("roadRelation")]
        [Description("停机位辅助线")]
        public List<AirportStandsRoadRelation> AirportStandsRoadRelations { get; set; }

        [JsonProperty("airlinesRelation")]
        [Description("停机位航空公司关系")]
        public List<AirportStandsAirlinesRelation> AirportStandsAirlinesRelations { get; set; }

        /// <summary>
        /// Kept out of JSON and used only locally: Add marks new stands StateType.Add, and
        /// ModifyToSource's Cancel branch uses the state it is given to decide between removal and
        /// redraw.
        /// </summary>
        [Description("修改状态")]
        [JsonIgnore]
        public StateType State { get; set; } = StateType.Normal;

        [JsonProperty("standPartitionId")]
        [Description("分区ids")]
        public int? StandPartitionId { get; set; }

        [JsonProperty("standPartitionName")]
        [Description("分区名字")]
        public string StandPartitionName { get; set; }

        /// <summary>
        /// Not serialized, so it only holds a value set in memory.
        /// </summary>
        [Description("对应机型")]
        [JsonIgnore]
        public int? AirType { get; set; }
        #endregion 属性

        #region IBaseMapShape 成员

        public AirportStandsInfo()
        {
            // InitShapeId afterwards sets ShapeID from GetHashCode while it is 0, so every new
            // instance has a shape id before any stand id exists.
            ShapeColor = SyleNo.Common.Common.Helper.ColorHelper.ColorToInt(System.Drawing.Color.Yellow); // 停机位默认黄色
            bLock = false; // 是否锁定
            classType = ClassifyShapeType.ASP; // 分类码
            bOrder = 30; // 显示顺序
            InitShapeId();
        }

        /// <summary>
        /// Does nothing when CiteRoad is null, leaving ListShapes as it was. Otherwise it rebuilds
        /// ListShapes from the road, applies the given name and colours to those shapes, sets both
        /// visibilities from baseMapData, and appends the shapes of every non-deleted road
        /// relation.
        /// </summary>
        public void InitPoint(BaseMapData baseMapData, IEnumerable<RoadInfo> roadInfos, string name, int color, int nameColor)
        {
            if (CiteRoad != null)
            {
                // The road is matched by RoadId, and roads in Delete state are skipped, so a
                // deleted taxiway counts as missing.
                RoadInfo liveRoad = roadInfos.Where(w => CiteRoad != null && w.State != StateType.Delete
                        && w.RoadId == CiteRoad.RoadId).FirstOrDefault();
                if (liveRoad != null)
                {
                    CiteRoad = liveRoad;
                    // Removing the handler before adding it means repeated InitPoint calls leave a
                    // single subscription on the road.
                    CiteRoad.ModifyEvent -= CiteRoad_ModifyEvent;
                    CiteRoad.ModifyEvent += CiteRoad_ModifyEvent;
                }
                else
                {
                    // With no live road, CiteRoad is cleared, and the lines below leave ListShapes
                    // as an empty list.
                    CiteRoad = null;
                }
                // Geometry comes from the result of CiteRoad.Copy(false), not from the live road's
                // own ListShapes.
                ListShapes = ((RoadInfo)CiteRoad?.Copy(false))?.ListShapes;
                if (ListShapes == null)
                {
                    ListShapes = new List<BaseShape>();
                }
                if (ListShapes?.Count > 0)
                {
                    ListShapes.ForEach(f =>
                    {
                        f.UpdateName(name);
                        f.UpdateShapeColor(color, false);
                        f.UpdateNameShapeColor(nameColor, false);
                    });
                }
                // Visibility here depends on whether the map data contains each layer, not on the
                // -1 test used by the layer setters.
                UpdateLocationShow(baseMapData.IsContainLayer(locationLayer));
                UpdateNameShow(baseMapData.IsContainLayer(nameLayer));
                //子对象
                AirportStandsRoadRelations?.Where(w => w.State != StateType.Delete)?.ToList()?.ForEach(f =>
                {
                    // Each relation builds its own shapes with its own value and colours. These
                    // are appended after the recolouring loop above, so they keep their own
                    // colours.
                    f.InitPoint(baseMapData, roadInfos, f.Value, f.ShapeColor, f.ShapeNameColor);
                    if (f.ListShapes?.Count > 0)
                    {
                        ListShapes.AddRange(f.ListShapes);
                    }
                });
            }
        }
        /// <summary>
        /// A change to the referenced road is handled as the same operation on this stand. The
        /// source is cast directly to AirPortData, so a source of any other type throws
        /// InvalidCastException.
        /// </summary>
        private void CiteRoad_ModifyEvent(object source, StateType state, OperateType operate, MapCore.DrawCore dc)
        {
            this.ModifyToSource<AirPortData>((AirPortData)source, state, operate, dc);
        }

        #region 方法
        /// <summary>
        /// Builds a new stand and leaves this instance unchanged; it returns null unless mapData is
        /// AirPortData. The id of -1 marks an airport without an id, and StateType.Add lets a later
        /// Cancel remove the stand outright.
        /// </summary>
        public AirportStandsInfo Add(IBaseDal mapData)
        {
            if (mapData is AirPortData airPortData)
            {
                AirportStandsInfo stand = new AirportStandsInfo();
                stand.AirportId = airPortData.AirportId ?? -1;
                stand.AirportStandsName = "NewStands";
                stand.State = StateType.Add;
                airPortData.SetDeafaultLayerInfo(stand);
                return stand;
            }
            return null;
        }
        /// <summary>
        /// GetHashCode is used only while ShapeID is 0, so calling this again never changes an id
        /// that is already set.
        /// </summary>
        public void InitShapeId()
        {
            if (ShapeID == 0)
            {
                ShapeID = GetHashCode();
            }
        }
        /// <summary>
        /// These interface members are not supported for stands and throw NotSupportedException.
        /// </summary>
        public BaseResultEnt DeleteData(IBaseDal node)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Accepts every stand and returns an empty message.
        /// </summary>
        public virtual bool Verify(out string msg)
        {
            msg = "";
            return true;
        }

        /// <summary>
        /// ResultFlg becomes true only when param is a MapParamsDal whose MapData is AirPortData.
        /// ResultList is then that object's AirportStandsInfos list itself, not a copy.
        /// </summary>
        public BaseResultEnt GetDataList<T>(IBaseDal param)
        {
            BaseResultEnt baseResultEnt = new BaseResultEnt();
            baseResultEnt.ResultFlg = false;
            if (param is MapParamsDal mapParamsDal && param != null)
            {
                if (mapParamsDal.MapData is AirPortData mapData)
                {
                    baseResultEnt.ResultFlg = true;
                    baseResultEnt.ResultList = mapData.AirportStandsInfos;
                }
            }
            return baseResultEnt;
        }

        /// <summary>
        /// The ApiName attribute is read from the first item's type only. Items whose Key does not
        /// parse, or parses to 0, are left out. For example, keys "12", null and "7" send
        /// {"datas":[12,7]}, because TryParse on null yields 0. Any exception is reported through
        /// ResultFlg false and the exception message.
        /// </summary>
        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            BaseResultEnt baseResultEnt = new BaseResultEnt();
            List<int> ids = new List<int>();
            int key = 0;
            try
            {
                if (objs?.Count > 0)
                {
                    var attrs = objs[0].GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
                    if (attrs.Length > 0)
                    {
                        foreach (IBaseDal item in objs)
                        {
                            int.TryParse(item.Key, out key);
                            if (key != 0)
                            {
                                ids.Add(key);
                            }
                        }
                        var attr = attrs[0] as ApiNameAttribute;
                        dynamic body = new System.Dynamic.ExpandoObject();
                        body.datas = ids;
                        string json = JsonConvert.SerializeObject(body);
                        baseResultEnt.ResultFlg = SyleNo.Common.Http.HttpResponse<IBaseDal>.Delete(ApiNameHelper.GetDeleteApiName(attr.DeleteApiName), json, out var msg);
                        baseResultEnt.ResultMsg = msg;
                    }
                    else
                    {
                        baseResultEnt.ResultMsg = "没有设置主键!";
                    }
                }
                else
                {
                    baseResultEnt.ResultMsg = "没有需要删除的数据!";
                }
            }
            catch (Exception ex)
            {
                baseResultEnt.ResultFlg = false;
                baseResultEnt.ResultMsg = ex.Message;
            }
            return baseResultEnt;
        }

        /// <summary>
        /// Sends this instance rather than the data argument. SaveApiName is used if set, otherwise
        /// DefaultApiName.
        /// </summary>
        public BaseResultEnt SaveData<T>(T data)
        {
            BaseResultEnt baseResultEnt = new BaseResultEnt();
            var attrs = GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
            if (attrs.Length > 0)
            {
                var attr = attrs[0] as ApiNameAttribute;
                return SyleNo.Common.Http.HttpResponse<AirportStandsInfo>.Update(ApiNameHelper.GetSaveApiName(attr.SaveApiName ?? attr.DefaultApiName), this);
            }
            baseResultEnt.ResultMsg = "没有配置服务接口!";
            return baseResultEnt;
        }

        public virtual object Clone()
        {
            // MemberwiseClone shares every reference field, so the layers, points, road and
            // relation lists are replaced below with separate clones.
            AirportStandsInfo cloneObject = (AirportStandsInfo)this.MemberwiseClone();
            this.Copy(cloneObject);
            // Assigning through the property setters also reruns the layer propagation and
            // visibility updates on the clone.
            cloneObject.PositionLayer = PositionLayer?.Clone<BaseLayer>();
            cloneObject.LabelLayer = LabelLayer?.Clone<BaseLayer>();
            cloneObject.CiteRoad = CiteRoad?.Clone<RoadInfo>();
            cloneObject.InPoint = InPoint?.Clone<PointInfo>();
            cloneObject.GatePoint = GatePoint?.Clone<PointInfo>();
            var clones = new List<AirportStandsRoadRelation>();
            if (AirportStandsRoadRelations?.Count > 0)
            {
                // Null entries stay null in the cloned list, so the clone keeps the same count and
                // order.
                AirportStandsRoadRelations.ForEach(f => clones.Add(f?.Clone<AirportStandsRoadRelation>()));

            }
            cloneObject.AirportStandsRoadRelations = clones;
            var clonesAirlinesRelation = new List<AirportStandsAirlinesRelation>();
            if (AirportStandsAirlinesRelations?.Count > 0)
            {
                AirportStandsAirlinesRelations.ForEach(f => clonesAirlinesRelation.Add(f?.Clone()));

            }
            cloneObject.AirportStandsAirlinesRelations = clonesAirlinesRelation;
            return cloneObject;
        }

        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sources that are not AirPortData are ignored. Add registers, builds, draws and selects
        /// the stand. Delete removes it, erases it and unsubscribes from its road. Cancel of a
        /// stand in Add state does the same as Delete; any other Cancel redraws the stand from its
        /// current data. Modify erases and redraws.
        /// </summary>
        public void ModifyToSource<T>(T source, StateType state, OperateType operate, MapCore.DrawCore dc)
        {
            if (source != null && source is AirPortData)
            {
                AirPortData airPortData = source as AirPortData;
                // Finds the stored entry with the same Key (the stand id as text). For a new stand
                // with no id, Key is null and this can match another unsaved stand.
                AirportStandsInfo oldInfo = airPortData.AirportStandsInfos.Where(w => w.Key == Key).FirstOrDefault();
                if (operate == OperateType.Add)
                {
                    airPortData.AirportStandsInfos.Add(this);
                    InitPoint(airPortData, airPortData.RoadInfos, AirportStandsName, ShapeColor, ShapeNameColor);
                    // Geometry is built by InitPoint before AppendShape, so the canvas receives
                    // the stand together with its road and relation shapes.
                    dc.AppendShape(new List<BaseShape> { this });
                    UpdateSelect(true);
                    UpdateShapeSelect(true);
                }
                else if (operate == OperateType.Delete)
                {
                    airPortData.AirportStandsInfos.Remove(this);
                    dc.DeleteShape(ShapeID);
                    if (CiteRoad != null)
                    {
                        // Unsubscribing stops later road changes from calling back into a stand
                        // that has been removed.
                        CiteRoad.ModifyEvent -= CiteRoad_ModifyEvent;
                    }
                }
                else if (operate == OperateType.Cancel)
                {
                    if (state == StateType.Add)
                    {
                        airPortData.AirportStandsInfos.Remove(this);
                        dc.DeleteShape(ShapeID);
                        if (CiteRoad != null)
                        {
                            CiteRoad.ModifyEvent -= CiteRoad_ModifyEvent;
                        }
                    }
                    else
                    {
                        // The old drawing is erased by ShapeID before InitPoint rebuilds
                        // ListShapes. This relies on ShapeID staying the same across the rebuild.
                        dc.DeleteShape(ShapeID);
                        InitPoint(airPortData, airPortData.RoadInfos, AirportStandsName, ShapeColor, ShapeNameColor);
                        dc.AppendShape(new List<BaseShape> { this });
                        UpdateSelect(true);
                        UpdateShapeSelect(true);
                    }
                }
                else if (operate == OperateType.Modify)
                {
                    // Same erase, rebuild and redraw sequence as a Cancel of an existing stand, so
                    // edits to the road or the stand's attributes show on the canvas.
                    dc.DeleteShape(ShapeID);
                    InitPoint(airPortData, airPortData.RoadInfos, AirportStandsName, ShapeColor, ShapeNameColor);
                    dc.AppendShape(new List<BaseShape> { this });
                    UpdateSelect(true);
                    UpdateShapeSelect(true);
                }
            }


        }
        #endregion 方法

        /// <summary>
        /// Picks the gate point first, then the entry point, then the centre of the referenced
        /// road. It returns null when none of the three is set.
        /// </summary>
        public override BasePoint GetCenter()
        {
            if (GatePoint != null)
            {
                return GatePoint;
            }
            if (InPoint != null)
            {
                return InPoint;
            }
            if (CiteRoad != null)
            {
                return CiteRoad.GetCenter();
            }
            return null;
        }

        /// <summary>
        /// Always passes true as the second argument to the base method, whatever pointflag the
        /// caller gives.
        /// </summary>
        public override void UpdateSelect(bool flag, bool pointflag = false)
        {
            base.UpdateSelect(flag, true);
        }

        #endregion
    }
}
