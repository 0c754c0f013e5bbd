/*
 * Holds airspace feature lists bound from JSON response fields and turns them into MapCore shapes
 * for display. GetMapData and GetDataList fetch the model through
 * HttpResponse<AirSpaceData>.GetModel. GetMapDefine then fills a MapDefine by calling
 * AppendMapDefine. AppendMapDefine adds the base map layers first, then airspace lines, plane
 * maps, extension lines and finally points. The line, plane map and extension line entries are
 * initialized against the shared _pointInfos list, so point data should be loaded before shapes
 * are built. SaveLayersSwitch and GetLayerInfos store and read which layers are shown.
 */
using DotSpatial.Topology;
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 基础数据
    /// </summary>
    [ApiName(DefaultApiName = "AirSpaceBaseData", PrimaryKey = "airportId")]
    public class AirSpaceData : BaseMapData
    {
        /// <summary>
        /// Backing list for the airspace line JSON field; AppendMapDefine reads it directly rather
        /// than through the property.
        /// </summary>
        List<AirSpaceLineInfo> _airspaceLines = null;

        /// <summary>
        /// 点信息
        /// </summary>
        List<AirSpacePointInfo> _pointInfos = null;

        /// <summary>
        /// 航线信息
        /// </summary>
        List<AirwayInfo> _airwayInfos = null;

        /// <summary>
        /// 盘旋区
        /// </summary>
        List<ProcedureWaitInfo> _procedureWaitInfos = null;

        /// <summary>
        /// 延长线
        /// </summary>
        List<ExtendedLineInfo> _extendedLineInfos = null;

        /// <summary>
        /// 平面图
        /// </summary>
        List<PlaneMapInfo> _planeMapInfos = null;

        /// <summary>
        /// Backing list for traffic pattern entries, bound through TrafficPatternInfos.
        /// </summary>
        List<TrafficPatternInfo> _trafficPatternInfos = null;


        /// <summary>
        /// Excluded from JSON and fixed to AirportType.Svs, so every instance reports the same type
        /// regardless of the bound data.
        /// </summary>
        [JsonIgnore]
        public override AirportType AirportTypeInfo => AirportType.Svs;


        /// <summary>
        /// 点信息
        /// </summary>
        [JsonProperty("airspacePointInfoResponseList")]
        public List<AirSpacePointInfo> PointInfos
        { 
            // Returns null when the IsNull check on the backing list holds, and otherwise the list
            // itself; the other list properties follow the same pattern.
            get => _pointInfos.IsNull() ? null : _pointInfos; 
            set => _pointInfos = value; 
        }
        /// <summary>
        /// 导线区
        /// </summary>
        [JsonProperty("airspaceLineInfoResponseList")]
        public List<AirSpaceLineInfo> AirspaceLines
        {
            get => _airspaceLines.IsNull() ? null : _airspaceLines;
            set => _airspaceLines = value;
        }

        /// <summary>
        /// 航线信息
        /// </summary>
        [JsonProperty("routeInfoResponseList1")]
        public List<AirwayInfo> AirwayInfos
        { 
            get => _airwayInfos.IsNull() ? null : _airwayInfos; 
            set => _airwayInfos = value; 
        }

        /// <summary>
        /// 盘旋区
        /// </summary>
        [JsonProperty("procedureWaitInfoResponseList1")]
        public List<ProcedureWaitInfo> ProcedureWaitInfos 
        { 
            get => _procedureWaitInfos.IsNull() ? null : _procedureWaitInfos; 
            set => _procedureWaitInfos = value; 
        }

        /// <summary>
        /// 延长线
        /// </summary>
        [JsonProperty("extensionLineInfo")]
        public List<ExtendedLineInfo> ExtendedLineInfos
        {
            get => _extendedLineInfos.IsNull() ? null : _extendedLineInfos;
            set => _extendedLineInfos = value;
        }

        /// <summary>
        /// 平面图
        /// </summary>
        [JsonProperty("airspaceMapInfoResponseList")]
        public List<PlaneMapInfo> PlaneMapInfos
        {
            get => _planeMapInfos.IsNull() ? null : _planeMapInfos;
            set => _planeMapInfos = value;
        }

        /// <summary>
        /// Maps the "trafficPatternInfoResponseList1" response field onto the traffic pattern list.
        /// </summary>
        [JsonProperty("trafficPatternInfoResponseList1")]
        public List<TrafficPatternInfo> TrafficPatternInfos
        {
          get => _trafficPatternInfos.IsNull() ? null : _trafficPatternInfos;
          set => _trafficPatternInfos = value; 
        }

        /// <summary>
        /// Fetches the model from url using obj as the query, and returns the result data cast to
        /// BaseMapData when ResultFlg is true. It returns null when obj is null, when the call
        /// reports failure, or when the data is not a BaseMapData.
        /// </summary>
        public override BaseMapData GetMapData(dynamic obj, string url, out bool flag, out string msg)
        {
            // flag is set to true here and never changed, so callers can't use it to detect
            // failure; a null return or an exception signals it instead.
            flag = true;
            msg = "";
            try
            {
                if (obj != null)
                {
                    BaseResultEnt baseResultEnt = HttpResponse<AirSpaceData>.GetModel(url, obj);
                    if (baseResultEnt.ResultFlg)
                        return baseResultEnt.ResultData as BaseMapData;
                }
            }
            catch (Exception ex)
            {
                // msg is filled before the throw, but the out value only reaches a caller that
                // catches the exception. The rethrown exception carries the message text alone.
                msg = ex.Message;
                throw new Exception(ex.Message);
            }
            return null;
        }


        /// <summary>
        /// Persists the set of displayed layers as a comma-separated id string keyed by AirportId,
        /// using the record's own SaveData.
        /// </summary>
        public override BaseResultEnt SaveLayersSwitch()
        {
            var layers = "";

            if (LayerInfos != null)
            {
                // Only layers whose IsDispaly flag is set are kept, in LayerInfos order. For
                // example, displayed layers with ids 3 and 7 give "3,7". With no displayed layers,
                // or a null LayerInfos, the string stays empty.
                List<string> listLayerStr = LayerInfos.Where(w=>w.IsDispaly).Select(s => s.LayerId.ToString()).ToList();
                layers = string.Join(",", listLayerStr);
            }

            var swich = new SwichLayersInfo 
            { 
                UserId = AirportId,
                UserType = 2,
                Layers = layers
            };

            return swich.SaveData<SwichLayersInfo>(swich);
        }

        /// <summary>
        /// Loads the airspace layer list for airportId with the other filters passed as null.
        /// </summary>
        public override List<LayerInfo.LayerInfo> GetLayerInfos(int airportId)
        {
            var info = new AirspaceLayerInfo();
            var ent = info.GetLayerList(null, airportId, null, null);

            // Returns null when the call returned nothing or ResultFlg isn't true. Otherwise it
            // keeps only ResultList entries that are LayerInfo.LayerInfo, because OfType drops any
            // other element types.
            return ent?.ResultFlg == true ? ent?.ResultList?.OfType<LayerInfo.LayerInfo>()?.ToList() ?? null : null;
        }

        /// <summary>
        /// Queries the multiple-airspace endpoint from SystemConfig, sending param.Key as the
        /// airspaceId field of a dynamic query object.
        /// </summary>
        public override BaseResultEnt GetDataList<T>(IBaseDal param)
        {
            var result = new BaseResultEnt();
            try
            {
                // The converted value is discarded; the query below sends the original Key.
                param.Key.ToInt32();
                dynamic query = new ExpandoObject();
                query.airspaceId = param.Key;
                string url = $"{SystemConfig.Instance.SystemServerInfo.ServerApi.ReadAirportAirspaceMultiple}";
                result = HttpResponse<AirSpaceData>.GetModel(url, query);
            }
            catch (Exception ex)
            {
                // Rethrows the caught exception, so no failure result is returned to the caller.
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Builds a fresh MapDefine holding every shape for this airspace.
        /// </summary>
        public override MapDefine GetMapDefine()
        {
             MapDefine mapDefine = new MapDefine();
            // ListShapes must exist before AppendMapDefine runs, because that method only calls
            // Add and AddRange on it.
            mapDefine.ListShapes = new List<BaseShape>();
            // 追加基础地图
            AppendMapDefine(mapDefine);

            return mapDefine;
        }

        public override void AppendMapDefine(MapDefine mapDefine)
        {
            // Each base map layer becomes one locked UnionShape with names hidden. Its geometry
            // comes from column index 2 of every record row, and its kind is decided by the
            // layer's GeoType.
            List<Layer> list = BaseMapProduct.LoadBaseMap();
            if (list?.Count > 0)
            {
                foreach (var item in list)
                {
                    UnionShape unionShape = new UnionShape();
                    unionShape.bLock = true;
                    unionShape.bShowName = false;
                    unionShape.bShow = true;
                    unionShape.bOrder = 1;
                    // Location and name layers both carry LayerID -999 with the base layer's name,
                    // keeping these shapes apart from the numbered data layers.
                    unionShape.locationLayer = new MapCore.LayerInfo() { LayerID = -999, LayerName = item.Name };
                    unionShape.nameLayer = new MapCore.LayerInfo() { LayerID = -999, LayerName = item.Name };

                    if (item.GeoType == typeof(ShpMultiPolyLine))
                    {
                        foreach (DataRow record in item.Records?.Rows)
                        {
                            // Rows whose geometry cell is DBNull are skipped before the cast,
                            // since casting DBNull to a shape type would throw.
                            if (!System.Convert.IsDBNull(record[2]))
                            {
                                ShpMultiPolyLine shpMultiPolyLine = (ShpMultiPolyLine)record[2];
                                if (shpMultiPolyLine.Count > 0)
                                {
                                    for (int co = 0; co < shpMultiPolyLine.Count; co++)
                                    {
                                        ShpPolyLine shpPolyLine = shpMultiPolyLine.PolyLines[co];
                                        // A null Points list makes the left side null, and a
                                        // lifted comparison with null is false, so such lines are
                                        // skipped. Lines need at least two points to be drawn.
                                        if (shpPolyLine != null && (shpPolyLine.Points?.Count() ?? null) > 1)
                                        {
                                            List<BasePoint> temppp = new List<BasePoint>();
                                            var multiLine = new MapCore.MultiLine();
                                            multiLine.bShow = true;
                                            multiLine.bLock = true;
                                            multiLine.locationLayer = new MapCore.LayerInfo() { LayerID = -999, LayerName = item.Name };
                                            multiLine.nameLayer = new MapCore.LayerInfo() { LayerID = -999, LayerName = item.Name };
                                            multiLine.ShapeColor = ColorHelper.ColorToInt(System.Drawing.Color.Orange);

                                            foreach (ShpPointD pp in shpPolyLine.Points)
                                            {
                                                temppp.Add(new BasePoint(pp.X, pp.Y));
                                            }
                                            // Each polyline of a multi-polyline becomes its own
                                            // orange MultiLine inside the layer's UnionShape.
                                            multiLine.InitPoints(temppp);
                                            unionShape.ListShapes.Add(multiLine);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (item.GeoType == typeof(ShpMultiPolygon))
                    {
                        foreach (DataRow record in item.Records?.Rows)
                        {
                            if (!System.Convert.IsDBNull(record[2]))
                            {
                                ShpMultiPolygon shpMultiGon = (ShpMultiPolygon)record[2];

                                if (shpMultiGon.Count > 0)
                                {
                                    for (int co = 0; co < shpMultiGon.Count; co++)
                                    {
                                        ShpPolygon shpPolyGon = shpMultiGon.Polygons[co];
                                        // Polygons use the same rule as polylines: null point
                                        // lists and single-point rings are skipped.
                                        if (shpPolyGon != null && (shpPolyGon.Points?.Count() ?? null) > 1)
                                        {
                                            PlaneShape shape = new PlaneShape();
                                            // Each polygon is drawn as a DarkGray-filled
                                            // PlaneShape whose outline is a single MultiLine
                                            // child.
                                            shape.planeType = PlaneType.MulitLine;
                                            shape.bLine = true;
                                            shape.bShow = true;
                                            shape.bLock = true;
                                            shape.locationLayer = new MapCore.LayerInfo() { LayerID = -999, LayerName = item.Name };
                                            shape.nameLayer = new MapCore.LayerInfo() { LayerID = -999, LayerName = item.Name };
                                            shape.fillColor = ColorHelper.ColorToInt(System.Drawing.Color.DarkGray);
                                            shape.bBlindFlag = true;

                                            shape.listShapes = new List<BaseShape>();
                                            MapCore.MultiLine multiLine = new MapCore.MultiLine();
                                            List<BasePoint> temppp = new List<BasePoint>();
                                            foreach (ShpPointD pp in shpPolyGon.Points)
                                            {
                                                temppp.Add(new BasePoint(pp.X, pp.Y));
                                            }

                                            // Repeats the first vertex to close the outline. For
                                            // example, points A,B,C,D become A,B,C,D,A, so the
                                            // last edge back to A is drawn.
                                            temppp.Add(new BasePoint(shpPolyGon.Points[0].X, shpPolyGon.Points[0].Y));
                                            multiLine.InitPoints(temppp);

                                            shape.listShapes.Add(multiLine);

                                            unionShape.ListShapes.Add(shape);
                                        }
                                    }

                                }
                            }
                        }
                    }
                    else if (item.GeoType == typeof(ShpPointD))
                    {
                        foreach (DataRow record in item.Records?.Rows)
                        {
                            if (!System.Convert.IsDBNull(record[2]))
                            {
                                // Point layers add one orange BasePoint per non-null geometry
                                // cell, with no extra minimum-count check.
                                ShpPointD pt = (ShpPointD)record[2];
                                if (pt != null)
                                {
                                    BasePoint pointInfo = new BasePoint(pt.X, pt.Y);
                                    pointInfo.bShow = true;
                                    pointInfo.bLock = true;
                                    pointInfo.locationLayer = new MapCore.LayerInfo() { LayerID = -999, LayerName = item.Name };
                                    pointInfo.nameLayer = new MapCore.LayerInfo() { LayerID = -999, LayerName = item.Name };
                                    pointInfo.ShapeColor = ColorHelper.ColorToInt(System.Drawing.Color.Orange);

                                    unionShape.ListShapes.Add(pointInfo);
                                }
                            }
                        }
                    }

                    // The UnionShape is added even when no records matched, so a layer of another
                    // GeoType yields an empty group.
                    mapDefine.ListShapes.Add(unionShape);
                }
            }


            //航线
            if (_airspaceLines?.Count > 0)
            {
                foreach (var item in _airspaceLines)
                {
                    // Entries marked StateType.Delete are left out of the map. The same filter is
                    // applied to plane maps, extension lines and points below.
                    if (item.State != StateType.Delete)
                    {
                        // The line resolves its geometry from the shared _pointInfos list, with no
                        // value argument. It is added only when that produced at least one shape.
                        item.InitPoint(this,_pointInfos, null, item.ShapeColor, item.ShapeNameColor);

                        if (item.ListShapes?.Count > 0) mapDefine.ListShapes.Add(item);
                    }
                }
            }

            //平面图
            if (PlaneMapInfos?.Count > 0)
            {
                foreach (var item in PlaneMapInfos)
                {
                    if (item.State != StateType.Delete)
                    {
                        // Plane maps are read through the property and pass their own Value into
                        // InitPoint along with the shared points.
                        item.InitPoint(this, _pointInfos, item.Value, item.ShapeColor, item.ShapeNameColor);

                        if (item.ListShapes.Count > 0) mapDefine.ListShapes.Add(item);
                    }
                }
            }


            //延长线
            if (_extendedLineInfos != null && _extendedLineInfos.Count > 0)
            {
                foreach (var item in _extendedLineInfos)
                {
                    if (item.State != StateType.Delete)
                    {
                        // ShapeColor is passed for both colour arguments, so the extension line's
                        // name is drawn in the line colour.
                        item.InitPoint(this, _pointInfos, item.Value, item.ShapeColor, item.ShapeColor);
                        if (item != null && item.ListShapes.Count > 0)
                            mapDefine.ListShapes.Add(item);
                    }
                }
            }

            //点
            if (_pointInfos != null && _pointInfos.Count > 0)
            {
                // Before points are added, each point's location and name visibility is set from
                // whether IsContainLayer holds for its location and name layers.
                _pointInfos.Where(w => w.State != StateType.Delete)?.ToList().ForEach(f =>
                {
                    f.UpdateLocationShow(IsContainLayer(f.locationLayer));
                    f.UpdateNameShow(IsContainLayer(f.nameLayer));
                });

                // Points are appended last, after all line and area shapes, and the Delete filter
                // is applied again to pick the same set.
                mapDefine.ListShapes.AddRange(_pointInfos.Where(w => w.State != StateType.Delete)?.ToList());
            }


        }

        /// <summary>
        /// 获取所有对象
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, IEnumerable<IBaseDal>> GetAllList()
        {
            // Only the point list is exposed, under the "PointInfo" key. The value is the backing
            // field itself, so it is null when no points were bound.
            var dic = new Dictionary<string, IEnumerable<IBaseDal>>();
            dic.Add("PointInfo", _pointInfos);

            return dic;
        }
    }

}
