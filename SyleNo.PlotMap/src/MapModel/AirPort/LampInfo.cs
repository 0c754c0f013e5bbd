/*
 * Maps an airport lamp record between its API JSON form and the drawing state it inherits from
 * BaseLight, so one object serves both as a map shape and as a data row. Most JSON properties are
 * views over inherited fields such as name, Icon, bOpen, bFlash, ShapeColor, ShapeNameColor,
 * closeColor, X/Y/Z, Frequency and lightAttrs, and several setters convert values or refresh the
 * display as a side effect. Add builds a new lamp from a LightModel and fills missing layers from
 * the airport map, while UpdateDataByLightModel overwrites an existing lamp in place.
 * ModifyToSource applies an add or delete to an AirPortData's LampInfos list and to the DrawCore
 * canvas. Only SaveData and DeleteList reach the HTTP API; the other data-access members throw
 * NotSupportedException.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Dynamic;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Model.Light;
using SyleNo.PlotMap.Common;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.LayerInfo;
using LightType = SyleNo.PlotMap.Common.Enum.LightType;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// 机场灯光对象。类名LampInfo为了兼容API中的数据，但是在本地项目中，LampInfo引用的时候，必须手动指定Model命名空间。
    /// </summary>
    [Serializable, JsonObject(MemberSerialization.OptIn), Description("灯光信息")]
    [ApiName(DefaultApiName = "LampInfo", GetListApiName = "LampInfo", SaveApiName = "LampInfo",
        ReadApiName = "LampInfo", DeleteApiName = "LampInfo",
        PrimaryKey = "lampId")]
    public class LampInfo : BaseLight, IBaseMapShape
    {
        /// <summary>
        /// 名字颜色，默认DarkOrchid
        /// </summary>
        private static Color DefaultNameColor = Color.DarkOrchid;

        /// <summary>
        /// 位置颜色，默认DarkOrchid
        /// </summary>
        private static Color DefaultLocationColor = Color.DarkOrchid;
        /// <summary>
        /// Backing field for LampId; the LampId setter also calls InitShapeId.
        /// </summary>
        private int? _lampId;
        private BaseLayer _positionLayer;
        private BaseLayer _labelLayer;
        /// <summary>
        /// Backing list for LampAttributeInfos. Writing this field directly skips the setter, so
        /// lightAttrs is not rebuilt from it.
        /// </summary>
        public List<LampAttributeInfo> _lampAttributeInfos;
        #region 自定义属性

        /// <summary>
        /// 修改状态。
        /// </summary>
        [Description("修改状态"), JsonIgnore]
        public StateType State { get; set; } = StateType.Normal;

        /// <summary>
        /// Sets the lamp to open, shown, light-class and draw order 80. It assigns a shape id right
        /// away so that a lamp is drawable even if LampId is never set.
        /// </summary>
        public LampInfo()
        {
            bOpen = true;
            bShow = true;
            classType = ClassifyShapeType.Light;
            bOrder = 80;
            InitShapeId();
        }

        /// <summary>
        /// 唯一键
        /// </summary>
        [JsonIgnore]
        public virtual string Key => LampId?.ToString();

        /// <summary>
        /// 灯名称
        /// </summary>
        [JsonIgnore]
        public virtual string Value => LampName;

        /// <summary>
        /// 机场ID
        /// </summary>
        [Description("机场ID"), JsonProperty("airportId")]
        public int? AirportId { get; set; }

        /// <summary>
        /// 机场编号
        /// </summary>
        [JsonProperty("airportNo")]
        public string AirportNo { get; set; }

        /// <summary>
        /// 灯ID。映射数据库的“灯光ID”
        /// </summary>
        [Description("LampId"), JsonProperty("lampId")]
        public int? LampId { get => _lampId; set { _lampId = value; InitShapeId(); } }

        /// <summary>
        /// 灯名称。映射数据库的“灯名称”。
        /// </summary>
        [Description("名称"), JsonProperty("lampName")]
        public string LampName
        {
            // The lamp name is stored in the inherited name field, so LampName and the shape's
            // drawn name are the same value.
            get => name;
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// 灯光类型ID。灯光和灯光类别（LampTypeInfo）是多对一关系。对应数据库“灯光类型ID”。
        /// </summary>
        [Description("灯类型"), JsonProperty("lampTypeId")]
        public int? LampTypeId { get; set; }

        /// <summary>
        /// 灯光类型名称
        /// </summary>
        [JsonProperty("lampTypeName")]
        public string LampTypeName { get; set; }

        /// <summary>
        /// 灯光类型。映射数据库的“灯光类型”
        /// 0:普通灯光 1:顺序闪烁灯光
        /// </summary>
        [Description("闪光灯标识(0:普通灯光 1:顺序闪烁灯光)"), JsonProperty("flashFlag")]
        public SyleNo.PlotMap.Common.Enum.LightType? FlashFlag { get; set; }

        /// <summary>
        /// 视景类型
        /// </summary>
        [Description("视景类型"), JsonProperty("visionType")]
        public int? VisionType { get; set; }

        /// <summary>
        /// 图标地址
        /// </summary>
        [Description("图标地址"), JsonProperty("iconUrl")]
        public string IconUrl { 
            // The icon URL lives in the inherited Icon field.
            get => Icon; 
            set {
                // bFresh is raised only when the URL actually changes; assigning the same URL
                // again leaves the flag as it was.
                if (this.Icon != value) 
                    bFresh = true;
                this.Icon = value; }
        }

        /// <summary>
        /// 自动引导标识 映射数据库的“自动引导标识”。
        /// 0:否 1:是。
        /// </summary>
        [Description("自动引导(0:否 1:是)"), JsonProperty("autoBootFlag")]
        public BoolType? AutoBootFlag { get; set; }

        /// <summary>
        /// 持续时长。映射数据库的“持续时长”
        /// 单位：秒。
        /// </summary>
        [Description("闪烁时长(单位秒)"), JsonProperty("flashDuration")]
        public int? FlashDuration { get; set; }

        /// <summary>
        /// 灯零级亮度。映射数据库的“灯零级亮度”
        /// </summary>
        [Description("零级亮度"), JsonProperty("zeroLevel")]
        public int? ZeroLevel { get; set; }

        /// <summary>
        /// 灯一级亮度。映射数据库的“灯一级亮度”
        /// </summary>
        [Description("一级亮度"), JsonProperty("firstLevel")]
        public int? FirstLevel { get; set; }

        /// <summary>
        /// 灯二级亮度。映射数据库的“灯二级亮度”
        /// </summary>
        [Description("二级亮度"), JsonProperty("secondLevel")]
        public int? SecondLevel { get; set; }

        /// <summary>
        /// 灯三级亮度。映射数据库的“灯三级亮度”
        /// </summary>
        [Description("三级亮度"), JsonProperty("thirdLevel")]
        public int? ThirdLevel { get; set; }

        /// <summary>
        /// 灯四级亮度。映射数据库的“灯四级亮度”
        /// </summary>
        [Description("四级亮度"), JsonProperty("fourthLevel")]
        public int? FourthLevel { get; set; }

        /// <summary>
        /// 灯五级亮度。映射数据库的“灯五级亮度”
        /// </summary>
        [Description("五级亮度"), JsonProperty("fifthLevel")]
        public int? FifthLevel { get; set; }

        /// <summary>
        /// 开关。映射数据库的“开关”
        /// </summary>
        [Description("开关"), JsonProperty("closeFlag")]
        public int? CloseFlag { get => bOpen == true ? 0 : 1; set => bOpen = value.GetValueOrDefault() == 1 ? false : true; }

        /// <summary>
        /// 闪烁标识。映射数据库的“闪烁标识”
        /// 0:常亮，1闪烁。
        /// </summary>
        [JsonProperty("flickerFlag")]
        public int? FlickerFlag { get => bFlash == true ? 1 : 0; set => bFlash = value.GetValueOrDefault() == 1 ? true : false; }

        /// <summary>
        /// 灯光组Id
        /// </summary>
        [Description("lampGroupId"), JsonProperty("lampGroupId")]
        public int? LampGroupId { get; set; }

        /// <summary>
        /// 灯光组名称
        /// </summary>
        [JsonProperty("lampGroupName")]
        public string LampGroupName { get; set; }

        /// <summary>
        /// 对应IconColor
        /// </summary>
        [JsonProperty("openColor")]
        public string OpenColor { get => IconColor; set => IconColor = value; }

        /// <summary>
        /// 对应CloseColor
        /// </summary>
        [JsonProperty("closeColor")]
        public string CloseColor
        {
            // The close color is held as an int and turned into a string on every read.
            get => ColorHelper.IntToStringColor(closeColor);
            set
            {
                // A null or empty value stores -1 instead of calling ColorHelper.ColorToInt.
                // Unlike NameColor and IconColor, no default color is applied here.
                if (string.IsNullOrEmpty(value))
                {
                    closeColor = -1;
                    return;
                }
                closeColor = ColorHelper.ColorToInt(value);
            }
        }

        /// <summary>
        /// 名称颜色。映射数据库的“颜色”
        /// </summary>
        [Description("文字颜色"), JsonProperty("nameColor"), FieldCheck(InputType = TextInputType.Color)]
        public virtual string NameColor
        {
            // Reads the inherited ShapeNameColor int back as a color string; OpenColor works the
            // same way through IconColor.
            get => ColorHelper.IntToStringColor(this.ShapeNameColor);
            set
            {
                // A null or empty name color falls back to DefaultNameColor (DarkOrchid), so the
                // stored int is always a real color.
                if (string.IsNullOrEmpty(value))
                {
                    ShapeNameColor = ColorHelper.ColorToInt(DefaultNameColor);
                    return;
                }
                ShapeNameColor = ColorHelper.ColorToInt(value);
            }
        }
        /// <summary>
        /// 操作位置颜色
        /// </summary>
        [Description("位置颜色"), JsonProperty("iconColor"), FieldCheck(InputType = TextInputType.Color)]
        public virtual string IconColor
        {
            // The location color is the inherited ShapeColor, and the OpenColor JSON property
            // reads and writes through this property too.
            get => ColorHelper.IntToStringColor(this.ShapeColor);
            set
            {
                // A null or empty value falls back to DefaultLocationColor (DarkOrchid), the same
                // rule NameColor uses.
                if (string.IsNullOrEmpty(value))
                {
                    ShapeColor = ColorHelper.ColorToInt(DefaultLocationColor);
                    return;
                }
                ShapeColor = ColorHelper.ColorToInt(value);
            }
        }

        /// <summary>
        /// 位置图层。映射数据库的“位置图层ID”
        /// </summary>
        [Description("位置图层"), JsonProperty("locationLayer")]
        public BaseLayer PositionLayer
        {
            get
            {
                return _positionLayer;
            }
            set
            {
                // The layer object is kept as given, and its id and name are copied into the
                // inherited locationLayer below.
                _positionLayer = value;
                // A null layer leaves locationLayer with its previous id and name. A layer whose
                // LayerId is null is recorded as id -1.
                if (value != null)
                {
                    locationLayer.LayerID = value.LayerId ?? -1;
                    locationLayer.LayerName = value.LayerName;
                }
                // Runs even when the value is null. Whether the current map holds this layer
                // decides the force flag for UpdateLocationShow, so assigning a layer immediately
                // updates the position's visibility.
                var isForce = PlotMapSingleton.Instance.IsContainLayer(_positionLayer);
                this.UpdateLocationShow(isForce);
            }
        }

        /// <summary>
        /// Gives an empty string when no position layer is set.
        /// </summary>
        [JsonIgnore]
        public virtual string PositionLayerName => PositionLayer?.LayerName ?? "";

        /// <summary>
        /// 文字图层。映射数据库的“文字图层ID”
        /// </summary>
        [Description("文字图层"), JsonProperty("nameLayer")]
        public BaseLayer LabelLayer
        {
            get
            {
                return _labelLayer;
            }
            set
            {
                // Mirrors the PositionLayer setter for the label: it keeps the object, copies id
                // (null becomes -1) and name into nameLayer, and leaves nameLayer unchanged on
                // null.
                _labelLayer = value;
                if (value != null)
                {
                    nameLayer.LayerID = value.LayerId ?? -1;
                    nameLayer.LayerName = value.LayerName;
                }
                // The force flag comes from whether the map contains this layer, and
                // UpdateNameShow then refreshes the label's visibility.
                var isForce = PlotMapSingleton.Instance.IsContainLayer(_labelLayer);
                this.UpdateNameShow(isForce);
            }
        }
        /// <summary>
        /// Gives an empty string when no label layer is set.
        /// </summary>
        [JsonIgnore]
        public virtual string LabelLayerName => LabelLayer?.LayerName ?? "";

        /// <summary>
        /// 坐标X
        /// </summary>
        [Description("坐标X"), JsonProperty("pointX")]
        public virtual double? PointX { get => X; set => X = value.GetValueOrDefault(); }

        /// <summary>
        /// 坐标Y
        /// </summary>
        [Description("坐标Y"), JsonProperty("pointY")]
        public virtual double? PointY { get => Y; set => Y = value.GetValueOrDefault(); }

        /// <summary>
        /// 坐标Z
        /// </summary>
        [Description("坐标Z"), JsonProperty("pointZ")]
        public virtual double? PointZ { get => Z; set => Z = value.GetValueOrDefault(); }

        /// <summary>
        /// 坐标Id
        /// </summary>
        [Description("pointId"), JsonProperty("pointId")]
        public int? PointId { get; set; }


        /// <summary>
        /// 坐标信息。
        /// </summary>
        [Description("pointInfo")]
        public PointInfo PointInfo { get; set; }

        /// <summary>
        /// 灯光属性信息列表。
        /// </summary>
        [Description("灯属性表"), JsonProperty("lampAttributeInfo")]
        public List<LampAttributeInfo> LampAttributeInfos
        {
            // Returns the list as stored; lightAttrs is a separate list that the setter fills from
            // it.
            get => _lampAttributeInfos;
            set
            {
                _lampAttributeInfos = value;
                // Assigning null only clears the backing field; lightAttrs keeps its old entries.
                if (_lampAttributeInfos != null) 
                {
                    // The inherited list is created on first use, then cleared and refilled so it
                    // holds exactly the new attribute entries.
                    if (lightAttrs == null)
                        lightAttrs = new List<LightAttributeInfo>();
                    lightAttrs.Clear();
                    lightAttrs.AddRange(_lampAttributeInfos);                
                }
            }
        }

        /// <summary>
        /// 闪烁频率。映射数据库的“闪烁频率”
        /// 单位：毫秒。
        /// </summary>
        [JsonProperty("flickerFrequency")]
        public int? FlashFrequency { get => Frequency; set => Frequency = value ?? 0; }
        #endregion
        /// <summary>
        /// 将Picker数据修改到数据源。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">数据源</param>
        public void ModifyToSource<T>(T source, StateType state, SyleNo.Common.Common.Enums.OperateType operate, DrawCore dc)
        {
            // Only AirPortData sources are handled; any other source, or null, leaves everything
            // unchanged.
            if (source != null && source is AirPortData)
            {
                var editedData = source as AirPortData;
                var lampInfo = editedData.LampInfos.Where(w => w.Key == Key).FirstOrDefault();
                if (operate == OperateType.Add)
                {
                    // On Add, the lamp joins the source list. It is drawn, selected and put into
                    // edit mode only when the current map data is an airport map.
                    editedData.LampInfos.Add(this);
                    if (PlotMapSingleton.Instance.CurrentMapData is AirPortData)
                    {
                        dc.AppendShape(new List<BaseShape>() { this });
                        UpdateSelect(true, isEditing: true);
                        UpdateShapeSelect(true);
                    }
                }
                else if (operate == OperateType.Delete)
                {
                    // List.Remove matches by Equals, so only an entry equal to this instance is
                    // removed. The shape is removed from the canvas by ShapeID only on an airport
                    // map.
                    editedData.LampInfos.Remove(this);
                    if (PlotMapSingleton.Instance.CurrentMapData is AirPortData)
                        dc.DeleteShape(ShapeID);
                }
                else if (operate == OperateType.Modify)
                {
                    // A Modify operation changes the list only when the state is Delete. In that
                    // case it behaves like a Delete operation.
                    if (state == StateType.Delete)
                    {
                        editedData.LampInfos.Remove(this);
                        if (PlotMapSingleton.Instance.CurrentMapData is AirPortData)
                            dc.DeleteShape(ShapeID);
                    }
                }
            }
        }
        /// <summary>
        /// Assigns a shape id only while ShapeID is 0, so the first id set in the constructor stays
        /// fixed even when LampId changes later.
        /// </summary>
        public void InitShapeId()
        {
            if (this.ShapeID == 0)
                this.ShapeID = this.GetHashCode();
        }

        /// <summary>
        /// 拷贝副本。
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // MemberwiseClone gives a shallow copy, and Copy fills in base-class state. The
            // reference members below are then replaced with their own clones so the copy does not
            // share them with this lamp.
            var clone = this.MemberwiseClone() as LampInfo;
            this.Copy(clone);
            clone.PointInfo = this.PointInfo?.Clone<PointInfo>();
            // The layers are assigned through their setters, so the clone's nameLayer,
            // locationLayer and display state are recomputed from the cloned layers.
            clone.LabelLayer = this.LabelLayer?.Clone<BaseLayer>();
            clone.PositionLayer = this.PositionLayer?.Clone<BaseLayer>();
            if (this.LampAttributeInfos != null)
            {
                // Each attribute entry is cloned one by one; a null entry stays null in the new
                // list.
                List<LampAttributeInfo> clones = new List<LampAttributeInfo>();
                this.LampAttributeInfos.ForEach(f =>
                {
                    clones.Add(f?.Clone());
                });
                clone.LampAttributeInfos = clones;
            }

            return clone;
        }

        #region 接口方法

        /// <summary>
        /// Reading lists, reading by key, saving lists and deleting a single node are not supported
        /// on this type; these members throw NotSupportedException.
        /// </summary>
        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt SaveData<T>(T data)
        {
            // Saves one lamp through the "LampInfoSingle" save API instead of the name in the
            // class attribute. If data is not a LampInfo, the cast gives null and null is sent.
            return HttpResponse<LampInfo>.Update(ApiNameHelper.GetSaveApiName("LampInfoSingle"), data as LampInfo);
        }

        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt DeleteData(IBaseDal node)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Deletes many records in one request. It collects each object's Key, sends them as
        /// {"datas":[...]} to the delete API, and returns the outcome. For example, lamps with
        /// LampId 5 and 7 produce {"datas":["5","7"]}.
        /// </summary>
        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            BaseResultEnt result = new BaseResultEnt();
            List<string> keys = new List<string>();
            try
            {
                if (objs?.Count > 0)
                {
                    // The API name is read only from the first object's type, so every key in the
                    // list goes to that type's delete endpoint.
                    var attributes = objs[0].GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
                    if (attributes.Length > 0)
                    {
                        foreach (var item in objs)
                        {
                            keys.Add(item.Key);
                        }
                        dynamic body = new ExpandoObject();
                        body.datas = keys;
                        var apiNameAttribute = attributes[0] as ApiNameAttribute;
                        string apiName = apiNameAttribute.DefaultApiName;
                        // A non-empty DeleteApiName takes priority; otherwise DefaultApiName is
                        // used.
                        if (!string.IsNullOrEmpty(apiNameAttribute?.DeleteApiName))
                            apiName = apiNameAttribute.DeleteApiName;
                        string jsonStr = JsonConvert.SerializeObject(body);
                        // The HTTP result flag and message are copied straight into the result.
                        result.ResultFlg = HttpResponse<IBaseDal>.Delete(ApiNameHelper.GetDeleteApiName(apiName), jsonStr, out string msg);
                        result.ResultMsg = msg;
                    }
                    else
                    {
                        // Reached when the first object's type has no ApiNameAttribute.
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
                // Any exception becomes a failed result carrying the exception message instead of
                // being thrown.
                result.ResultFlg = false;
                result.ResultMsg = ex.Message;
            }
            return result;
        }
        #endregion
        /// <summary>
        /// 数据校验。
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool Verify(out string msg)
        {
            // No checks are made; every lamp passes with an empty message.
            msg = "";
            return true;
        }

        /// <summary>
        /// 查询灯光数据列表。
        /// </summary>
        /// <param name="airportId">机场id</param>
        /// <returns></returns>
        public BaseResultEnt GetList(int? airportId)
        {
            // Builds a JSON where-clause by string interpolation, with doubled braces giving
            // literal braces. For example, airportId 12 gives {"airportId":12}, and a null id
            // queries airport 0.
            return HttpGetListHelper.GetDataListByWhere<LampInfo>("LampInfo", $@"{{""airportId"":{airportId.GetValueOrDefault()}}}");
        }

        public override MapCore.BasePoint GetCenter()
        {
            // The center is the 2D point; a missing coordinate is read as 0.
            return new BasePoint(PointX.GetValueOrDefault(), PointY.GetValueOrDefault());
        }

        /// <summary>
        /// 合并灯光数据
        /// </summary>
        /// <param name="light"></param>
        /// <param name="mapData"></param>
        /// <returns></returns>
        public LampInfo Add(LightModel light, IBaseDal mapData)
        {
            // Returns null when mapData is not an airport map. Otherwise a new lamp is built from
            // the record, and this instance is never changed.
            var airPortMap = mapData as AirPortData;
            if (airPortMap != null)
            {
                var newLamp = new LampInfo();//添加新的灯光数据
                newLamp.AirportId = light.AirportId;
                // A missing or empty auto-boot flag is parsed as "0". Any other text must be a
                // BoolType name or number, or Enum.Parse throws.
                newLamp.AutoBootFlag = (BoolType)Enum.Parse(typeof(SyleNo.Common.Common.Enums.BoolType), string.IsNullOrEmpty(light.AutoBootFlag?.ToString()) ? "0" : light.AutoBootFlag?.ToString());
                newLamp.FifthLevel = light.FifthLevel;
                newLamp.FirstLevel = light.FirstLevel;
                newLamp.FlashDuration = light.FlashDuration;
                // The flash flag is converted through its text into the map's LightType; a null
                // flag stays null.
                newLamp.FlashFlag = light.FlashFlag.HasValue ? (SyleNo.PlotMap.Common.Enum.LightType)Enum.Parse(typeof(SyleNo.PlotMap.Common.Enum.LightType), light.FlashFlag.ToString()) : (LightType?)null;
                newLamp.FourthLevel = light.FourthLevel;
                newLamp.OpenColor = light.OpenColor;
                newLamp.CloseColor = light.CloseColor;
                newLamp.IconUrl = light.IconUrl;
                // A new layer is always built, even when the record has no name layer. In that
                // case its LayerId is null, which the check further down treats as -1 and replaces
                // with a default.
                newLamp.LabelLayer = new BaseLayer() { LayerId = light.NameLayer?.LayerId, LayerName = light.NameLayer?.LayerName };
                // Setting an empty list through the setter also clears the new lamp's lightAttrs.
                // The loop below adds each entry to both lists, because adding to the list does
                // not go through the setter.
                newLamp.LampAttributeInfos = new List<LampAttributeInfo>();
                newLamp.LampGroupId = light.LampGroupId;
                // Setting LampId calls InitShapeId again, but the constructor already gave a
                // nonzero ShapeID, so the shape id does not change.
                newLamp.LampId = light.LampId;
                newLamp.LampName = light.LampName;
                newLamp.LampTypeId = light.LampTypeId;
                newLamp.NameColor = light.NameColor;
                newLamp.PositionLayer = new BaseLayer() { LayerId = light.LocationLayer?.LayerId, LayerName = light.LocationLayer?.LayerName };
                newLamp.SecondLevel = light.SecondLevel;
                newLamp.State = light.State;
                newLamp.ThirdLevel = light.ThirdLevel;
                newLamp.VisionType = light.VisionType;
                newLamp.PointX = light.PointX;
                newLamp.PointY = light.PointY;
                newLamp.PointZ = light.PointZ;
                if (light.LampAttributeInfo != null) 
                {
                    foreach (var att in light.LampAttributeInfo)
                    {
                        LampAttributeInfo info = new LampAttributeInfo();
                        // Attribute type and flash flag are parsed only when present, so a missing
                        // value keeps the new entry's default.
                        if (att.AttributeType.HasValue)
                            info.AttributeType = (SyleNo.PlotMap.Common.Enum.LightType)Enum.Parse(typeof(SyleNo.PlotMap.Common.Enum.LightType), att.AttributeType.ToString());
                        info.FlashFrequency = att.FlashFrequency;
                        info.LampAttributeId = att.LampAttributeId;
                        info.LampId = att.LampId;
                        info.LightColor = att.LightColor;
                        if (att.LightFlashFlag.HasValue)
                            info.LightFlashFlag = (BoolType)Enum.Parse(typeof(SyleNo.Common.Common.Enums.BoolType), att.LightFlashFlag.ToString());
                        info.LightOrientation = (float)att.LightOrientation;
                        info.SeqNo = att.SeqNo;
                        info.State = att.State;
                        newLamp.LampAttributeInfos.Add(info);
                        newLamp.lightAttrs.Add(info);
                    }
            }
                // When no label layer id is known, the first airport layer in the FieldSymbol or
                // FieldNameText group is used. That choice is also written back to light.NameLayer
                // so the source record matches the lamp.
                if ((newLamp.LabelLayer?.LayerId ?? -1) == -1)
                {
                    var layerNameInfo = airPortMap?.LayerInfos?.Where(w => w.LayerGroupType == SyleNo.Common.Common.Enums.LayerGroundTypeEnum.FieldSymbol
                    || w.LayerGroupType == LayerGroundTypeEnum.FieldNameText).FirstOrDefault();
                    if (layerNameInfo != null)
                    {
                        light.NameLayer = new LampLayerInfo()
                        {
                            LayerId = layerNameInfo.LayerId,
                            LayerName = layerNameInfo.LayerName
                        };
                        // The map's own layer object is assigned rather than a copy, so the lamp
                        // and the airport map share that instance.
                        newLamp.LabelLayer = layerNameInfo;
                    }
                }
                // The same fallback is used for the position layer, with the first layer in the
                // Lamp group.
                if ((newLamp.PositionLayer?.LayerId ?? -1) == -1)
                {
                    var layerLampInfo = airPortMap?.LayerInfos?.Where(w => w.LayerGroupType == SyleNo.Common.Common.Enums.LayerGroundTypeEnum.Lamp).FirstOrDefault();
                    if (layerLampInfo != null)
                    {
                        light.LocationLayer = new LampLayerInfo()
                        {
                            LayerId = layerLampInfo.LayerId,
                            LayerName = layerLampInfo.LayerName
                        };
                        newLamp.PositionLayer = layerLampInfo;
                    }
                }
                // The record is stamped with the new lamp's hash code, which ties it to this
                // shape.
                light.HashCode = newLamp.GetHashCode();
                return newLamp;
            }
            return null;
        }

        /// <summary>
        /// Unlike Add, this method does not update CloseColor and does not fill in default layers.
        /// The record's attribute entries replace the existing ones; a record without entries keeps
        /// them.
        /// </summary>
        public void UpdateDataByLightModel(LightModel light)
        {
            // AirportId is not copied here, so the lamp keeps its current airport.
            AutoBootFlag = (BoolType)Enum.Parse(typeof(SyleNo.Common.Common.Enums.BoolType), string.IsNullOrEmpty(light.AutoBootFlag?.ToString()) ? "0" : light.AutoBootFlag?.ToString());
            FifthLevel = light.FifthLevel;
            FirstLevel = light.FirstLevel;
            FlashDuration = light.FlashDuration;
            this.FlashFlag = light.FlashFlag.HasValue ? (SyleNo.PlotMap.Common.Enum.LightType)Enum.Parse(typeof(SyleNo.PlotMap.Common.Enum.LightType), light.FlashFlag.ToString()) : (LightType?)null;
            FourthLevel = light.FourthLevel;
            // The record's OpenColor goes straight into IconColor, so an empty value resets the
            // position color to DarkOrchid.
            IconColor = light.OpenColor;
            IconUrl = light.IconUrl;
            // The label layer is rebuilt from the record on every call. A missing NameLayer gives
            // id -1, and no default layer is looked up.
            LabelLayer = new BaseLayer() { LayerId = light.NameLayer?.LayerId, LayerName = light.NameLayer?.LayerName };
            // Makes sure the list exists even when the record brings no attribute entries.
            if (LampAttributeInfos == null)
                LampAttributeInfos = new List<LampAttributeInfo>();
            LampGroupId = light.LampGroupId;
            // Changing LampId here updates Key, but ShapeID stays the same because it is already
            // nonzero.
            LampId = light.LampId;
            LampName = light.LampName;
            LampTypeId = light.LampTypeId;
            NameColor = light.NameColor;
            // As with the label, the position layer is rebuilt from the record without any
            // fallback, and its setter refreshes the position display.
            PositionLayer = new BaseLayer() { LayerId = light.LocationLayer?.LayerId, LayerName = light.LocationLayer?.LayerName };
            SecondLevel = light.SecondLevel;
            State = light.State;
            ThirdLevel = light.ThirdLevel;
            VisionType = light.VisionType;
            PointX = light.PointX;
            PointY = light.PointY;
            PointZ = light.PointZ;
            if (light.LampAttributeInfo != null)
            {
                var infos = new List<LampAttributeInfo>();
                foreach (var att in light.LampAttributeInfo)
                {
                    var info = new LampAttributeInfo();
                    if (att.AttributeType.HasValue)
                        info.AttributeType = (SyleNo.PlotMap.Common.Enum.LightType)Enum.Parse(typeof(SyleNo.PlotMap.Common.Enum.LightType), att.AttributeType.ToString());
                    info.FlashFrequency = att.FlashFrequency;
                    info.LampAttributeId = att.LampAttributeId;
                    info.LampId = att.LampId;
                    info.LightColor = att.LightColor;
                    if (att.LightFlashFlag.HasValue)
                        info.LightFlashFlag = (BoolType)Enum.Parse(typeof(SyleNo.Common.Common.Enums.BoolType), att.LightFlashFlag.ToString());
                    info.LightOrientation = (float)att.LightOrientation;
                    info.SeqNo = att.SeqNo;
                    info.State = att.State;
                    infos.Add(info);
                }
                // The whole list is assigned through the setter, which also rebuilds lightAttrs
                // from it. That is why the entries are not added to lightAttrs one by one as they
                // are in Add.
                LampAttributeInfos = infos;
            }
        }
    }
}
