/*
 * Holds one airport's map layers (points, lines, roads, towers, stands, vehicle parks, runways,
 * auxiliary elements, lamps, order lamps, lamp lines, ground maps and extended lines), fills them
 * from an HTTP service and turns them into shapes in a MapDefine. GetDataList and GetMapData fetch
 * the data through HttpResponse<AirPortData>.GetModel, and GetMapDefine then creates an empty
 * MapDefine and passes it to AppendMapDefine. AppendMapDefine first loads shapefiles from a
 * resource folder named after AirportNo. It then initializes each layer in a fixed order: lines,
 * lamp lines, auxiliary elements and towers are linked to the point list, stands and parks to the
 * road list, runways to both, and order lamps to the lamp list. Other members save which layers
 * are shown, send map rotation and offset, and attach an optional bird's-eye sub-map that is
 * appended last.
 */
using MapCore;
using Newtonsoft.Json;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Model;
using SyleNo.PlotMap.MapModel.AirSpace;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// 机场数据
    /// </summary>
    [Serializable]
    [Description("机场地图数据")]
    [SyleNo.Common.ApiName(PrimaryKey = "airportId", DefaultApiName = "AirportBaseData")]
    public class AirPortData : BaseMapData
    {
        #region 字段

        /// <summary>
        /// 点数据
        /// </summary>
        private List<PointInfo> _pointInfos;

        /// <summary>
        /// 线数据
        /// </summary>
        private List<LineInfo> _lineInfos;

        /// <summary>
        /// 道路
        /// </summary>
        private List<RoadInfo> _roadInfos;

        /// <summary>
        /// 塔台
        /// </summary>
        private List<TowerInfo> _towerInfos;

        /// <summary>
        /// 机位区
        /// </summary>
        private List<AirportStandsInfo> _airportStandsInfos;

        /// <summary>
        /// 车辆停放区
        /// </summary>
        private List<VehicleParkInfo> _vehicleParkInfos;

        /// <summary>
        /// 跑道
        /// </summary>
        private List<RunwayConfig> _runwayConfigs;

        /// <summary>
        /// 辅助线
        /// </summary>
        private List<AuxiliaryInfo> _auxiliaryInfos;

        /// <summary>
        /// 灯光
        /// </summary>
        private List<LampInfo> _lampInfos;

        /// <summary>
        /// 顺序灯光
        /// </summary>
        private List<OrderLampInfo> _orderLampInfos;

        /// <summary>
        /// 灯线
        /// </summary>
        private List<LampLineInfo> _lampLineInfos;

        /// <summary>
        /// 地面
        /// </summary>
        private List<GroundMap> _groundMaps;
        /// <summary>
        /// 扩展线
        /// </summary>
        private List<ExtendedLineInfo> _extendedLineInfos;

        #endregion 字段

        #region 属性

        /// <summary>
        /// 否显示鸟瞰图子地图
        /// </summary>
        [JsonIgnore]
        public bool ShowDgMap
        {
            get;
            set;
        }
        /// <summary>
        /// 鸟瞰图子地图信息
        /// </summary>
        [JsonIgnore]
        public DgMapData DgMapDataInfo { get { return _dgMapData; } set { _dgMapData = value; } }

        /// <summary>
        /// 机场地图类型常量值
        /// </summary>
        [JsonIgnore]
        public override AirportType AirportTypeInfo
        {
            // The value is fixed, so every instance reports AirportType.Airport, and JsonIgnore
            // keeps it out of the serialized payload.
            get
            {
                return AirportType.Airport;
            }
        }

        /// <summary>
        /// 点图层
        /// </summary>
        [JsonProperty("pointInfo")]
        public List<PointInfo> PointInfos
        {
            get
            {
                // The conditional yields the field either way, so callers get the live list and
                // not a copy; it stays null when the JSON has no "pointInfo" value, and
                // AppendMapDefine guards each list with ?. for that reason.
                return _pointInfos == null ? null : _pointInfos;
            }
            set
            {
                // Replacing the list only takes effect on the next AppendMapDefine call, which
                // reads the backing field directly.
                _pointInfos = value;
            }
        }

        /// <summary>
        /// 线图层
        /// </summary>
        [JsonProperty("lineInfo")]
        public List<LineInfo> LineInfos
        {
            get
            {
                // Same pass-through as PointInfos: the result is the stored list or null.
                return _lineInfos == null ? null : _lineInfos;
            }
            set
            {
                _lineInfos = value;
            }
        }

        /// <summary>
        /// 道路图层
        /// </summary>
        [JsonProperty("roadInfo")]
        public List<RoadInfo> RoadInfos
        {
            get
            {
                // Roads are read again by stands, vehicle parks and runways during
                // AppendMapDefine, so replacing this list changes what those layers link to.
                return _roadInfos == null ? null : _roadInfos;
            }
            set
            {
                _roadInfos = value;
            }
        }

        /// <summary>
        /// 塔台图层
        /// </summary>
        [JsonProperty("towerInfo")]
        public List<TowerInfo> TowerInfos
        {
            get
            {
                return _towerInfos == null ? null : _towerInfos;
            }
            set
            {
                _towerInfos = value;
            }
        }

        /// <summary>
        /// 机位区图层
        /// </summary>
        [JsonProperty("airportStandsInfo")]
        public List<AirportStandsInfo> AirportStandsInfos
        {
            get
            {
                // Unlike most getters here, this one has no null conditional, but it returns the
                // same thing: the raw field, possibly null.
                return _airportStandsInfos;
            }
            set
            {
                _airportStandsInfos = value;
            }
        }

        /// <summary>
        /// 车辆停放区图层
        /// </summary>
        [JsonProperty("vehicleParkInfo")]
        public List<VehicleParkInfo> VehicleParkInfos
        {
            get
            {
                return _vehicleParkInfos;
            }
            set
            {
                _vehicleParkInfos = value;
            }
        }

        /// <summary>
        /// 跑道图层
        /// </summary>
        [JsonProperty("runwayConfig")]
        public List<RunwayConfig> RunwayConfigs
        {
            get
            {
                // Pass-through getter; the list is initialized against both points and roads in
                // AppendMapDefine.
                return _runwayConfigs == null ? null : _runwayConfigs;
            }
            set
            {
                _runwayConfigs = value;
            }
        }

        /// <summary>
        /// 辅助元素图层
        /// </summary>
        [JsonProperty("auxiliaryInfo")]
        public List<AuxiliaryInfo> AuxiliaryInfos
        {
            get
            {
                return _auxiliaryInfos == null ? null : _auxiliaryInfos;
            }
            set
            {
                _auxiliaryInfos = value;
            }
        }

        /// <summary>
        /// 普通灯光图层
        /// </summary>
        [JsonProperty("generateLampInfo")]
        [Description("普通灯光信息")]
        public List<LampInfo> LampInfos
        {
            get
            {
                // The JSON name "generateLampInfo" differs from the property name, so payload keys
                // must use that name and not "lampInfo".
                return _lampInfos == null ? null : _lampInfos;
            }
            set
            {
                _lampInfos = value;
            }
        }

        /// <summary>
        /// 顺序灯光图层
        /// </summary>
        [JsonProperty("flashLampInfo")]
        [Description("顺序灯光信息")]
        public List<OrderLampInfo> OrderLampInfos
        {
            get
            {
                // Serialized as "flashLampInfo"; in AppendMapDefine each order lamp is initialized
                // from the non-deleted entries of LampInfos.
                return _orderLampInfos == null ? null : _orderLampInfos;
            }
            set
            {
                _orderLampInfos = value;
            }
        }

        /// <summary>
        /// 灯线图层
        /// </summary>
        [JsonProperty("lampLineInfo")]
        [Description("灯线数据")]
        public List<LampLineInfo> LampLineInfos
        {
            get
            {
                // Serialized as "lampLineInfo"; entries are linked to the point list when the map
                // is built.
                return _lampLineInfos == null ? null : _lampLineInfos;
            }
            set
            {
                _lampLineInfos = value;
            }
        }

        /// <summary>
        /// 扩展线图层
        /// </summary>
        [JsonProperty("extensionLineInfo")]
        public List<ExtendedLineInfo> ExtendedLineInfos
        {
            get
            {
                // The JSON key is "extensionLineInfo" and does not match the property name.
                return _extendedLineInfos == null ? null : _extendedLineInfos;
            }
            set
            {
                _extendedLineInfos = value;
            }
        }

        /// <summary>
        /// 地面地图
        /// </summary>
        [JsonProperty("surfaceInfo")]
        public List<GroundMap> GroundMaps
        {
            get
            {
                // The JSON key is "surfaceInfo"; these ground maps are added to the shape list
                // right after any shapefile shapes.
                return _groundMaps == null ? null : _groundMaps;
            }
            set
            {
                _groundMaps = value;
            }
        }

        /// <summary>
        /// 机场基本数据文件目录
        /// </summary>
        private readonly string BaseShpMapStr = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources\\AirportMap\\");

        /// <summary>
        /// Each instance gets its own ShpFile, so AppendMapDefine can set CenterPt and call Load
        /// without a null check on FileData itself.
        /// </summary>
        public ShpFile FileData { get; set; } = new ShpFile();

        /// <summary>
        /// The key is the text form of AirportId, so SetAirport changes the key as well.
        /// </summary>
        public override string Key { get { return AirportId.ToString(); } }

        /// <summary>
        /// Backing field for DgMapDataInfo; GetOversightMap fills it, and AppendMapDefine appends
        /// it only when it is not null.
        /// </summary>
        private DgMapData _dgMapData;

        // 附加一个不需要序列化的字段
        [JsonIgnore]
        public bool IsShpData { get; set; }

        #endregion 属性

        #region 方法

        /// <summary>
        /// 设置机场
        /// </summary>
        /// <param name="aiportId"></param>
        public override void SetAirport(int aiportId)
        {
            // Only the id is stored; no layer data is reloaded here, so callers must fetch data
            // again for the new airport.
            AirportId = aiportId;
        }

        /// <summary>
        /// 设置默认切换图层信息
        /// </summary>
        public override void SetDeafaultLayerInfo(IBaseMapShape sharp)
        {
            // Takes the first layer whose group is AirportDatum or Datum; if LayerInfos is null or
            // nothing matches, datum is null.
            LayerInfo.LayerInfo datum = this?.LayerInfos?.Where(w => w.LayerGroupType == LayerGroundTypeEnum.AirportDatum || w.LayerGroupType == LayerGroundTypeEnum.Datum)?.FirstOrDefault();
            // Same lookup for the button datum groups, first match wins.
            LayerInfo.LayerInfo button = this?.LayerInfos?.Where(w => w.LayerGroupType == LayerGroundTypeEnum.AirportButtonDatum || w.LayerGroupType == LayerGroundTypeEnum.ButtonDatum)?.FirstOrDefault();
            // The assignments run even when a lookup found nothing, so an earlier LabelLayer or
            // PositionLayer on sharp is replaced by null; sharp itself must not be null.
            sharp.LabelLayer = datum;
            sharp.PositionLayer = button;
        }

        /// <summary>
        /// 鸟瞰图
        /// </summary>
        /// <param name="airportId"></param>
        public void GetOversightMap(int? airportId)
        {
            // A fresh DgMapData does the lookup and its result replaces any earlier sub-map; call
            // this before GetMapDefine, or the sub-map is not appended.
            this.DgMapDataInfo = new DgMapData().GetOversightMap(airportId);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="airportid">机场id</param>
        /// <returns></returns>
        public override List<LayerInfo.LayerInfo> GetLayerInfos(int airportid)
        {
            // This instance exists only to call GetDataList; the airport id goes to the request as
            // the Name of an AbstractBaseDal.
            LayerInfo.LayerInfo layerInfo = new LayerInfo.LayerInfo();
            BaseResultEnt result = layerInfo.GetDataList<LayerInfo.LayerInfo>(new AbstractBaseDal() { Name = airportid.ToString() });
            // Null comes back both when the request fails and when the result is missing; OfType
            // drops any entries that are not LayerInfo.
            if (result?.ResultFlg == true)
            {
                return result.ResultList?.OfType<LayerInfo.LayerInfo>().ToList();
            }
            return null;
        }

        /// <summary>
        /// 保存图层开关
        /// </summary>
        public override BaseResultEnt SaveLayersSwitch()
        {
            // When LayerInfos is null, layers stays empty and an empty switch list is still saved.
            string layers = "";
            if (this.LayerInfos != null)
            {
                // Only layers flagged IsDispaly are kept. For example, shown layers with ids 3 and
                // 7 join to "3,7", and no shown layers join to an empty string.
                List<string> layerIds = this.LayerInfos?.Where(w => w.IsDispaly == true).Select(s => s.LayerId)?.ToList()?.ConvertAll(p => p.ToString());
                layers = string.Join(",", layerIds);
            }
            // The record is keyed by the inherited _airportId with UserType 1, so it stores one
            // switch list per airport id.
            SwichLayersInfo layersInfo = new SwichLayersInfo()
            {
                UserId = _airportId,
                UserType = 1,
                Layers = layers,
            };
            return layersInfo.SaveData<SwichLayersInfo>(layersInfo);
        }

        /// <summary>
        /// Sends a rotation angle and X/Y offset for this airport to the save API configured as
        /// "MapOperate". Exceptions are caught, so errors come back in ResultMsg instead of being
        /// thrown.
        /// </summary>
        public override BaseResultEnt OperateMap(float? angle, double? translationX, double? translationY)
        {
            BaseResultEnt result = new BaseResultEnt();
            try
            {
                string UpdateMethodName = ApiNameHelper.GetSaveApiName("MapOperate");
                // With no configured API name, it returns at once with a message and sends no
                // request.
                if (string.IsNullOrEmpty(UpdateMethodName))
                {
                    result.ResultMsg = "没有配置保存接口!";
                    return result;
                }
                dynamic sendJson = new System.Dynamic.ExpandoObject();
                sendJson.airportId = AirportId;
                // A null angle is sent as 0, while null translation values are sent unchanged.
                sendJson.angle = angle ?? 0;
                sendJson.translationX = translationX;
                sendJson.translationY = translationY;

                string meassage = string.Empty;
                // The bool from Update becomes ResultFlg, and its out message is copied into
                // ResultMsg.
                result.ResultFlg = HttpResponse<object>.Update(UpdateMethodName, sendJson, out meassage);
                result.ResultMsg = meassage;
            }
            catch (Exception ex)
            {
                // Only the exception message is kept; ResultFlg keeps whatever value the new
                // BaseResultEnt started with.
                result.ResultMsg = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// 获取地图数据
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="url"></param>
        /// <param name="flag"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override BaseMapData GetMapData(object obj, string url, out bool flag, out string msg)
        {
            // flag is set to true here and not changed later in this method, so a normal return
            // always reports true, even when the result is null.
            flag = true;
            msg = "";
            try
            {
                // A null request object skips the call and returns null with flag true and an
                // empty msg.
                if (obj != null)
                {
                    // The response is deserialized as AirPortData; a failed ResultFlg falls
                    // through to the null return.
                    BaseResultEnt result = HttpResponse<AirPortData>.GetModel(url, obj);
                    if (result.ResultFlg)
                    {
                        // as yields null if ResultData is not a BaseMapData.
                        return result.ResultData as BaseMapData;
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is stored in msg before a new Exception carrying the same text is
                // thrown to the caller.
                msg = ex.Message;
                throw new Exception(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>结果集</returns>
        public override BaseResultEnt GetDataList<T>(IBaseDal param)
        {
            // The type argument T is not used; the request is always built for the airport ground
            // endpoint.
            BaseResultEnt result = new BaseResultEnt();
            try
            {
                // The airport id comes from param.Key through the ToInt32 extension.
                int airportId = param.Key.ToInt32();
                dynamic sendJson = new System.Dynamic.ExpandoObject();
                // userId is fixed at 1 and airportName is sent as null, so only airportId selects
                // the data.
                sendJson.userId = 1;
                sendJson.airportName = null;
                sendJson.airportId = airportId;
                // The endpoint path comes from the shared SystemConfig instance.
                var api = SyleNo.Common.SystemConfig.Instance.SystemServerInfo.ServerApi.ReadAirportGroundMultiple;
                result = HttpResponse<AirPortData>.GetModel(api, sendJson);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 获取地图定义
        /// </summary>
        /// <returns></returns>
        public override MapDefine GetMapDefine()
        {
            var mapDefine = new MapDefine();
            // ListShapes must exist before AppendMapDefine runs, because every layer step calls
            // Add or AddRange on it.
            mapDefine.ListShapes = new List<BaseShape>();
            AppendMapDefine(mapDefine);
            return mapDefine;
        }

        /// <summary>
        /// 坐标转成对应地图的机场点
        /// </summary>
        /// <param name="coordinate"></param>
        /// <param name="point"></param>
        private void ConvertPoint(CoordinateSystem coordinate, ref PointInfo point)
        {
            // Two-step transform: the point is first taken from the utm48 grid to geographic
            // coordinates (geoCs), then from geoCs into the target system.
            GdalHelper.PtsToPts(GdalHelper.utm48, GdalHelper.geoCs, new double[] { point.X, point.Y }, out var gridspoint);
            GdalHelper.PtsToPts(GdalHelper.geoCs, coordinate, new double[] { gridspoint[0], gridspoint[1] }, out var pointsgeten);
            // Results are written back into the same PointInfo through ref, replacing its original
            // grid X and Y.
            point.X = pointsgeten[0];
            point.Y = pointsgeten[1];
        }

        /// <summary>
        /// Applies saved per-layer settings to the loaded shapefiles and adds a shape for each file
        /// that converts. Expects FileData to be loaded already, as AppendMapDefine does.
        /// </summary>
        public void GetShpConfigs(MapDefine mapDefine)
        {
            // The settings request runs on the thread pool, and .Result blocks until it finishes;
            // an exception inside surfaces wrapped in an AggregateException.
            BaseResultEnt layerSettingsResult = System.Threading.Tasks.Task.Run(new Func<BaseResultEnt>(() =>
            {
                ShpLayerOperateModel shpLayerOperate = new ShpLayerOperateModel();
                return shpLayerOperate.GetData<ShpLayerOperateModel>(AirportId?.ToString());
            })).Result;
            List<ShpLayerModel> shpLayers = null;

            // If the request fails, shpLayers stays null; no overrides are applied, but the files
            // are still converted below.
            if (layerSettingsResult?.ResultFlg == true)
            {
                shpLayers = (layerSettingsResult.ResultData as ShpLayerOperateModel)?.ShpLayerModels?.ToList();
            }
            // IsShpData turns true only when at least one shapefile was loaded.
            if (FileData?.FileData?.Count > 0)
            {
                IsShpData = true;
                var order = 0;
                FileData.FileData?.Cast<ShpFileData>()?.ToList()?.ForEach(f =>
                {
                    try
                    {
                        // A file matches a setting by KeyName against the shape name, and if names
                        // repeat the first setting wins.
                        ShpLayerModel layerSetting = shpLayers?.Where(w => w.KeyName == f.ShapeData?.Name).FirstOrDefault();
                        if (layerSetting != null)
                        {
                            // The saved visibility and colour string replace the file's own Check
                            // and Color before conversion, so they show up in the new shape.
                            f.Check = layerSetting.ShowFlag;
                            f.Color = ColorHelper.StringToColor(layerSetting.ShowColor);
                        }

                        var shape = f.ConvertToShape(order);
                        // A file that yields no shape is skipped silently.
                        if (shape != null) mapDefine.ListShapes.Add(shape);
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged per file and the loop goes on, so one bad file does
                        // not stop the other files from loading.
                        var logInfo = $"{string.Format("{0}:{1}-{2}", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message)}";
                        ExceptionHelper.Intance.FailOperation(logInfo, ex);
                    }
                });
            }
        }
        /// <summary>
        /// 追加地图定义
        /// </summary>
        /// <param name="mapDefine"></param>
        public override void AppendMapDefine(MapDefine mapDefine)
        {
            // Reset first, so IsShpData reflects only this call; GetShpConfigs sets it back to
            // true if files load.
            this.IsShpData = false;
            //(排序问题需要考虑在关系图层没加载完成再调用关系图层会导致调用失败的情况。)
            if (!string.IsNullOrEmpty(AirportNo))
            {
                //先加载shp文件图层
                var path = this.BaseShpMapStr + AirportNo.ToUpper();
                // The first datum point becomes the shapefile center before Load; it is null if
                // there are no datum points or the first is not a BasePointInfo.
                this.FileData.CenterPt = this.DatumPoint?.FirstOrDefault() as BasePointInfo;
                // The folder is the resource base plus the upper-cased AirportNo, for example
                // "abc" gives Resources\AirportMap\ABC. If it is missing, no shapefiles load and
                // IsShpData stays false.
                if (DirFileHelper.IsExistDirectory(path))
                {
                    FileData.Load(path);
                    GetShpConfigs(mapDefine);
                }
            }

            #region 加载地面地图MapLayerEnum.Ground

            // Ground maps in Delete state are neither initialized nor added.
            if (_groundMaps?.Count > 0)
            {
                if (_groundMaps?.Where(w => w.State != StateType.Delete)?.Any() == true)
                {
                    _groundMaps?.Where(w => w.State != StateType.Delete)?.ToList()?.ForEach(f =>
                    {
                        f.InitData(this);
                    });
                    mapDefine.ListShapes.AddRange(_groundMaps?.Where(w => w.State != StateType.Delete));
                }
            }

            #endregion 加载地面地图MapLayerEnum.Ground

            #region 加载线图层添加到MapLayerEnum.Lines层

            if (_lineInfos?.Count > 0)
            {
                // Lines resolve their vertices from the point list passed in. The point layer
                // itself is handled later, but its list is already filled from the data.
                _lineInfos.ForEach(f =>
                {
                    if (f.State != StateType.Delete)
                    {
                        f.InitPoint(this, _pointInfos, f.LineName, f.ShapeColor, f.ShapeNameColor);
                    }
                });

                // Only non-deleted lines reach the shape list.
                mapDefine.ListShapes.AddRange(_lineInfos.Where(w => w.State != StateType.Delete));
            }

            #endregion 加载线图层添加到MapLayerEnum.Lines层

            #region 加载光电引导线图层MapLayerEnum.LampLine

            if (_lampLineInfos?.Count > 0)
            {
                _lampLineInfos.ForEach(f =>
                {
                    if (f.State != StateType.Delete)
                    {
                        // Lamp lines link to the point list the same way, using LampLineName as
                        // their label.
                        f.InitPoint(this, _pointInfos, f.LampLineName, f.ShapeColor, f.ShapeNameColor);
                    }
                });
                mapDefine.ListShapes.AddRange(_lampLineInfos?.Where(w => w.State != StateType.Delete));
            }

            #endregion 加载光电引导线图层MapLayerEnum.LampLine

            #region 加载象骑图层MapLayerEnum.Road

            if (_roadInfos?.Count > 0)
            {
                //匹配点并进行了坐标转换
                _roadInfos.ForEach(f =>
                {
                    if (f.State != StateType.Delete)
                    {
                        // Roads are initialized before stands, parks and runways, which receive
                        // this same road list next.
                        f.InitPoint(this, _pointInfos, f.RoadName, f.ShapeColor, f.ShapeNameColor);
                    }
                });
                // The roads added are whatever FiterPoint returns; no State filter is applied
                // here.
                List<RoadInfo> roads = RoadInfo.FiterPoint(this, _roadInfos);
                mapDefine.ListShapes.AddRange(roads);
            }

            #endregion 加载象骑图层MapLayerEnum.Road

            #region 加载机位图层MapLayerEnum.Stand

            if (_airportStandsInfos?.Count > 0)
            {
                _airportStandsInfos.ForEach(f =>
                {
                    if (f.State != StateType.Delete)
                    {
                        // Stands are linked to the road list, not the point list.
                        f.InitPoint(this, _roadInfos, f.AirportStandsName, f.ShapeColor, f.ShapeNameColor);
                    }
                    // Visibility is updated for every stand, including deleted ones, based on
                    // whether its location and name layers are in the current layer set.
                    f.UpdateLocationShow(IsContainLayer(f.locationLayer));
                    f.UpdateNameShow(IsContainLayer(f.nameLayer));
                });

                // Every stand is added whatever its State, unlike the ground, line and point
                // layers.
                mapDefine.ListShapes.AddRange(_airportStandsInfos);
            }

            #endregion 加载机位图层MapLayerEnum.Stand

            #region 加载停车场图层MapLayerEnum.Park

            if (_vehicleParkInfos?.Count > 0)
            {
                _vehicleParkInfos.ForEach(f =>
                {
                    if (f.State != StateType.Delete)
                    {
                        // Vehicle parks follow the stand pattern: they link to roads, update
                        // visibility for all entries and add the whole list.
                        f.InitPoint(this, _roadInfos, f.VehicleParkName, f.ShapeColor, f.ShapeNameColor);
                    }
                    f.UpdateLocationShow(IsContainLayer(f.locationLayer));
                    f.UpdateNameShow(IsContainLayer(f.nameLayer));
                });

                mapDefine.ListShapes.AddRange(_vehicleParkInfos);
            }

            #endregion 加载停车场图层MapLayerEnum.Park

            #region 加载辅助元素MapLayerEnum.Other

            if (_auxiliaryInfos?.Count > 0)
            {
                _auxiliaryInfos.ForEach(f =>
                {
                    if (f.State != StateType.Delete)
                    {
                        // Auxiliary elements take their label from the lower-case name member and
                        // are all added regardless of State.
                        f.InitPoint(this, _pointInfos, f.name, f.ShapeColor, f.ShapeNameColor);
                    }
                });
                mapDefine.ListShapes.AddRange(_auxiliaryInfos);
            }

            #endregion 加载辅助元素MapLayerEnum.Other

            #region 跑道

            if (_runwayConfigs?.Count > 0)
            {
                _runwayConfigs.ForEach(f =>
                {
                    if (f.State != StateType.Delete)
                    {
                        // Runways are the only layer linked to both points and roads, so both
                        // loops above must have run first.
                        f.InitPoint(this, _pointInfos, _roadInfos, f.RunwayName, f.ShapeColor, f.ShapeNameColor);
                    }
                });
                mapDefine.ListShapes.AddRange(_runwayConfigs);
            }

            #endregion 跑道

            #region 扩展线

            if (_extendedLineInfos?.Count > 0)
            {
                _extendedLineInfos.ForEach(f =>
                {
                    if (f.State != StateType.Delete)
                    {
                        // Extended lines get only the airport object, not a point or road list.
                        f.InitAccordGroud(this);
                    }
                });
                // The whole list is added, including entries in Delete state.
                mapDefine.ListShapes.AddRange(_extendedLineInfos);
            }

            #endregion 扩展线

            #region 加载点图层表

            if (_pointInfos?.Count > 0)
            {
                if (_pointInfos?.Where(w => w.State != StateType.Delete)?.Any() == true)
                {
                    _pointInfos?.Where(w => w.State != StateType.Delete)?.ToList()?.ForEach(f =>
                    {
                        // Points are not re-initialized; only their location and name visibility
                        // follow the current layer set.
                        f.UpdateLocationShow(IsContainLayer(f.locationLayer));
                        f.UpdateNameShow(IsContainLayer(f.nameLayer));
                    });

                    mapDefine.ListShapes.AddRange(_pointInfos?.Where(w => w.State != StateType.Delete));
                }
            }

            #endregion 加载点图层表

            #region 加载塔台图层

            if (_towerInfos?.Count > 0)
            {
                _towerInfos?.ForEach(f =>
                {
                    if (f.State != StateType.Delete)
                    {
                        // Towers are linked to the point list but are not added to
                        // mapDefine.ListShapes in this method.
                        f.InitPoint(_pointInfos);
                    }
                });
            }

            #endregion 加载塔台图层

            #region 加载灯光

            if (_lampInfos?.Count > 0)
            {
                if (_lampInfos?.Where(w => w.State != StateType.Delete)?.Any() == true)
                {
                    _lampInfos?.Where(w => w.State != StateType.Delete)?.ToList()?.ForEach(f =>
                    {
                        // Plain lamps get visibility updates only, and deleted lamps are left out.
                        f.UpdateLocationShow(IsContainLayer(f.locationLayer));
                        f.UpdateNameShow(IsContainLayer(f.nameLayer));
                    });
                    mapDefine.ListShapes.AddRange(_lampInfos?.Where(w => w.State != StateType.Delete));
                }
            }

            #endregion 加载灯光

            #region 加载顺序灯光

            if (_orderLampInfos?.Count > 0)
            {
                if (_orderLampInfos?.Where(w => w.State != StateType.Delete)?.Any() == true)
                {
                    _orderLampInfos?.Where(w => w.State != StateType.Delete)?.ToList()?.ForEach(f =>
                    {
                        // Each order lamp gets its own freshly filtered list of non-deleted lamps.
                        f.Init(this, _lampInfos?.Where(w => w.State != StateType.Delete)?.ToList());
                    });
                    mapDefine.ListShapes.AddRange(_orderLampInfos?.Where(w => w.State != StateType.Delete));
                }
            }

            #endregion 加载顺序灯光

            #region 加载标靶

            if (DatumPoint?.Count > 0)
            {
                DatumPoint?.ForEach(f =>
                {
                    // Datum points are always shown with location and name, cannot be modified,
                    // stay unlocked, and are added whatever their State.
                    f.IsCanModify = false; //不允许修改
                    f.bLock = false; //不锁定
                    f.UpdateLocationShow(true);
                    f.UpdateNameShow(true);
                });
                mapDefine.ListShapes.AddRange(DatumPoint);
            }

            #endregion 加载标靶

            #region 鸟瞰图子地图

            if (this.DgMapDataInfo != null)
            {
                // The bird's-eye sub-map is appended last, using this airport and the same
                // MapDefine.
                this.DgMapDataInfo.AppendMapDefine(this, mapDefine);
            }

            #endregion
        }

        public override Dictionary<string, IEnumerable<IBaseDal>> GetAllList()
        {
            // Exactly six layer lists are returned under their type names; lamps, lamp lines,
            // vehicle parks, auxiliary elements, ground maps and extended lines are not included,
            // and any value may be null.
            return new Dictionary<string, IEnumerable<IBaseDal>> {
                { "PointInfo",_pointInfos },
                { "LineInfo",_lineInfos },
                { "RoadInfo",_roadInfos },
                { "TowerInfo",_towerInfos },
                { "AirportStandsInfo",_airportStandsInfos },
                { "RunwayConfig",_runwayConfigs },
            };
        }
        #endregion 方法
    }
}
