/*
 * Airspace layer records are scoped to one owner (a country, an airspace or an airport) through a
 * "kind|id" key string, where 0 is a country, 1 an airspace, 2 an airport and "-1|-1" means
 * public. KeyValue builds that key from the owner ids, Add parses one to seed a new record, and
 * GetFilterData uses one to pick matching records from a list that GetLayerList fetched over HTTP.
 * GetTreeNodeDal builds country → airspace → sub-airspace/airport nodes whose Name fields carry
 * the same keys, so a selected node's Name can be passed straight to Add or GetFilterData.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.Model;
using SyleNo.Model;

namespace SyleNo.PlotMap.MapModel.LayerInfo
{
    /// <summary>
    /// The new members hide the base ones: JSON "layerType" binds to the LayerRelationTypeEnum
    /// property here, and JSON "airportId" binds to BelongAirportId because the hiding AirportId is
    /// ignored.
    /// </summary>
    [Serializable]
    [ApiName(DefaultApiName = "AirspaceLayerInfo", SaveListApiName = "AirspaceLayerInfo", PrimaryKey = "layerType")]
    public class AirspaceLayerInfo : LayerInfo
    {
        /// <summary>
        /// 子节点 可以 new
        /// </summary>
        [JsonProperty("layerType")]
        public new LayerRelationTypeEnum LayerType { set; get; }

        /// <summary>
        /// 子节点 可以 new 覆盖
        /// </summary>
        [Obsolete("子节点需要覆盖")]
        public new LayerGroundTypeEnum LayerGroupType { get; set; }

        /// <summary>
        /// 子节点 可以 new 覆盖
        /// </summary>
        [Obsolete("子节点需要覆盖")]
        [JsonIgnore]
        public new int? AirportId { get; set; }


        /// <summary>
        /// 空域Id
        /// </summary>
        [JsonProperty("airspaceId")]
        public int? BelongAirspaceId { set; get; }

        /// <summary>
        /// 机场Id
        /// </summary>
        [JsonProperty("airportId")]
        public int? BelongAirportId { set; get; }

        /// <summary>
        /// 国家Id
        /// </summary>
        [JsonProperty("countryId")]
        public int? BelongCountryId { set; get; }

        /// <summary>
        /// 名称
        /// </summary>
        [JsonProperty("airName")]
        public string AirName { set; get; }

        /// <summary>
        /// 关键字
        /// </summary>
        [JsonIgnore]
        public string KeyValue
        {
            // Priority is airport, then airspace, then country, so only the most specific owner
            // ends up in the key. For example, airport 7 with country 3 gives "2|7", and no owner
            // at all gives "-1|-1", the same key as the public tree node.
            get
            {
                if (BelongAirportId != null)
                {
                    return $"2|{BelongAirportId}";   //机场
                }

                if (BelongAirspaceId != null)
                {
                    return $"1|{BelongAirspaceId}"; //空域
                }

                if (BelongCountryId != null)
                {
                    return $"0|{BelongCountryId}"; //国家
                }

                return "-1|-1"; // 公共
            }
        }

        /// <summary>
        /// 添加图层Item
        /// </summary>
        /// <param name="info"></param>
        /// <param name="name"></param>
        /// <param name="seqNo"></param>
        /// <returns></returns>
        public virtual AirspaceLayerInfo Add(string info, string name, int seqNo)
        {
            // The record is new and has nothing to do with the instance it is called on; it is
            // marked StateType.Add with the Default layer type so a later save treats it as an
            // insert.
            var area = new AirspaceLayerInfo()
            {
                SeqNo = seqNo,
                State = StateType.Add,
                LayerType = LayerRelationTypeEnum.Default
            };
            if (!string.IsNullOrEmpty(info))
            {
                // The key is only used when it has exactly two parts; null, empty or malformed
                // keys, and prefixes other than 0, 1 or 2 such as "-1|-1" or "-99|-99", leave
                // every owner id null, so the record is public.
                if (info.Split('|').Length == 2)
                {
                    var tempInfo = info.Split('|');
                    // A failed parse leaves ownerId at 0, so "1|abc" sets BelongAirspaceId to 0
                    // instead of leaving it null.
                    int.TryParse(tempInfo[1], out var ownerId);
                    if (tempInfo[0] == "0")
                    {
                        area.BelongCountryId = ownerId;
                    }
                    else if (tempInfo[0] == "1")
                    {
                        area.BelongAirspaceId = ownerId;
                    }
                    else if (tempInfo[0] == "2")
                    {
                        area.BelongAirportId = ownerId;
                    }
                }
            }

            area.AirName = name;
            return area;
        }

        /// <summary>
        /// 获取图层基础数据
        /// </summary>
        /// <param name="_countryId"></param>
        /// <param name="_airspaceId"></param>
        /// <param name="_airportId"></param>
        /// <param name="types"></param>
        /// <returns></returns>
        public BaseResultEnt GetLayerList(int? _countryId, int? _airspaceId, int? _airportId, List<LayerRelationTypeEnum> types)
        {
            // Enum values are sent as their integer values; a null types list is sent as an empty
            // layerTypeList rather than being left out.
            var _layerTypeList = new List<int>();
            if (types != null)
            {
                foreach (LayerRelationTypeEnum t in types)
                {
                    _layerTypeList.Add((int)t);
                }
            }

            // The condition object serializes to JSON with the keys countryId, airspaceId,
            // airportId and layerTypeList, and a null id is sent as a JSON null.
            dynamic conditionInfo = new System.Dynamic.ExpandoObject();
            conditionInfo.countryId = _countryId;
            conditionInfo.airspaceId = _airspaceId;
            conditionInfo.airportId = _airportId;
            conditionInfo.layerTypeList = _layerTypeList;
            string conditionJson = JsonConvert.SerializeObject(conditionInfo);
            // The read API name is resolved from "AirspaceLayerInfo" and the service result is
            // returned as it is, so callers must check its result flag themselves.
            return HttpResponse<AirspaceLayerInfo>.GetList(ApiNameHelper.GetReadApiName("AirspaceLayerInfo"), conditionJson);
        }


        /// <summary>
        /// 转换为当前图层服务
        /// </summary>
        /// <param name="sources">基础数据</param>
        /// <param name="where">Key</param>
        public static List<AirspaceLayerInfo> GetFilterData(List<AirspaceLayerInfo> sources, string where)
        {
            // All three ids start as null and the filter compares all three, so the owner kinds
            // the key does not name must be null on a record for it to match.
            int? _countryId = null;
            int? _airspaceId = null;
            int? _airportId = null;
            // Example: "1|5" keeps records with BelongAirspaceId 5 and null country and airport
            // ids, so a record with airspace 5 and country 3 is dropped. "-1|-1" matches none of
            // the prefixes, so only public records with all three ids null are kept.
            if (!string.IsNullOrEmpty(where) && where.Split('|').Length == 2)
            {
                string[] tempInfo = where.Split('|');
                int.TryParse(tempInfo[1], out var ownerId);
                if (tempInfo[0] == "0")
                {
                    _countryId = ownerId;
                }
                else if (tempInfo[0] == "1")
                {
                    _airspaceId = ownerId;
                }
                else if (tempInfo[0] == "2")
                {
                    _airportId = ownerId;
                }
                else if (tempInfo[0] == "-99")
                {
                    //所有
                    return sources;
                }
            }
            else
            {
                // A null, empty or malformed key applies no filter and returns sources as it was
                // given, even when it is null.
                return sources;
            }

            // Unlike the unfiltered paths above, a null source list here gives an empty list.
            return sources?.Where(w =>
                    w.BelongCountryId == _countryId
                    && w.BelongAirspaceId == _airspaceId &&
                    w.BelongAirportId == _airportId)
                    .ToList() ??
                new List<AirspaceLayerInfo>();
        }

        /// <summary>
        /// 创建树节点
        /// </summary>
        /// <param name="hasAll"></param>
        /// <returns></returns>
        public static List<TreeNodeDal> GetTreeNodeDal(bool hasAll = false)
        {
            var returnValue = new List<TreeNodeDal>();
            try
            {
                // Countries, airspaces and airports are fetched in three separate calls, and all
                // three must succeed before any node is built.
                var countryList = new CountryInfoModel().GetDataList<CountryInfoModel>();

                var airspaceList = new AirspaceInfoModel().GetDataList<AirspaceInfoModel>();
                var airportList = new Airport().GetDataList<Airport>();

                // If any fetch fails, the result is an empty list without even the public node.
                if (countryList?.ResultFlg == true && airspaceList?.ResultFlg == true &&
                    airportList?.ResultFlg == true)
                {
                    var countrys = countryList.ResultList?.OfType<CountryInfoModel>()?.ToList();
                    var airports = airportList.ResultList?.OfType<Airport>()?.ToList();
                    var airspaces = airspaceList.ResultList?.OfType<AirspaceInfoModel>()?.ToList();

                    // This key is the one GetFilterData reads as "return everything".
                    if (hasAll)
                    {
                        returnValue.Add(new TreeNodeDal()
                        {
                            Tag = null,
                            Text = "所有",
                            Name = "-99|-99"
                        });
                    }

                    // The public node is always present once the data has loaded; it comes first,
                    // or second after the optional "所有" node.
                    returnValue.Add(new TreeNodeDal()
                    {
                        Tag = null,
                        Text = "公共",
                        Name = "-1|-1"
                    });

                    if (countrys?.Count > 0)
                    {
                        foreach (var country in countrys)
                        {
                            // The node Name uses country.Key, but airspaces are matched on
                            // country.CountryId below.
                            var nodes = new TreeNodeDal
                            {
                                Name = $"0|{country.Key}",
                                Text = country.Value,
                                Tag = country
                            };

                            // 空域
                            var _childNodes = new List<TreeNodeDal>()
                            {
                            };

                            // Each top-level airspace (no AirspaceParentId) whose CountryId equals
                            // the country's becomes a child of that country. Deeper levels are
                            // attached through AirspaceParentId.
                            airspaces?.Where(t => t.CountryId == country.CountryId && t.AirspaceParentId == null)?.ToList()?.ForEach(ff =>
                            {
                                var dc = new TreeNodeDal()
                                {
                                    Name = $"1|{ff.Key}",
                                    Text = ff.Value,
                                    Tag = ff
                                };
                                _childNodes.Add(dc);

                                //空域 下面的 机场
                                CreateAirportNodes(airports, dc, ff.AirspaceId);
                                // 递归节点
                                CreateAirspaceNodes(airspaces, airports, dc);
                            });
                            // Child lists are assigned after the ForEach, so a country with no
                            // top-level airspaces still gets an empty list here.
                            nodes.ChildNodes = _childNodes;
                            returnValue.Add(nodes);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return returnValue;
        }

        /// <summary>
        /// 选择空域md
        /// </summary>
        /// <param name="airspaces"></param>
        /// <param name="airports"></param>
        /// <param name="parentNodes"></param>
        private static void CreateAirspaceNodes(List<AirspaceInfoModel> airspaces, List<Airport> airports, TreeNodeDal parentNodes)
        {
            // The parent's Tag is cast to AirspaceInfoModel, so this helper only works for
            // airspace nodes; each airspace whose AirspaceParentId equals the parent's AirspaceId
            // becomes a child node.
            airspaces
                ?.Where(w => w.AirspaceParentId == (parentNodes.Tag as AirspaceInfoModel).AirspaceId)
                ?.ToList()
                ?.ForEach(f =>
                {
                    // The child list is only created when it is still null, so an airspace with no
                    // airports and no sub-airspaces keeps the value it already had.
                    if (parentNodes.ChildNodes == null)
                    {
                        parentNodes.ChildNodes = new List<TreeNodeDal>();
                    }

                    var node = new TreeNodeDal()
                    {
                        Name = $"1|{f.Key}",
                        Text = f.Value,
                        Tag = f
                    };
                    parentNodes.ChildNodes.Add(node);
                    // Airports go first, then deeper sub-airspaces, so under each airspace the
                    // airport nodes come before its child airspaces.
                    CreateAirportNodes(airports, node, f.AirspaceId);
                    //子空域
                    CreateAirspaceChildNodes(airspaces, airports, node, f.AirspaceId);
                });
        }

        /// <summary>
        /// 空域md
        /// </summary>
        /// <param name="airspaces"></param>
        /// <param name="node"></param>
        private static void CreateAirspaceChildNodes(List<AirspaceInfoModel> airspaces, List<Airport> airports, TreeNodeDal node, int? childId)
        {
            // A null id ends the recursion; otherwise it follows AirspaceParentId links one level
            // per call, adding each airspace's airports before its own children.
            if (childId != null)
            {
                airspaces
                    ?.Where(w => w.AirspaceParentId == childId)
                    ?.ToList()
                    ?.ForEach(f =>
                    {
                        //子空域节点
                        var nodes = new TreeNodeDal
                        {
                            Name = $"1|{f.Key}",
                            Text = f.Value,
                            Tag = f
                        };
                        if (node.ChildNodes == null)
                        {
                            node.ChildNodes = new List<TreeNodeDal>();
                        }

                        node.ChildNodes.Add(nodes);

                        CreateAirportNodes(airports, nodes, f.AirspaceId);

                        CreateAirspaceChildNodes(airspaces, airports, nodes, f.AirspaceId);
                    });
            }
        }

        /// <summary>
        /// 机场md
        /// </summary>
        /// <param name="airports"></param>
        /// <param name="parentNodes"></param>
        /// <param name="airspaceId"></param>
        private static void CreateAirportNodes(List<Airport> airports, TreeNodeDal parentNodes, int? airspaceId)
        {
            // Only airports whose AirspaceId equals the given airspace are added, as leaf nodes
            // keyed "2|Key"; airports that belong to no airspace in the tree never appear in it.
            if (airspaceId != null)
            {
                airports?
                    .Where(w => w.AirspaceId == airspaceId)?
                    .ToList()?
                    .ForEach(f =>
                    {
                        if (parentNodes.ChildNodes == null)
                        {
                            parentNodes.ChildNodes = new List<TreeNodeDal>();
                        }

                        var node = new TreeNodeDal()
                        {
                            Name = $"2|{f.Key}",
                            Text = f.Value,
                            Tag = f
                        };
                        parentNodes.ChildNodes.Add(node);
                    });
            }
        }
    }
}
