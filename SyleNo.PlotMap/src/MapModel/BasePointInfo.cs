/*
 * Models a map point that can be saved as JSON and keeps its name, X/Y, colours and icon in fields
 * inherited from the drawable shape, so the map and the edit form read the same state. Setting a
 * position or label layer copies its id and name into the shape's own layer record, then shows or
 * hides that part depending on whether the current map holds the layer. For airport maps, Add
 * computes one or two new points from a start point, an angle and a distance. ModifyToSource adds
 * points to or removes them from both the airport's datum list and the drawing core. Saving and
 * deleting go over HTTP, with endpoint names taken from an ApiNameAttribute on the runtime type. X
 * and Y must be set before ConverteToLatAndLon, since latitude and longitude are derived from
 * them.
 */
using MapCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel;
using SyleNo.PlotMap.MapModel.AirPort;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// 点信息
    /// </summary>

    [Serializable]

    [JsonObject(MemberSerialization.OptIn)]
    public class BasePointInfo : BasePoint, ILightManage, IBaseMapShape, IBaseDal, IRefreshSource, IShape, ICloneable
    {
        /// <summary>
        /// Static, so one list is shared by every BasePointInfo and any assignment replaces it for
        /// all instances.
        /// </summary>
        [JsonIgnore]
        private static List<LayerInfo.LayerInfo> _LayerInfos;

        /// <summary>
        /// Overwrites the shared static list, not per-instance state, so the change is seen by
        /// every point.
        /// </summary>
        private void SetStaticMapLayerInfo(List<LayerInfo.LayerInfo> layerInfos)
        {
            _LayerInfos = layerInfos;

        }


        /// <summary>
        /// 唯一键
        /// </summary>
        [JsonIgnore]
        public virtual string Key
        {
            // The key is the point id as text, or null while PointId is unset; ModifyToSource
            // matches points on it, and DeleteData puts it into the request body.
            get => this.PointId?.ToString();
        }

        /// <summary>
        /// 值
        /// </summary>
        [JsonIgnore]
        public virtual string Value { get => this.PointName; }

        /// <summary>
        /// This base type always reports Default; subclasses that stand for other kinds of point
        /// override it.
        /// </summary>
        [JsonIgnore]
        public virtual PointClassifyType PointClassify
        {
            get { return PointClassifyType.Default; }
        }

        #region 具体的属性编辑项【固定属性】

        /// <summary>
        ///机场Id
        /// </summary>
        [JsonProperty("airportId")]
        [Description("机场ID")]
        public int? AirportId { get; set; }

        /// <summary>
        /// Backing field, so that the PointId setter can also run InitShapeId.
        /// </summary>
        private int? _pointId;
        /// <summary>
        /// 点ID
        /// </summary>
        [JsonProperty("pointId")]
        [Description("点ID")]

        public virtual int? PointId
        {
            get { return _pointId; }
            // InitShapeId writes ShapeID only while it is still 0, and the constructor has
            // normally set it already, so changing the id later leaves ShapeID as it is.
            set { _pointId = value; InitShapeId(); }
        }
        /// <summary>
        /// 点名称
        /// </summary>
        [JsonProperty("pointName")]
        [Description("点名称")]
        public virtual string PointName
        {
            // Reads and writes the inherited name field, so the point name is also the text the
            // shape draws as its label.
            get { return name; }
            set { name = value; }
        }



        /// <summary>
        /// 名称颜色
        /// </summary>
        [JsonProperty("nameColor")]
        [Description("文字颜色")]
        [FieldCheck(InputType = TextInputType.Color)]
        public virtual string NameColor
        {
            // The colour is held as an int in ShapeNameColor; ColorHelper turns it into its string
            // form on each read.
            get { return ColorHelper.IntToStringColor(ShapeNameColor); }
            set
            {
                // A null or empty value resets the name colour to Silver and is never passed to
                // ColorHelper.
                if (String.IsNullOrEmpty(value))
                {
                    ShapeNameColor = ColorHelper.ColorToInt(Color.Silver);
                    return;
                }
                ShapeNameColor = ColorHelper.ColorToInt(value);
            }
        }
        /// <summary>
        /// 点颜色
        /// </summary>
        [JsonProperty("pointColor")]
        [Description("位置颜色")]
        [FieldCheck(InputType = TextInputType.Color)]
        public virtual string PointColor
        {
            // Same int-to-string round trip as NameColor, backed by ShapeColor, the colour of the
            // point marker.
            get { return ColorHelper.IntToStringColor(ShapeColor); }
            set
            {
                // An empty or null colour falls back to Silver, as it does for the name colour.
                if (String.IsNullOrEmpty(value))
                {
                    ShapeColor = ColorHelper.ColorToInt(Color.Silver);
                    return;
                }
                ShapeColor = ColorHelper.ColorToInt(value);
            }
        }

        /// <summary>
        /// Backing field for the layer that holds the point's marker.
        /// </summary>
        private BaseLayer _positionLayer;

        /// <summary>
        /// 位置所属图层
        /// </summary>
        [JsonProperty("locationLayer")]
        [Description("位置图层")]
        public virtual BaseLayer PositionLayer
        {
            get { return _positionLayer; }
            set
            {
                // The reference is stored even when it is null; only the copy into locationLayer
                // is skipped.
                _positionLayer = value;
                if (value != null)
                {
                    // Keeps the shape's own layer record in step; a null LayerId is stored as -1,
                    // so a layer built with no id ends up with LayerID -1.
                    this.locationLayer.LayerID = value.LayerId ?? -1;
                    this.locationLayer.LayerName = value.LayerName;
                }
                // Visibility is recomputed on every assignment, including null, from whether the
                // current map holds this layer.
                this.UpdateLocationShow(PlotMapSingleton.Instance.IsContainLayer(this.PositionLayer));


            }
        }

        /// <summary>
        /// 位置图层名称
        /// </summary>
        [JsonIgnore]
        public virtual string PositionLayerName { get => this.PositionLayer?.LayerName ?? ""; }



        /// <summary>
        /// Backing field for the layer that holds the point's name label.
        /// </summary>
        private BaseLayer _labelLayer;

        /// <summary>
        /// 文字所属图层
        /// </summary>
        [JsonProperty("nameLayer")]
        [Description("文字图层")]
        public virtual BaseLayer LabelLayer
        {
            get
            {
                return _labelLayer;
            }
            set
            {
                _labelLayer = value;
                if (value != null)
                {
                    // Any non-null label layer switches name display on; assigning null leaves
                    // bShowName as it was.
                    this.bShowName = true;
                    this.nameLayer.LayerID = value.LayerId ?? -1;
                    this.nameLayer.LayerName = value.LayerName;
                }

                // Name visibility is refreshed from whether the current map contains the label
                // layer, the same way as for the position layer.
                this.UpdateNameShow(PlotMapSingleton.Instance.IsContainLayer(this.LabelLayer));


            }
        }

        /// <summary>
        /// 文字图层名称
        /// </summary>
        [JsonIgnore]
        public virtual string LabelLayerName { get => this.LabelLayer?.LayerName ?? ""; }
        /// <summary>
        /// 点分类Id
        /// </summary>
        [JsonProperty("pointTypeId")]
        [Description("点分类")]
        public virtual int? PointTypeId { get; set; }

        /// <summary>
        /// 点分类名称
        /// </summary>
        [JsonProperty("pointTypeName")]
        [Description("点分类名称")]
        public virtual string PointTypeName { get; set; }




        /// <summary>
        /// 点形状
        /// </summary>
        [JsonProperty("iconUrl")]
        [Description("点形状(url)")]
        public virtual string IconUrl
        {
            // IconUrl is another name for the inherited Icon field.
            get
            {
                return this.Icon;
            }
            set
            {
                // bFresh is raised only when the icon really changes, so assigning the same URL
                // again does not cause a redraw.
                if (this.Icon != value)
                {
                    this.bFresh = true;
                }
                this.Icon = value;
            }
        }
        /// <summary>
        /// 坐标X
        /// </summary>
        [JsonProperty("pointX")]
        [Description("坐标X")]
        [FieldCheck(InputType = TextInputType.Floating, RegexText = "^-?((0|[1-9]\\d{0,9})|((0|[1-9]\\d{0,9})(\\.\\d{0,13}))?)?$")]
        public virtual double PointX
        {
            get
            {
                // PointX and PointY read and write the shape's X and Y directly; PointZ is a
                // separate property and is not part of the shape.
                return this.X;
            }
            set
            {
                // Writing X does not update the stored latitude and longitude; ConverteToLatAndLon
                // must be called for that.
                this.X = value;
            }
        }
        /// <summary>
        /// 坐标Y
        /// </summary>
        [JsonProperty("pointY")]
        [Description("坐标Y")]
        [FieldCheck(InputType = TextInputType.Floating, RegexText = "^-?((0|[1-9]\\d{0,9})|((0|[1-9]\\d{0,9})(\\.\\d{0,13}))?)?$")]
        public virtual double PointY
        {
            get
            {
                return this.Y;
            }
            set
            {
                this.Y = value;
            }
        }
        /// <summary>
        /// 坐标Z
        /// </summary>
        [JsonProperty("pointZ")]
        [Description("坐标Z")]
        [FieldCheck(InputType = TextInputType.Floating, RegexText = "^-?((0|[1-9]\\d{0,9})|((0|[1-9]\\d{0,9})(\\.\\d{0,13}))?)?$")]
        public virtual double PointZ { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [JsonProperty("createDate")]
        [JsonConverter(typeof(IsoDateTimeConverter))]
        [Description("创建时间")]
        [JsonIgnore]
        public DateTime? CreateDate { get; set; }


        /// <summary>
        /// 可修改的标志
        /// </summary>
        [JsonIgnore]
        public bool IsCanModify
        {
            // Wraps the inherited canModify flag.
            get { return this.canModify; }
            set { this.canModify = value; }
        }

        #endregion

        /// <summary>
        /// 获取点或路段信息
        /// </summary>
        /// <returns></returns>
        public virtual object GetPointOrRoadInfo()
        {
            // Returns this point itself; types that describe something else can override it.
            return this;
        }

        /// <summary>
        /// 移动事件
        /// </summary>
        public event EventHandler MoveEvent;

        #region 经纬度.


        /// <summary>
        /// 经度属性
        /// </summary>
        [JsonProperty("longitudeType")]
        [Description("经度属性")]
        public LongitudeType? LongitudeType { get; set; } = SyleNo.Common.Common.Enums.LongitudeType.East;

        /// <summary>
        /// 经度
        /// </summary>
        [JsonProperty("longitudeValue")]
        [Description("经度值")]
        public double? LongitudeValue { get; set; } = 0;

        /// <summary>
        /// 维度属性
        /// </summary>
        [JsonProperty("latitudeType")]
        [Description("纬度属性")]
        public LatitudeType? LatitudeType { get; set; } = SyleNo.Common.Common.Enums.LatitudeType.North;

        /// <summary>
        /// 维度
        /// </summary>
        [JsonProperty("latitudeValue")]
        [Description("纬度值")]
        public double? LatitudeValue { get; set; } = 0;



        #endregion

        /// <summary>
        /// 修改状态
        /// </summary>
        [JsonIgnore]
        [Description("修改状态")]
        public virtual StateType State { get; set; } = StateType.Normal;


        #region 构造

        /// <summary>
        /// 构造
        /// </summary>
        public BasePointInfo()
        {
            // The defaults are a gray marker and the SPOT_RBZW shape class, after which
            // InitShapeId gives the new instance a ShapeID from its hash code.
            this.ShapeColor = ColorHelper.ColorToInt(Color.Gray);
            this.classType = ClassifyShapeType.SPOT_RBZW;
            this.InitShapeId();
        }



        #endregion

        #region 添加、保存
        /// <summary>
        /// 添加数据到源数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="state"></param>
        public virtual void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
        {
            // Only an AirPortData source is handled; any other source, or null, leaves everything
            // unchanged.
            if (source != null)
            {
                if (source is AirPortData)
                {
                    var sourceData = source as AirPortData;
                    var dataPoint = sourceData.DatumPoint.Where(w => w.Key == this.Key).FirstOrDefault();
                    if (operate == OperateType.Add)
                    {
                        // Add puts this instance into DatumPoint, draws it through the drawing
                        // core, then marks it and its shape as selected.
                        sourceData.DatumPoint.Add(this);

                        dc.AppendShape(new List<BaseShape>() { this });
                        this.UpdateSelect(true, true);
                        this.UpdateShapeSelect(true);

                    }
                    else if (operate == OperateType.Delete)
                    {
                        // Delete removes the point from the list and removes the drawn shape by
                        // its ShapeID.
                        sourceData.DatumPoint.Remove(this);
                        dc.DeleteShape(this.ShapeID, 0);
                    }
                    else if (operate == OperateType.Cancel && state == StateType.Add)
                    {
                        // Cancel undoes only a pending add; cancelling an edit of a point that
                        // already exists leaves the list and the drawing unchanged.
                        sourceData.DatumPoint.Remove(this);
                        dc.DeleteShape(this.ShapeID, 0);
                    }
                }

            }
        }
        #endregion

        #region 常用方法
        /// <summary>
        /// 初始化ShapeId
        /// </summary>
        public void InitShapeId()
        {
            // 0 means no ShapeID yet; the hash code gives each instance its own non-zero id in
            // most cases.
            if (this.ShapeID == 0)
            {
                this.ShapeID = this.GetHashCode();
            }

        }


        #region 克隆

        public virtual object Clone()
        {
            // MemberwiseClone gives a shallow copy, and the inherited Copy then fills the clone
            // from this object.
            var cloneData = (BasePointInfo)this.MemberwiseClone();
            this.Copy(cloneData);
            // The layers are cloned so the copy holds its own BaseLayer objects; going through the
            // setters also refreshes the clone's layer records and visibility.
            cloneData.LabelLayer = this.LabelLayer?.Clone<BaseLayer>();
            cloneData.PositionLayer = this.PositionLayer?.Clone<BaseLayer>();
            return cloneData;
        }
        #endregion
        #region 将数据保存到服务器

        /// <summary>
        /// 验证数据
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool Verify(out string msg)
        {
            // The base type always passes, with an empty message; subtypes override it to add
            // checks.
            msg = "";
            return true;
        }
        #endregion

        #region 获取数据

        public virtual void InitPointType(IBaseDal dal, BaseMapData baseMap)
        {
            // A PointTypeInfo supplies type, colours, icon and both layers; null, or any other
            // IBaseDal, falls back to the map defaults, so baseMap must be non-null in that case.
            if (dal != null)
            {
                var pointTypeData = (dal as PointTypeInfo);
                if (pointTypeData != null)
                {
                    this.PointTypeId = pointTypeData.PointTypeId;
                    this.PointTypeName = pointTypeData.PointTypeName;
                    // These go through the property setters, so empty colours become Silver, a
                    // changed icon sets bFresh, and the layer setters refresh visibility.
                    this.NameColor = pointTypeData.NameColor;
                    this.PointColor = pointTypeData.PointColor;
                    this.IconUrl = pointTypeData.IconUrl;
                    this.LabelLayer = new BaseLayer() { LayerName = pointTypeData.NameLayerName, LayerId = pointTypeData.NameLayerId };

                    this.PositionLayer = new BaseLayer() { LayerName = pointTypeData.LocationLayerName, LayerId = pointTypeData.LocationLayerId };
                }
                else
                {
                    baseMap.SetDeafaultLayerInfo(this);
                }
            }
            else
            {
                baseMap.SetDeafaultLayerInfo(this);
            }
        }
        #endregion


        /// <summary>
        /// 基准点列表
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public virtual BaseResultEnt GetDataList<T>(IBaseDal param)
        {
            // The result stays failed unless param is a MapParamsDal whose MapData is a
            // BaseMapData; in that case the list is the map's DatumPoint.
            BaseResultEnt result = new BaseResultEnt() { ResultFlg = false };
            if (param is MapParamsDal mapParam && mapParam.MapData is BaseMapData mapData)
            {
                result.ResultFlg = true;
                result.ResultList = mapData.DatumPoint;
            }
            return result;
        }

        public virtual BaseResultEnt GetData<T>(string key)
        {
            // Loading a single point by key always throws for this type.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 批量保存
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public virtual BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            // OfType drops items that are not BasePointInfo; a null list passes null, which
            // BatchSaveData reports as having nothing to save.
            return BatchSaveData(list?.OfType<BasePointInfo>());
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public virtual BaseResultEnt DeleteData(IBaseDal obj)
        {
            BaseResultEnt result = new BaseResultEnt();
            try
            {
                // The attribute is read from obj's runtime type, including inherited ones, not
                // from this instance.
                var attrs = obj.GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
                if (attrs.Length > 0)
                {
                    var attr = attrs[0] as ApiNameAttribute;
                    // The body is built by hand as {"PrimaryKey":Key} with the key left unquoted,
                    // e.g. PrimaryKey "pointId" and Key "12" give {"pointId":12}; DeleteApiName
                    // falls back to DefaultApiName when it is null.
                    result = HttpDeleteHelper.DeleteData("{\"" + attr.PrimaryKey + "\":" + obj.Key + "}", attr.DeleteApiName ?? attr.DefaultApiName);
                }
                else
                {
                    // With no ApiNameAttribute, no request is sent and only a message is set.
                    result.ResultMsg = "没有设置主键!";
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookup or the request becomes a failed result that
                // carries the exception message.
                result.ResultFlg = false;
                result.ResultMsg = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        public virtual BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            // Hands the whole list to HttpDeleteHelper and returns its result unchanged.
            return HttpDeleteHelper.DeleteList(objs);
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public virtual BaseResultEnt SaveData<T>(T data)
        {
            var result = new BaseResultEnt();
            // The endpoint comes from this object's runtime type, not from the type of data.
            var attributes = this.GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
            if (attributes.Length > 0)
            {
                var api = attributes[0] as ApiNameAttribute;
                var name = api.DefaultApiName;
                // A non-empty SaveApiName takes precedence; otherwise DefaultApiName is used.
                if (!String.IsNullOrEmpty(api?.SaveApiName))
                {
                    name = api.SaveApiName;
                }


             

                // The chosen name is resolved through ApiNameHelper before Update sends data; with
                // no attribute, the empty result is returned and no request is made.
                result = SyleNo.Common.Http.HttpResponse<T>.Update(ApiNameHelper.GetSaveApiName(name), data);
            }

            



            return result;
        }

        #endregion



        /// <summary>
        /// For an airport map, creates a point at distance distancd from start along angle; when
        /// direction is 2 it also creates a second point at angle + 180. Any other map returns
        /// null. The new points are returned but not added to the map.
        /// </summary>
        public virtual List<BasePointInfo> Add(BaseMapData map, IBaseDal pointType, BasePointInfo start, double angle, double distancd, int direction)
        {
            if (map is AirPortData)
            {
                AirPortData airPortData = map as AirPortData;
                List<PointInfo> pointInfos = new List<PointInfo>();
                // Only start's X and Y are used, so start must not be null.
                var coord = new Coordinate(start.PointX, start.PointY);
                // The number is worked out once, so the two points get consecutive names, e.g.
                // NewPoint10 and NewPoint11.
                int maxId = this.GetMaxId(airPortData);
                var coordinate = CoordinateHelper.CalNextCoordinateByAngle(coord, angle, distancd);
                var item = new PointInfo()
                {
                    PointName = $"NewPoint{maxId}",

                    PointX = coordinate.X,
                    PointY = coordinate.Y,
                    PointZ = airPortData.StandardHeight ?? 0,
                    AirportId = airPortData.AirportId ?? -1,
                    CreateDate = DateTime.Now,
                    State = StateType.Add,

                };
                // Type and layers come from pointType, or from the map defaults when it is not a
                // PointTypeInfo. Latitude and longitude are derived from the X/Y already set in
                // the initializer.
                item.InitPointType(pointType, map);
                item.ConverteToLatAndLon();
                pointInfos.Add(item);
                PointInfo data = null;
                if (direction == 2)
                {
                    // The second point uses the same start and distance, with the angle shifted by
                    // 180, e.g. 30 becomes 210.
                    angle = 180 + angle;
                    var coordinateData = CoordinateHelper.CalNextCoordinateByAngle(coord, angle, distancd);
                    data = new PointInfo()
                    {
                        PointName = $"NewPoint{maxId + 1}",
                        PointX = coordinateData.X,
                        PointY = coordinateData.Y,
                        PointZ = airPortData.StandardHeight ?? 0,
                        AirportId = airPortData.AirportId ?? -1,
                        CreateDate = DateTime.Now,
                        State = StateType.Add,

                    };
                    data.InitPointType(pointType, map);
                    data.ConverteToLatAndLon();
                    pointInfos.Add(data);

                }

                // Both items are PointInfo and are returned as their base type; the list holds one
                // item, or two when direction is 2.
                return pointInfos.Cast<BasePointInfo>().ToList();
            }

            // Callers must handle null for any map that is not an AirPortData.
            return null;
        }

        /// <summary>
        /// Gives the next number for a default NewPoint name, or 1 when the airport is null or has
        /// no points.
        /// </summary>
        private int GetMaxId(AirPortData airPortData)
        {
            int maxId = 1;
            if (airPortData?.PointInfos?.Count > 0)
            {
                // Only points that already have a PointId take part in the name scan.
                var datas = airPortData.PointInfos.Where(w => w.PointId.HasValue);
                int maxIdData = 0;
                if (datas != null && datas.Count() > 0)
                {
                    // The prefix test ignores case; if no name matches, maxIdData stays 0.
                    if (datas.Where(w => w.PointName.ToUpper().StartsWith("NewPoint".ToUpper())).Any())
                    {
                        maxIdData = datas.Max(m =>
                           {
                               int result = 0;
                               // Names whose suffix is not a number count as 0, e.g. "NEWPOINTA"
                               // gives 0, while "NewPoint7" gives 7.
                               int.TryParse(m.PointName.ToUpper().Replace("NewPoint".ToUpper(), ""), out result);
                               return result;
                           });
                    }
                }
                // Points still waiting to be added are counted as well: with a highest suffix of 7
                // and 2 pending adds, maxId is 7 + 2 + 1 = 10.
                var count = airPortData.PointInfos.Where(w => w.State == StateType.Add).Count();
                maxId = maxIdData + count + 1;
            }
            return maxId;


        }


        /// <summary>
        /// Sends every point in one batch request, but only when the list is non-empty and its
        /// first item is exactly PointInfo; subclasses of PointInfo are rejected.
        /// </summary>
        public virtual BaseResultEnt BatchSaveData(IEnumerable<BasePointInfo> pointInfos)
        {
            var result = new BaseResultEnt();
            if (pointInfos != null && pointInfos.Count() > 0)
            {
                if (pointInfos.FirstOrDefault().GetType() == typeof(PointInfo))
                {
                    // The batch endpoint is looked up under the fixed name "BatchPointInfo"; an
                    // empty result means no endpoint is set up.
                    var name = ApiNameHelper.GetSaveApiName("BatchPointInfo");
                    if (!String.IsNullOrEmpty(name))
                    {
                        // The HTTP result is returned directly, without going through the local
                        // result object.
                        return SyleNo.Common.Http.HttpResponse<PointInfo>.UpdateList(name, pointInfos.Cast<PointInfo>());
                    }
                    else
                    {
                        result.ResultMsg = "没有配置服务接口!";
                    }
                }
                else
                {
                    result.ResultMsg = "产生的数据类型出现问题，请联系管理员!";
                }
            }
            else
            {
                result.ResultMsg = "没有需要保存的数据!";
            }
            return result;
        }

        #region 经纬度 坐标公共方法


        /// <summary>
        /// GdalHelper returns longitude at index 0 and latitude at index 1; the sign picks the
        /// hemisphere, and the value keeps its sign, e.g. longitude -3.5 becomes West with
        /// LongitudeValue -3.5. Zero counts as East or North.
        /// </summary>
        public void ConverteToLatAndLon()
        {
            double[] resArray = GdalHelper.GetLanAndLon(this.PointX, this.PointY);
            double latValue = resArray[1];
            double lonValue = resArray[0];


            this.LongitudeType = lonValue >= 0 ? SyleNo.Common.Common.Enums.LongitudeType.East : SyleNo.Common.Common.Enums.LongitudeType.West;
            this.LongitudeValue = lonValue;
            this.LatitudeType =
                latValue >= 0 ? SyleNo.Common.Common.Enums.LatitudeType.North : SyleNo.Common.Common.Enums.LatitudeType.South;
            this.LatitudeValue = latValue;

        }

        /// <summary>
        /// Null values are treated as 0, and the hemisphere properties are ignored, so the sign
        /// must already be in the values. Only X and Y are written; PointZ is left unchanged.
        /// </summary>
        public void ConverteToPoint()
        {
            double[] res = GdalHelper.GetPoint(LongitudeValue ?? 0, LatitudeValue ?? 0);
            this.X = res[0];
            this.Y = res[1];
        }
        #endregion

        /// <summary>
        /// 移动
        /// </summary>
        /// <param name="distance"></param>
        /// <param name="direction"></param>
        /// <param name="scale"></param>
        public override void Move(double distance, double direction, double scale)
        {
            // Subscribers are notified only after base.Move has returned, so they see the new
            // position; the event arguments are null.
            base.Move(distance, direction, scale);
            MoveEvent?.Invoke(this, null);
        }


    }
}
