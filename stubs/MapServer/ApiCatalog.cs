// Stand-in for the map data server: the API names the map model uses, each bound to a table and
// its primary key, and the composite reads, which are assembled from the same tables.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SyleNo.MapServer
{
    /// <summary>
    /// 接口名 → 表、主键；read/save/delete 三类请求的处理
    /// </summary>
    public class ApiCatalog
    {
        /// <summary>
        /// 一张表及其主键（JSON 字段名）
        /// </summary>
        private class Entity
        {
            public string Table;
            public string PrimaryKey;

            /// <summary>
            /// 每个用户一条记录的表：不带主键的保存替换这些字段相同的记录
            /// </summary>
            public string[] OwnerKeys;
        }

        private readonly TableStore _store;
        private readonly Dictionary<string, Entity> _entities = new Dictionary<string, Entity>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Func<JObject, JToken>> _composites = new Dictionary<string, Func<JObject, JToken>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> _restores = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ApiCatalog(TableStore store)
        {
            _store = store;

            // 机场
            Add("AirportInfo", "airportId");
            Add("PointInfo", "pointId", "LampPointInfo", "BatchPointInfo");
            Add("DatumPoint", "pointId");
            Add("LineInfo", "lineId");
            Add("RoadInfo", "roadId");
            Add("AirportStandsInfo", "airportStandsId");
            Add("AuxiliaryInfo", "id");
            Add("RunwayConfig", "runwayId", "RunwayConfigRelObj");
            Add("TowerInfo", "towerId");
            Add("LampInfo", "lampId", "LampInfoSingle");
            Add("LampLineInfo", "lampLineId");
            Add("OrderLampInfo", "lampGroupId");
            Add("VehicleParkInfo", "vehicleParkId", "ReadSimpleVehicleParkInfo");
            Add("MapOperate", "airportId");
            Add("PointTypeInfo", "pointTypeId");
            Add("DgPointInfo", "id", "SaveOrUpdateDrawPointInfo", "DeleteDrawPoint");
            Add("DgPlane", "id", "SaveOrUpdateDrawLineMap", "DeleteDrawLineMap");
            Add("ShpLayerOperate", "airportId");
            Add("LightType", "lampTypeId");
            Add("LooseImpediment", "otherMotionId");

            // 图层
            Add("LayerInfo", "layerId", "BatchLayerInfo");
            Add("AirspaceLayerInfo", "layerId");
            Add("SwichLayersInfo", "id");
            _entities["SwichLayersInfo"].OwnerKeys = new[] { "userType", "userId" };
            Add("MenuLayerBehavior", "id");

            // 空域
            Add("CountryInfo", "countryId");
            Add("AirspaceInfo", "airspaceId");
            Add("AirSpacePointInfo", "airspacePointId");
            Add("AirspaceLineInfo", "airspaceLineId", "AirspaceLineInfoModel");
            Add("AirspaceMapInfoModel", "mapId");
            Add("ExtensionLineInfoModel", "extensionLineId");
            Add("ExtensionLineSideInfoItem", "extensionLineSideId");
            Add("AirRoute", "routeId");
            Add("AlertMode", "alarmModeId");
            Add("MacrocmdManager", "macroCommandId");
            Add("UnitOfMeasurement", "unitTypeId");
            Add("UnitStatusInfo", "unitStatusId", "UnitTypeDetailInfo");
            Add("BusinessInfo", "businessId");

            _restores["RestorePublicPointTypeInfo"] = "PointTypeInfo";
            _restores["RestoreMacrocmdManager"] = "MacrocmdManager";

            _composites["AirportGroundMultiple"] = ReadAirportGround;
            _composites["AirportAirspaceMultiple"] = ReadAirportAirspace;
            _composites["DgMap"] = ReadDgMap;
            _composites["PointCollection"] = ReadPointCollection;
        }

        private void Add(string table, string primaryKey, params string[] otherNames)
        {
            var entity = new Entity { Table = table, PrimaryKey = primaryKey };
            _entities[table] = entity;
            foreach (string name in otherNames)
            {
                _entities[name] = entity;
            }
        }

        /// <summary>
        /// 处理一次调用：verb 为 read/save/delete，name 为接口名
        /// </summary>
        public JObject Call(string verb, string name, JToken body)
        {
            JObject where = body as JObject ?? new JObject();
            Func<JObject, JToken> composite;
            if (verb == "read" && _composites.TryGetValue(name, out composite))
            {
                return Ok(composite(where), "");
            }
            string restore;
            if (verb == "save" && _restores.TryGetValue(name, out restore))
            {
                return Ok(null, "restored " + _store.Restore(restore, where));
            }
            Entity entity;
            if (!_entities.TryGetValue(name, out entity))
            {
                return Fail("unknown api: " + verb + "/" + name);
            }
            switch (verb)
            {
                case "read":
                    return Ok(new JArray(_store.Find(entity.Table, where)), "");
                case "save":
                    return Save(entity, body);
                case "delete":
                    return Delete(entity, body);
                default:
                    return Fail("unknown verb: " + verb);
            }
        }

        /// <summary>
        /// 客户端 StateType 的取值：查询（未修改）与删除
        /// </summary>
        private const string StateNormal = "0", StateDelete = "3";

        private JObject Save(Entity entity, JToken body)
        {
            if (body is JArray list)
            {
                var saved = new JArray(list.OfType<JObject>().Select(s => SaveOne(entity, s)).Where(w => w != null).ToList());
                return Ok(saved, "saved " + saved.Count);
            }
            if (body is JObject record)
            {
                return Ok(SaveOne(entity, record), "saved");
            }
            return Fail("save needs a JSON object or array");
        }

        /// <summary>
        /// 状态为删除的记录被删除；其余记录去掉状态为删除的子项，状态改为未修改后存入
        /// </summary>
        private JObject SaveOne(Entity entity, JObject record)
        {
            if (State(record) == StateDelete)
            {
                string id = TableStore.Text(record[entity.PrimaryKey]);
                _store.Delete(entity.Table, r => id != null && TableStore.Text(r[entity.PrimaryKey]) == id);
                return null;
            }
            foreach (JObject child in record.Descendants().OfType<JObject>().Where(w => w.Parent is JArray && State(w) == StateDelete).ToList())
            {
                child.Remove();
            }
            foreach (JProperty state in record.DescendantsAndSelf().OfType<JProperty>().Where(IsState).ToList())
            {
                state.Value = int.Parse(StateNormal);
            }
            if (entity.OwnerKeys != null && TableStore.Text(record[entity.PrimaryKey]) == null
                && entity.OwnerKeys.All(a => TableStore.Text(record[a]) != null))
            {
                var owner = new JObject(entity.OwnerKeys.Select(s => new JProperty(s, record[s])));
                record[entity.PrimaryKey] = _store.Find(entity.Table, owner).FirstOrDefault()?[entity.PrimaryKey];
            }
            return _store.Save(entity.Table, entity.PrimaryKey, record);
        }

        private static string State(JObject record)
        {
            return TableStore.Text(record.Properties().FirstOrDefault(IsState)?.Value);
        }

        private static bool IsState(JProperty property)
        {
            return string.Equals(property.Name, "state", StringComparison.OrdinalIgnoreCase) && property.Value.Type == JTokenType.Integer;
        }

        /// <summary>
        /// 删除：{"datas":[主键...]}、[{条件}...] 或 {条件}（如 {"主键":值}）
        /// </summary>
        private JObject Delete(Entity entity, JToken body)
        {
            int count;
            JArray datas = (body as JObject)?["datas"] as JArray;
            if (datas != null)
            {
                var ids = new HashSet<string>(datas.Select(TableStore.Text).Where(w => w != null));
                count = _store.Delete(entity.Table, r => ids.Contains(TableStore.Text(r[entity.PrimaryKey])));
            }
            else if (body is JArray list)
            {
                var wheres = list.OfType<JObject>().ToList();
                count = _store.Delete(entity.Table, r => wheres.Any(w => TableStore.Matches(r, w, false, true)));
            }
            else if (body is JObject where && where.Properties().Any())
            {
                count = _store.Delete(entity.Table, r => TableStore.Matches(r, where, false, true));
            }
            else
            {
                return Fail("delete needs a key");
            }
            return Ok(null, "deleted " + count);
        }

        #region 组合查询

        /// <summary>
        /// 机场地面图：各要素表中属于该机场的记录
        /// </summary>
        private JToken ReadAirportGround(JObject body)
        {
            var where = new JObject { ["airportId"] = body["airportId"] };
            JObject airport = _store.Find("AirportInfo", where).FirstOrDefault();
            var map = new JObject
            {
                ["airportNo"] = airport?["airportNo"],
                ["stdHeight"] = airport?["stdHeight"],
                ["datumPoint"] = Records("DatumPoint", where),
                ["LayerInfo"] = Records("LayerInfo", where),
                ["pointInfo"] = Records("PointInfo", where),
                ["lineInfo"] = Records("LineInfo", where),
                ["roadInfo"] = Records("RoadInfo", where),
                ["towerInfo"] = Records("TowerInfo", where),
                ["airportStandsInfo"] = Records("AirportStandsInfo", where),
                ["vehicleParkInfo"] = Records("VehicleParkInfo", where),
                ["runwayConfig"] = Records("RunwayConfig", where),
                ["auxiliaryInfo"] = Records("AuxiliaryInfo", where),
                ["generateLampInfo"] = Records("LampInfo", where),
                ["flashLampInfo"] = Records("OrderLampInfo", where),
                ["lampLineInfo"] = Records("LampLineInfo", where),
                ["extensionLineInfo"] = Records("ExtensionLineInfoModel", where),
                ["surfaceInfo"] = new JArray(Records("DgPlane", where).Where(w => TableStore.Text(w["surfaceType"]) == "2")),
            };
            RefreshPoints(map);
            return map;
        }

        /// <summary>
        /// 空域图：带 airspaceId 的表按空域过滤，其余表全部给出
        /// </summary>
        private JToken ReadAirportAirspace(JObject body)
        {
            var where = new JObject { ["airspaceId"] = body["airspaceId"] };
            JObject airspace = _store.Find("AirspaceInfo", where).FirstOrDefault();
            return new JObject
            {
                ["airportNo"] = airspace?["airportNo"],
                ["stdHeight"] = airspace?["stdHeight"],
                ["datumPoint"] = Records("DatumPoint", where, true),
                ["LayerInfo"] = Records("AirspaceLayerInfo", where, true),
                ["airspacePointInfoResponseList"] = Records("AirSpacePointInfo", where, true),
                ["airspaceLineInfoResponseList"] = Records("AirspaceLineInfo", where, true),
                ["airspaceMapInfoResponseList"] = Records("AirspaceMapInfoModel", where, true),
                ["extensionLineInfo"] = Records("ExtensionLineInfoModel", where, true),
            };
        }

        /// <summary>
        /// 鸟瞰图：该机场的画点与 surfaceType 不为 2 的画面
        /// </summary>
        private JToken ReadDgMap(JObject body)
        {
            var where = new JObject { ["airportId"] = body["airportId"] };
            return new JObject
            {
                ["pointInfo"] = Records("DgPointInfo", where),
                ["lineInfo"] = new JArray(Records("DgPlane", where).Where(w => TableStore.Text(w["surfaceType"]) != "2")),
            };
        }

        /// <summary>
        /// 点集合：全部空域点与（该机场的）机场点
        /// </summary>
        private JToken ReadPointCollection(JObject body)
        {
            var where = new JObject { ["airportId"] = body["airportId"] };
            return new JObject
            {
                ["airspacePointInfo"] = Records("AirSpacePointInfo", new JObject()),
                ["pointInfo"] = Records("PointInfo", where),
            };
        }

        private JArray Records(string table, JObject where, bool lenient = false)
        {
            return new JArray(_store.Find(table, where, lenient).Select(s => s.DeepClone()));
        }

        /// <summary>
        /// 要素中嵌套的点（带 pointId 与 pointName 的对象）取点表中的当前记录
        /// </summary>
        private void RefreshPoints(JObject map)
        {
            Dictionary<string, JObject> points = _store.Table("PointInfo").OfType<JObject>()
                .Where(w => TableStore.Text(w["pointId"]) != null)
                .GroupBy(g => TableStore.Text(g["pointId"])).ToDictionary(k => k.Key, v => v.First());
            foreach (JArray list in map.Properties().Where(w => w.Name != "pointInfo" && w.Name != "datumPoint").Select(s => s.Value).OfType<JArray>())
            {
                foreach (JObject nested in list.Descendants().OfType<JObject>().ToList())
                {
                    JObject point;
                    string id = TableStore.Text(nested["pointId"]);
                    if (id != null && nested["pointName"] != null && points.TryGetValue(id, out point))
                    {
                        nested.Replace(point.DeepClone());
                    }
                }
            }
        }

        #endregion

        public static JObject Ok(JToken data, string msg)
        {
            return new JObject { ["resultFlg"] = true, ["resultMsg"] = msg, ["resultData"] = data };
        }

        public static JObject Fail(string msg)
        {
            return new JObject { ["resultFlg"] = false, ["resultMsg"] = msg, ["resultData"] = null };
        }
    }
}
