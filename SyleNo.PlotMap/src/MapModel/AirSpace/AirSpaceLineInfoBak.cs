/*
 * Models a route line on the map that is read from and written to an HTTP API as JSON, plus a
 * plain record for one point of such a line. The two line classes carry the same members: string
 * colors are converted to and from the integer colors of the inherited shape, and assigning a
 * layer object also writes its id and name into the inherited locationLayer or nameLayer. Listing,
 * saving and deleting go through HttpResponse and HttpDeleteHelper, with the API name taken either
 * from a literal or from the class's ApiName attribute. Add builds a fresh line in Add state and
 * numbers its name with GetMaxId, which scans the airways of an AirSpaceData.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Model;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 已废弃
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    [ApiName(DefaultApiName = "AirspaceLineInfo", GetListApiName = "AirspaceLineInfoModel", PrimaryKey = "routeId")]
    public class AirSpaceLineInfoBak : BaseLine, IBaseDal, IBaseMapShape, ICloneable
    {
        #region 属性
        /// <summary>
        /// RouteId is the primary key named by the ApiName attribute; Key turns it into text, which
        /// is empty while it is null.
        /// </summary>
        [JsonProperty("routeId")]
        public int? RouteId { get; set; }

        [JsonProperty("routeName")]
        public string RouteName { get; set; }

        [JsonProperty("routeCommand")]
        public string RouteCommand { get; set; }

        [JsonProperty("routeIconUrl")]
        public string RouteIconUrl { get; set; }

        /// <summary>
        /// The Vric default survives deserialization only when the JSON has no routeType key,
        /// because the initializer runs before Json.NET sets properties; Add replaces it with Ls.
        /// </summary>
        [JsonProperty("routeType")]
        public RouteInfoType? RouteType { get; set; } = RouteInfoType.Vric;

        /// <summary>
        /// No string is stored here: the getter renders the inherited integer ShapeColor each time,
        /// and the setter writes back to it. A null or empty value sets Silver instead of keeping
        /// the previous color, so reading the property afterwards gives whatever ColorHelper
        /// renders for Silver, not null.
        /// </summary>
        [JsonProperty("routeColor")]
        public string LineColor
        {
            get { return ColorHelper.IntToStringColor(ShapeColor); }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ShapeColor = ColorHelper.ColorToInt(Color.Silver);
                    return;
                }
                ShapeColor = ColorHelper.ColorToInt(value);
            }
        }

        /// <summary>
        /// Same conversion as LineColor but on ShapeNameColor, the color of the route name; null or
        /// empty input also falls back to Silver.
        /// </summary>
        [JsonProperty("routeNameColor")]
        public string NameColor
        {
            get { return ColorHelper.IntToStringColor(ShapeNameColor); }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ShapeNameColor = ColorHelper.ColorToInt(Color.Silver);
                    return;
                }
                ShapeNameColor = ColorHelper.ColorToInt(value);
            }
        }

        /// <summary>
        /// Marked JsonIgnore, so AirportId is never sent with SaveData and never filled from list
        /// responses.
        /// </summary>
        [JsonIgnore]
        public int? AirportId { get; set; }

        /// <summary>
        /// Besides storing the layer, the setter copies its LayerId, with 0 when that is null, and
        /// its LayerName into the base locationLayer. Assigning null only clears the field here;
        /// the base layer keeps the last id and name it was given.
        /// </summary>
        [JsonProperty("locationLayerResponse")]
        public BaseLayer PositionLayer
        {
            get => _positionLayer;
            set
            {
                _positionLayer = value;

                if (value != null)
                {
                    base.locationLayer.LayerID = value.LayerId ?? 0;
                    base.locationLayer.LayerName = value.LayerName;
                }
            }
        }

        /// <summary>
        /// 定位点图层
        /// </summary>
        [JsonIgnore]
        public virtual string PositionLayerName
        {
            get
            {
                // Gives an empty string rather than null when no position layer is assigned.
                return PositionLayer?.LayerName ?? "";
            }
        }

        private BaseLayer _positionLayer;
        /// <summary>
        /// Mirrors PositionLayer: a non-null layer writes its id, with 0 for a null LayerId, and
        /// its name into the base nameLayer, while null leaves that base layer as it was.
        /// </summary>
        [JsonProperty("nameLayerResponse")]
        public BaseLayer LabelLayer
        {
            get => _labelLayer;
            set
            {
                _labelLayer = value;

                if (value != null)
                {
                    base.nameLayer.LayerID = value.LayerId ?? 0;
                    base.nameLayer.LayerName = value.LayerName;
                }
            }
        }

        /// <summary>
        /// 显示图层
        /// </summary>
        [JsonIgnore]
        public virtual string LabelLayerName
        {
            get
            {
                return LabelLayer?.LayerName ?? "";
            }
        }

        private BaseLayer _labelLayer;
        #endregion

        public void InitPoint(IEnumerable<BasePointInfo> pointInfos, string name, int color, int nameColor)
        { }

        /// <summary>
        /// The new instance is made through the parameterless constructor, so the Vric and Normal
        /// initializers run before ObjSetNewObj is called with this object as its source.
        /// </summary>
        public object Clone()
        {
            try
            {
                AirSpaceLineInfoBak model = new AirSpaceLineInfoBak();
                model.ObjSetNewObj(this);
                return model;
            }
            catch (Exception ex) { throw ex; }
        }

        public BaseResultEnt DeleteData(IBaseDal node)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The list is passed to HttpDeleteHelper as given; no check is made that its items are of
        /// this type.
        /// </summary>
        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            return HttpDeleteHelper.DeleteList(objs);
        }

        /// <summary>
        /// Validation passes with an empty message whatever the fields hold.
        /// </summary>
        public virtual bool Verify(out String msg)
        {
            msg = "";
            return true;
        }

        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The result comes from the read API for the literal name "AirspaceLineInfo", called with
        /// the JSON body "{}" and parsed as a list of this class, independent of the argument and
        /// of T.
        /// </summary>
        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            return HttpResponse<AirSpaceLineInfoBak>.GetList(ApiNameHelper.GetReadApiName("AirspaceLineInfo"), "{}");
        }

        public void InitPoint(IEnumerable<BasePointInfo> pointInfos, int color)
        {
            throw new NotImplementedException();
        }

        public void InitShapeId()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The API name comes from the ApiName attribute of the runtime type, searched with inherit
        /// true: SaveApiName when set, else DefaultApiName, which for this class gives
        /// "AirspaceLineInfo". The argument data is what gets sent, not this instance, and a type
        /// with no attribute returns an empty BaseResultEnt without any request.
        /// </summary>
        public BaseResultEnt SaveData<T>(T data)
        {
            var result = new BaseResultEnt();

            var attribute = GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);

            if (attribute.Length > 0)
            {
                var apiName = attribute[0] as ApiNameAttribute;
                var tempName = apiName.DefaultApiName;
                if (!string.IsNullOrEmpty(apiName?.SaveApiName))
                {
                    tempName = apiName.SaveApiName;
                }
                result = HttpResponse<T>.Update(ApiNameHelper.GetSaveApiName(tempName), data);
            }

            return result;
        }

        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotImplementedException();
        }
        
        [JsonProperty("routePointList")]
        public List<RoutePointAndDetailList> RoutePointList { get; set; }

        /// <summary>
        /// This property has no storage of its own: both JSON keys read and write RoutePointList,
        /// so serializing writes the same list twice, and on reading, the key that comes later in
        /// the JSON replaces the earlier one.
        /// </summary>
        [JsonProperty("routePointAndStateList")]
        public List<RoutePointAndDetailList> RoutePointAndStateList
        {
            get { return RoutePointList; }
            set { RoutePointList = value; }
        }

        /// <summary>
        /// Lines made by Add are switched to Add, and GetMaxId counts airways in that state when
        /// numbering.
        /// </summary>
        [JsonProperty("state")]
        public StateType State { get; set; } = StateType.Normal;

        [JsonIgnore]
        public string Key => RouteId.ToString();

        [JsonIgnore]
        public string Value => RouteName;

        /// <summary>
        /// 添加空域
        /// </summary>
        /// <returns></returns>
        public AirSpaceLineInfoBak Add(IBaseDal mapData)
        {
            // A new line starts in Add state with type Ls, not the Vric default, and with an
            // empty point list.
            var airport = mapData as AirSpaceData;
            // With an AirSpaceData the name number comes from its airways and the layers from its
            // first layer; any other input, including null, takes the fallback below.
            if (airport != null)
            {
                AirSpaceLineInfoBak result = new AirSpaceLineInfoBak
                {
                    RouteName = string.Format("NewLine{0}", GetMaxId(airport)),
                    State = StateType.Add,
                    RouteType = RouteInfoType.Ls,
                    RoutePointList = new List<RoutePointAndDetailList>(),
                };

                // The same first layer becomes both label and position layer; with no layers the
                // two stay null and the base layers are not touched.
                var layer = airport?.LayerInfos?.FirstOrDefault();
                if (layer != null)
                {
                    // Assigned through the properties, not the fields, so the setters also update
                    // the base nameLayer and locationLayer.
                    result.LabelLayer = layer;
                    result.PositionLayer = layer;
                }

                return result;
            }

            // Without airspace data the number is this instance's hash code, so it follows no
            // sequence and is not compared with existing names.
            return new AirSpaceLineInfoBak
            {
                RouteName = string.Format("NewLine{0}", GetHashCode()),
                State = StateType.Add,
                RouteType = RouteInfoType.Ls,
                RoutePointList = new List<RoutePointAndDetailList>(),
                RoutePointAndStateList = new List<RoutePointAndDetailList>(),
                LabelLayer = null,
                PositionLayer = null
            };
        }

        /// <summary>
        /// Returns 1 when the airway list is null or empty; otherwise the highest number found,
        /// plus the count of Add-state airways, plus 1.
        /// </summary>
        private int GetMaxId(AirSpaceData airPortData)
        {
            var result = 1;
            if (airPortData?.AirwayInfos?.Count > 0)
            {
                // Only airways with a RouteId take part in the maximum; the Add-state count below
                // does not filter on RouteId.
                var routes = airPortData.AirwayInfos.Where(w => w.RouteId != null);

                int max = 0;
                if (routes != null && routes.Count() > 0)
                {
                    // The prefix test is case-insensitive and only decides whether Max runs; Max
                    // then covers every route with a RouteId, where a name that does not parse
                    // after the prefix is removed gives 0. Example: "NewRoute3" and "Gate" give 3
                    // and 0, so max is 3; with only "Gate", max stays 0.
                    if (routes.Where(w => w.RouteName.ToUpper().StartsWith("NewRoute".ToUpper())).Any())
                    {
                        max = routes.Max(m => { int.TryParse(m.RouteName.ToUpper().Replace("NewRoute".ToUpper(), ""), out int id); return id; });
                    }
                }
                // Add-state airways are counted whether or not they have a RouteId.
                int c = airPortData.AirwayInfos.Where(w => w.State == StateType.Add)?.Count() ?? 0;
                // Example: existing names "NewRoute3" and "NewRoute7" plus two items in Add
                // state give 7 + 2 + 1 = 10. Counting Add-state items keeps several unsaved
                // additions from getting the same number.
                result = max + c + 1;
            }
            return result;
        }
    }

    /// <summary>
    /// Same members and logic as AirSpaceLineInfoBak, apart from the class used in Clone, Add and
    /// GetDataList. Its ApiName attribute differs only in GetListApiName, which GetDataList here
    /// does not read, since it passes a literal name.
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    [ApiName(DefaultApiName = "AirspaceLineInfo", GetListApiName = "AirspaceLineInfo", PrimaryKey = "routeId")]
    public class AirSpaceLineInfoOld : BaseLine, IBaseDal, IBaseMapShape, ICloneable
    {
        #region 属性
        [JsonProperty("routeId")]
        public int? RouteId { get; set; }

        [JsonProperty("routeName")]
        public string RouteName { get; set; }

        [JsonProperty("routeCommand")]
        public string RouteCommand { get; set; }

        [JsonProperty("routeIconUrl")]
        public string RouteIconUrl { get; set; }

        [JsonProperty("routeType")]
        public RouteInfoType? RouteType { get; set; } = RouteInfoType.Vric;

        /// <summary>
        /// ShapeColor is the only storage for this value; null or empty input sets Silver.
        /// </summary>
        [JsonProperty("routeColor")]
        public string LineColor
        {
            get { return ColorHelper.IntToStringColor(ShapeColor); }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ShapeColor = ColorHelper.ColorToInt(Color.Silver);
                    return;
                }
                ShapeColor = ColorHelper.ColorToInt(value);
            }
        }

        [JsonProperty("routeNameColor")]
        public string NameColor
        {
            get { return ColorHelper.IntToStringColor(ShapeNameColor); }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ShapeNameColor = ColorHelper.ColorToInt(Color.Silver);
                    return;
                }
                ShapeNameColor = ColorHelper.ColorToInt(value);
            }
        }

        [JsonIgnore]
        public int? AirportId { get; set; }

        /// <summary>
        /// A non-null layer also sets the base locationLayer's id, with 0 when LayerId is null, and
        /// its name; null leaves the base layer unchanged.
        /// </summary>
        [JsonProperty("locationLayerResponse")]
        public BaseLayer PositionLayer
        {
            get => _positionLayer;
            set
            {
                _positionLayer = value;

                if (value != null)
                {
                    base.locationLayer.LayerID = value.LayerId ?? 0;
                    base.locationLayer.LayerName = value.LayerName;
                }
            }
        }

        /// <summary>
        /// 定位点图层
        /// </summary>
        [JsonIgnore]
        public virtual string PositionLayerName
        {
            get
            {
                return PositionLayer?.LayerName ?? "";
            }
        }

        private BaseLayer _positionLayer;
        /// <summary>
        /// A non-null layer also sets the base nameLayer's id and name in the same way, and null
        /// leaves it unchanged.
        /// </summary>
        [JsonProperty("nameLayerResponse")]
        public BaseLayer LabelLayer
        {
            get => _labelLayer;
            set
            {
                _labelLayer = value;

                if (value != null)
                {
                    base.nameLayer.LayerID = value.LayerId ?? 0;
                    base.nameLayer.LayerName = value.LayerName;
                }
            }
        }

        /// <summary>
        /// 显示图层
        /// </summary>
        [JsonIgnore]
        public virtual string LabelLayerName
        {
            get
            {
                return LabelLayer?.LayerName ?? "";
            }
        }

        private BaseLayer _labelLayer;
        #endregion

        public void InitPoint(IEnumerable<BasePointInfo> pointInfos, string name, int color, int nameColor)
        { }

        /// <summary>
        /// Built with the parameterless constructor, so the property initializers run first, then
        /// ObjSetNewObj is given this object as source.
        /// </summary>
        public object Clone()
        {
            try
            {
                AirSpaceLineInfoOld model = new AirSpaceLineInfoOld();
                model.ObjSetNewObj(this);
                return model;
            }
            catch (Exception ex) { throw ex; }
        }

        public BaseResultEnt DeleteData(IBaseDal node)
        {
            throw new NotImplementedException();
        }

        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            return HttpDeleteHelper.DeleteList(objs);
        }

        public virtual bool Verify(out String msg)
        {
            msg = "";
            return true;
        }

        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Requests the read API for "AirspaceLineInfo" with "{}" as body and parses the list as
        /// AirSpaceLineInfoOld, whatever the argument.
        /// </summary>
        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            return HttpResponse<AirSpaceLineInfoOld>.GetList(ApiNameHelper.GetReadApiName("AirspaceLineInfo"), "{}");
        }

        public void InitPoint(IEnumerable<BasePointInfo> pointInfos, int color)
        {
            throw new NotImplementedException();
        }

        public void InitShapeId()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// SaveApiName wins over DefaultApiName when set; the attribute here sets none, so the save
        /// API for "AirspaceLineInfo" is called with data. Without the attribute an empty result is
        /// returned and nothing is sent.
        /// </summary>
        public BaseResultEnt SaveData<T>(T data)
        {
            var result = new BaseResultEnt();

            var attribute = GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);

            if (attribute.Length > 0)
            {
                var apiName = attribute[0] as ApiNameAttribute;
                var tempName = apiName.DefaultApiName;
                if (!string.IsNullOrEmpty(apiName?.SaveApiName))
                {
                    tempName = apiName.SaveApiName;
                }
                result = HttpResponse<T>.Update(ApiNameHelper.GetSaveApiName(tempName), data);
            }

            return result;
        }

        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotImplementedException();
        }
        
        [JsonProperty("routePointList")]
        public List<RoutePointAndDetailList> RoutePointList { get; set; }

        /// <summary>
        /// Shares storage with RoutePointList, so both JSON keys carry one list.
        /// </summary>
        [JsonProperty("routePointAndStateList")]
        public List<RoutePointAndDetailList> RoutePointAndStateList
        {
            get { return RoutePointList; }
            set { RoutePointList = value; }
        }
        
        /// <summary>
        /// Gives a new line in Add state with type Ls and an empty point list, numbered from the
        /// airways of an AirSpaceData when one is passed.
        /// </summary>
        public AirSpaceLineInfoOld Add(IBaseDal mapData)
        {
            var airport = mapData as AirSpaceData;
            if (airport != null)
            {
                // This class has no State property set by default until the property further down,
                // so Add is assigned here explicitly.
                AirSpaceLineInfoOld result = new AirSpaceLineInfoOld
                {
                    RouteName = string.Format("NewLine{0}", GetMaxId(airport)),
                    State = StateType.Add,
                    RouteType = RouteInfoType.Ls,
                    RoutePointList = new List<RoutePointAndDetailList>(),
                };

                var layer = airport?.LayerInfos?.FirstOrDefault();
                if (layer != null)
                {
                    result.LabelLayer = layer;
                    result.PositionLayer = layer;
                }

                return result;
            }

            // Fallback for input that is not AirSpaceData: numbered by this instance's hash code,
            // with no layers.
            return new AirSpaceLineInfoOld
            {
                RouteName = string.Format("NewLine{0}", GetHashCode()),
                State = StateType.Add,
                RouteType = RouteInfoType.Ls,
                RoutePointList = new List<RoutePointAndDetailList>(),
                RoutePointAndStateList = new List<RoutePointAndDetailList>(),
                LabelLayer = null,
                PositionLayer = null
            };
        }

        /// <summary>
        /// The result is 1 without airways; otherwise the highest parsed number plus the Add-state
        /// count plus 1, as in the other class.
        /// </summary>
        private int GetMaxId(AirSpaceData airPortData)
        {
            var result = 1;
            if (airPortData?.AirwayInfos?.Count > 0)
            {
                var routes = airPortData.AirwayInfos.Where(w => w.RouteId != null);

                int max = 0;
                if (routes != null && routes.Count() > 0)
                {
                    if (routes.Where(w => w.RouteName.ToUpper().StartsWith("NewRoute".ToUpper())).Any())
                    {
                        // The prefix is removed case-insensitively before parsing, and every route
                        // with a RouteId enters Max, with 0 for names that do not parse; a name
                        // like "NewRoute12" contributes 12.
                        max = routes.Max(m => { int.TryParse(m.RouteName.ToUpper().Replace("NewRoute".ToUpper(), ""), out int id); return id; });
                    }
                }
                // Unsaved Add-state items are added to the maximum so that repeated additions
                // get different numbers.
                int c = airPortData.AirwayInfos.Where(w => w.State == StateType.Add)?.Count() ?? 0;
                result = max + c + 1;
            }
            return result;
        }

        /// <summary>
        /// The Normal initializer applies to every instance built by the constructor; Add
        /// overwrites it in its object initializer.
        /// </summary>
        [JsonProperty("state")]
        public StateType State { get; set; } = StateType.Normal;

        /// <summary>
        /// Empty while RouteId is null; Value returns the route name as is.
        /// </summary>
        [JsonIgnore]
        public string Key => RouteId.ToString();

        [JsonIgnore]
        public string Value => RouteName;
    }

    /// <summary>
    /// 这是航路点数据结构
    /// </summary>
    public class AirSpaceLinePointInfo
    {
        /// <summary>
        ///航线点ID
        /// </summary>
        [JsonProperty("airspaceLinePointId")]
        public int? RoutePointId { get; set; }


        /// <summary>
        /// 航线ID
        /// </summary>
        [JsonProperty("airspaceLineId")]
        public int? RouteId { get; set; }

        /// <summary>
        /// 航线点ID
        /// </summary>
        [JsonProperty("airspacePointId")]
        public int? AirspacePointId { get; set; }

        /// <summary>
        /// 航线点序号
        /// </summary>
        [JsonProperty("seqNo")]
        public int? SeqNo { get; set; }

        /// <summary>
        /// 半径
        /// </summary>
        [JsonProperty("radian")]
        public double? Radian { get; set; }

        /// <summary>
        /// 宽度
        /// </summary>
        [JsonProperty("width")]
        public double? Width { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [JsonProperty("state")]
        [System.ComponentModel.DefaultValue(StateType.Normal)]
        public StateType? State { get; set; }

        /// <summary>
        /// 方向
        /// </summary>
        [JsonProperty("clockwiseFlag")]
        public ClockwiseTypeEnum? ClockwiseFlag { get; set; } = ClockwiseTypeEnum.None;

    }
}
