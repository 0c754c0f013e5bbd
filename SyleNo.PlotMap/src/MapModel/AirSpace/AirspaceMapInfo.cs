/*
 * Represents one airspace map area that is exchanged as JSON with an HTTP backend and drawn as a
 * shape. Only members marked JsonProperty are serialized. The string colour properties convert to
 * and from the integer colours inherited from UnionShape. Clone makes copies of the layers and
 * points so that edits stay independent. Verify checks the name and the sector radius before
 * saving, and Add builds a new unsaved entry with a generated name and default layers taken from
 * an AirSpaceData.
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
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// Because of OptIn, members without JsonProperty never reach the payload; ApiName ties the
    /// model to the backend name "AirspaceMapInfoModel" with "mapId" as its key.
    /// </summary>
    [Serializable, JsonObject(MemberSerialization.OptIn), ApiName(DefaultApiName = "AirspaceMapInfoModel", PrimaryKey = "mapId")]
    public class AirspaceMapInfo : UnionShape, IBaseMapShape
    {
        #region 属性
        #region Newton序列化忽略
        /// <summary>
        /// routeId
        /// </summary>
        [JsonIgnore, JsonProperty("routeId")]
        public int? RouteId { get => MapId; set => MapId = value; }
        /// <summary>
        /// Key and Value expose the map as an id/name pair; a null MapId gives an empty Key,
        /// because a Nullable with no value renders as "".
        /// </summary>
        [JsonIgnore]
        public string Key => MapId.ToString();
        [JsonIgnore]
        public string Value => MapName;
        #endregion
        /// <summary>
        /// 地图Id
        /// </summary>
        [JsonProperty("mapId")]
        public int? MapId { get; set; }
        /// <summary>
        /// 地图名称
        /// </summary>
        [JsonProperty("mapName")]
        public string MapName { get; set; }
        /// <summary>
        /// 父级
        /// </summary>
        [JsonProperty("mapParentId")]
        public int? MapParentId { get; set; }
        /// <summary>
        /// 名称颜色
        /// </summary>
        [JsonProperty("mapNameColor")]
        public string NameColor
        {
            // The getter reads the inherited integer ShapeNameColor, so this string and the
            // shape's drawn name colour always agree.
            get => ColorHelper.IntToStringColor(ShapeNameColor);
            set
            {
                // A null or empty incoming value falls back to Silver, so deserializing a missing
                // colour still leaves a concrete integer colour.
                if (string.IsNullOrEmpty(value))
                {
                    ShapeNameColor = ColorHelper.ColorToInt(Color.Silver);
                }
                else
                {
                    ShapeNameColor = ColorHelper.ColorToInt(value);
                }
            }
        }
        /// <summary>
        /// 线颜色
        /// </summary>
        [JsonProperty("mapColor")]
        public string LineColor
        {
            // This is backed by the inherited ShapeColor, so setting mapColor from JSON changes
            // the colour the shape is drawn with.
            get => ColorHelper.IntToStringColor(ShapeColor);
            set
            {
                // As with NameColor, a null or empty value stores Silver rather than leaving the
                // previous colour.
                if (string.IsNullOrEmpty(value))
                {
                    ShapeColor = ColorHelper.ColorToInt(Color.Silver);
                }
                else
                {
                    ShapeColor = ColorHelper.ColorToInt(value);
                }
            }
        }

        /// <summary>
        /// 航路线图标
        /// </summary>
        [JsonProperty("airspaceLineIconUrl")]
        public string RouteIconUrl { get; set; }

        /// <summary>
        /// 位置图层
        /// </summary>
        [JsonProperty("locationLayerResponse")]
        public BaseLayer PositionLayer { get; set; }

        /// <summary>
        /// 名称图层
        /// </summary>
        [JsonProperty("nameLayerResponse")]
        public BaseLayer LabelLayer { get; set; }

        /// <summary>
        /// 位置图层名称
        /// </summary>
        [JsonIgnore]
        public string PositionLayerName => PositionLayer?.LayerName ?? "";

        /// <summary>
        /// 名称图层名称
        /// </summary>
        [JsonIgnore]
        public string LabelLayerName => LabelLayer?.LayerName ?? "";


        /// <summary>
        /// 边界图标
        /// </summary>
        [JsonProperty("boundaryIconUrl")]
        public string BoundaryIconUrl { get; set; }


        /// <summary>
        /// 地图点集合
        /// </summary>
        [JsonProperty("airspaceLinePointList")]
        public List<LinePoint> LinePointList { get; set; }
        /// <summary>
        /// 地图类型
        /// </summary>
        [JsonProperty("mapGraphType")]
        public MapType? MapType { get; set; } = SyleNo.PlotMap.Common.Enum.MapType.Geometry;

        /// <summary>
        /// 扇区（多边形）
        /// </summary>
        [JsonProperty("mapBoundarySector")]
        public AirspaceMapBoundarySector MapBoundarySector { get; set; }


        /// <summary>
        /// 机场Id
        /// </summary>
        [JsonIgnore]
        public int? AirportId { get; set; }

        /// <summary>
        /// 当前操作状态
        /// </summary>
        [JsonIgnore, JsonProperty("state")]
        public StateType State { get; set; }
        #endregion
        /// <summary>
        /// MemberwiseClone copies every field shallowly; the next steps give the clone its own
        /// layers and point list, while other references such as MapBoundarySector stay shared with
        /// the source.
        /// </summary>
        public object Clone()
        {
            AirspaceMapInfo airspaceMapInfo = MemberwiseClone() as AirspaceMapInfo;

            airspaceMapInfo.LabelLayer = LabelLayer?.Clone<BaseLayer>();
            airspaceMapInfo.PositionLayer = PositionLayer?.Clone<BaseLayer>();

            List<LinePoint> cloneLinePoints = new List<LinePoint>();
            // A null LinePointList yields an empty list in the clone, not null.
            LinePointList?.ForEach(f => cloneLinePoints.Add(f.Clone<LinePoint>()));
            airspaceMapInfo.LinePointList = cloneLinePoints;
            return airspaceMapInfo;
        }

        public BaseResultEnt DeleteData(IBaseDal node)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            // Deletion goes entirely through HttpDeleteHelper with the given list; this instance's
            // own fields are not used.
            return HttpDeleteHelper.DeleteList(objs);
        }

        /// <summary>
        /// Returns false at the first failing rule and puts the message for that rule in msg; on
        /// success msg is "".
        /// </summary>
        public virtual bool Verify(out string msg)
        {
            msg = "";
            // A name that is null, empty or only whitespace counts as missing, because it is
            // trimmed before the empty check.
            if (string.IsNullOrEmpty(MapName?.Trim()))
            {
                msg = "面名称必填!";
                return false;
            }
            // The radius rule applies only to Sector-type maps that carry a sector; other types
            // skip it.
            if (MapType == SyleNo.PlotMap.Common.Enum.MapType.Sector && MapBoundarySector != null)
            {
                // The limit is exclusive: a Radius of 999999 passes and 1000000 fails.
                if (MapBoundarySector.Radius >= 1000000)
                {
                    msg = "半径不能超出1000KM!";
                    return false;
                }
            }
            return true;
        }

        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 获取数据集
        /// </summary>
        /// <returns></returns>
        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            // The read API name is always resolved for "AirspaceMapInfoModel" with an empty JSON
            // filter "{}", so neither T nor data affects which records are fetched.
            return HttpResponse<AirspaceMapInfo>.GetList(ApiNameHelper.GetReadApiName("AirspaceMapInfoModel"), "{}");
        }

        public void InitPoint(IEnumerable<BasePointInfo> pointInfos, int color)
        {
            return;
        }

        public void InitPoint(IEnumerable<BasePointInfo> pointInfos, string name, int color, int nameColor)
        {
            throw new NotImplementedException();
        }

        public void InitShapeId()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        public BaseResultEnt SaveData<T>(T data)
        {
            // Saves whatever object is passed in, through HttpSaveDataHelper; that need not be
            // this instance.
            return HttpSaveDataHelper.SaveData(data);
        }

        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="mapData"></param>
        /// <returns></returns>
        public AirspaceMapInfo Add(IBaseDal mapData)
        {
            // With an AirSpaceData the new map gets a numbered name from GetMaxId and default
            // layers, and starts in Add state with an empty point list.
            if (mapData is AirSpaceData asd)
            {
                var newMap = new AirspaceMapInfo
                {
                    MapName = $"NewMap{GetMaxId(asd)}",
                    State = StateType.Add,
                    LinePointList = new List<LinePoint>(),
                };
                // Cast throws when enumerated if any entry in LayerInfos is not an
                // AirspaceLayerInfo. Line layers qualify for both lists, so a Line layer can
                // become both the label layer and the position layer.
                var airspaceLayerInfo
                    = asd?.LayerInfos?.Cast<AirspaceLayerInfo>().Where(t => t.LayerType == LayerRelationTypeEnum.Line || t.LayerType == LayerRelationTypeEnum.NameText || t.LayerType == LayerRelationTypeEnum.AreaName).ToList();
                var positionLayerInfo
                    = asd?.LayerInfos?.Cast<AirspaceLayerInfo>().Where(t => t.LayerType == LayerRelationTypeEnum.Line || t.LayerType == LayerRelationTypeEnum.PositionPoint || t.LayerType == LayerRelationTypeEnum.PointIcon).ToList();
                // Which layer becomes the default depends only on the order of LayerInfos; when no
                // layer matches, that property stays null.
                var layerInfo = airspaceLayerInfo?.FirstOrDefault();
                if (layerInfo != null)
                {
                    newMap.LabelLayer = new BaseLayer() { LayerId = layerInfo.LayerId, LayerName = layerInfo.LayerName };
                }
                layerInfo = positionLayerInfo?.FirstOrDefault();
                if (layerInfo != null)
                {
                    newMap.PositionLayer = new BaseLayer() { LayerId = layerInfo.LayerId, LayerName = layerInfo.LayerName };
                }
                return newMap;
            }
            // Without an AirSpaceData there is nothing to number against, so the name uses this
            // instance's hash code and no layers are set.
            return new AirspaceMapInfo
            {
                MapName = $"NewMap{this.GetHashCode()}",
                State = StateType.Add,
                LinePointList = new List<LinePoint>(),
                LabelLayer = null,
                PositionLayer = null,
            };
        }
        /// <summary>
        /// Works out the numeric suffix for the next "NewMap" name; it returns 1 when there are no
        /// plane maps.
        /// </summary>
        private int GetMaxId(AirSpaceData airPortData)
        {
            var result = 1;
            if (airPortData?.PlaneMapInfos?.Count > 0)
            {
                // Only maps that already have a MapId are scanned by name; Add leaves MapId unset,
                // so pending new maps are counted separately below.
                var maps = airPortData.PlaneMapInfos.Where(w => w.MapId is not null);
                var maxNumber = 0;
                if (maps is not null && maps.Count() > 0)
                {
                    // goalMaps only decides whether to scan. The Max runs over every map with an
                    // id, and names that do not parse after removing "NEWMAP" count as 0.
                    var goalMaps = maps.Where(w => w.MapName.ToUpper().StartsWith("New".ToUpper() + "Map".ToUpper()));
                    if (goalMaps.Any())
                    {
                        maxNumber = maps.Max(m =>
                        {
                            // The comparison is case-insensitive through ToUpper, so "newmap12"
                            // gives 12; a failed TryParse leaves number at 0.
                            Int32.TryParse(m.MapName.ToUpper().Replace("NewMap".ToUpper(), ""), out int number);
                            return number;
                        });
                    }
                }

                var count = airPortData.PlaneMapInfos.Where(w => w.State == StateType.Add).Count();
                // For example, saved maps "NewMap3" and "NewMap7" plus two entries in Add state
                // give 7 + 2 + 1 = 10.
                result = maxNumber + count + 1;
            }
            return result;
        }
    }
}
