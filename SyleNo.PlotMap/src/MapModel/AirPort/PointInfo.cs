/*
 * Represents one airport map point and keeps it in step with the airport's in-memory point list,
 * the drawing surface and the HTTP services that store points. The two Add methods build new,
 * unattached points in the Add state and name them "NewPoint{n}" from GetMaxId; ModifyToSource
 * later puts a point into AirPortData.PointInfos and onto the DrawCore, or takes it out again.
 * Save and delete calls read the ApiNameAttribute on the object's type to find the service name
 * and the primary key. The static FiterPoint overloads return the points that no road, or no line,
 * refers to.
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
using SyleNo.Common.Http;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// Members are serialized only where they carry JsonProperty. DeleteData uses PrimaryKey
    /// "pointId" as the JSON field name.
    /// </summary>
    [Serializable]
    [JsonObjectAttribute(MemberSerialization.OptIn)]
    [Description("点数据")]
    [ApiNameAttribute(DefaultApiName = "PointInfo", SaveApiName = "PointInfo", DeleteApiName = "PointInfo", PrimaryKey = "pointId")]
    public class PointInfo : BasePointInfo, IRefreshSource
    {
        /// <summary>
        /// Each instance sets bOrder to 70 after the base constructor has run.
        /// </summary>
        public PointInfo()
            : base() { this.bOrder = 70; }

        /// <summary>
        /// The getter is fixed to AirportPoint and is kept out of JSON.
        /// </summary>
        [JsonIgnore]
        public override PointClassifyType PointClassify
        {
            get { return PointClassifyType.AirportPoint; }
        }

        /// <summary>
        /// New points default to 2, but ShouldSerializeType below keeps this value out of any JSON
        /// that is written.
        /// </summary>
        [Description("0:普通灯 1:中线灯 2:普通点")]
        [JsonProperty("type")]
        public int? Type { get; set; } = 2;

        [Description("交叉点权限集合")]
        [JsonProperty("operateAuthorityIds")]
        public List<int> OperateAuthorityIds { get; set; }

        [Description("交叉点权限集合名称")]
        [JsonProperty("operateAuthorityNames")]
        public String OperateAuthorityName { get; set; }

        /// <summary>
        /// Json.NET calls this by naming convention. Because it returns false, "type" is never
        /// written on serialization, although it can still be read when deserializing.
        /// </summary>
        public bool ShouldSerializeType()
        {
            return false;
        }
        /// <summary>
        /// 在机场数据中创建一个新的点信息
        /// </summary>
        /// <param name="mapData">机场数据对象</param>
        /// <returns>新的点信息,不是机场数据时返回null</returns>
        public PointInfo Add(IBaseDal mapData)
        {
            // Any other kind of map data returns null. A missing AirportId becomes -1 and a
            // missing StandardHeight becomes 0.
            if (mapData is AirPortData airPort)
            {
                // The name is worked out before the new point exists in PointInfos, so GetMaxId
                // does not count the point itself.
                var newPoint = new PointInfo()
                {
                    PointName = string.Format("NewPoint{0}", GetMaxId(airPort)),
                    AirportId = airPort.AirportId ?? -1,
                    CreateDate = DateTime.Now,
                    State = StateType.Add,
                    PointX = 0,
                    PointY = 0,
                    PointZ = airPort.StandardHeight ?? 0
                };
                // 通过x、y坐标求纬度、经度
                newPoint.ConverteToLatAndLon();
                //判断层级,设置默认层级
                airPort.SetDeafaultLayerInfo(newPoint);
                // The point goes back to the caller without being added to airPort.PointInfos.
                // Adding it is left to ModifyToSource with OperateType.Add.
                return newPoint;
            }
            return null;
        }

        /// <summary>
        /// 获取新点名称使用的最大ID
        /// </summary>
        private int GetMaxId(AirPortData airPortData)
        {
            // An airport that is null or has no points gives 1, so the first point is named
            // NewPoint1.
            var iMaxId = 1;
            if (airPortData?.PointInfos?.Count > 0)
            {
                // Only saved points, those with a non-null PointId, take part in the name scan.
                var savedPointInfos = airPortData.PointInfos.Where(w => w.PointId != null);
                int maxPointId = 0;
                if (savedPointInfos != null && savedPointInfos.Count() > 0)
                {
                    // The maximum is taken only when at least one saved name starts with
                    // "NewPoint", ignoring case. It is then taken over every saved point, and a
                    // name that does not parse after "NEWPOINT" is removed counts as 0. For
                    // example, NewPoint3, NewPoint7 and Gate1 give 7, while a saved point whose
                    // whole name is "12" would give 12.
                    if (savedPointInfos.Where(w => w.PointName.ToUpper().StartsWith("NewPoint".ToUpper())).Any())
                        maxPointId = savedPointInfos.Max(m =>
                        {
                            int pnId = 0;
                            int.TryParse(m.PointName.ToUpper().Replace("NewPoint".ToUpper(), ""), out pnId);
                            return pnId;
                        });
                };

                // Unsaved added points are counted on top of that maximum. For example, max 7 with
                // two points in the Add state gives 7 + 2 + 1 = 10.
                var unSavecount = airPortData.PointInfos.Where(w => w.State == StateType.Add).Count();
                iMaxId = maxPointId + unSavecount + 1;
            }
            return iMaxId;
        }

        /// <summary>
        /// Places one new point at distance distancd from start, in the direction angle. When
        /// direction is 2 it also places a second point on the opposite side, so the result holds
        /// one or two points.
        /// </summary>
        public override List<BasePointInfo> Add(BaseMapData map, IBaseDal pointType, BasePointInfo start, double angle, double distancd, int direction)
        {
            var airPort = map as AirPortData;
            List<PointInfo> pointInfos = new List<PointInfo>();
            var coor = new Coordinate(start.PointX, start.PointY);
            // GetMaxId is called only once. The second point therefore takes iMaxId + 1, since
            // neither new point is in the list yet.
            var iMaxId = GetMaxId(airPort);

            Coordinate newCoordinate = CoordinateHelper.CalNextCoordinateByAngle(coor, angle, distancd);
            var newPoint = new PointInfo()
            {
                PointName = string.Format("NewPoint{0}", iMaxId),
                PointX = newCoordinate.X,
                PointY = newCoordinate.Y,
                PointZ = airPort.StandardHeight ?? 0,
                AirportId = airPort.AirportId ?? -1,
                CreateDate = DateTime.Now,
                State = StateType.Add
            };

            // The point-type relation is set up before the coordinates are turned into latitude
            // and longitude.
            newPoint.InitPointType(pointType, map);
            newPoint.ConverteToLatAndLon();
            pointInfos.Add(newPoint);
            PointInfo point2 = null;

            //如果是十字型
            if (direction == 2)
            {
                //计算角度
                angle = 180 + angle;
                // Adding 180 turns the direction around, for example 30 becomes 210, so the second
                // point mirrors the first through start. This overwrites the angle parameter.
                newCoordinate = CoordinateHelper.CalNextCoordinateByAngle(coor, angle, distancd);
                point2 = new PointInfo()
                {
                    PointName = string.Format("NewPoint{0}", iMaxId + 1),
                    PointX = newCoordinate.X,
                    PointY = newCoordinate.Y,
                    PointZ = airPort.StandardHeight ?? 0,
                    AirportId = airPort.AirportId ?? -1,
                    CreateDate = DateTime.Now,
                    State = StateType.Add
                };
                //添加类型关系
                point2.InitPointType(pointType, map);
                point2.ConverteToLatAndLon();
                pointInfos.Add(point2);
            }
            // The typed list is recast so it matches the base signature.
            return pointInfos.Cast<BasePointInfo>().ToList();
        }

        /// <summary>
        /// Deletes several points in one request. Results and errors come back in BaseResultEnt,
        /// and exceptions are caught and turned into ResultMsg.
        /// </summary>
        public override BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            BaseResultEnt result = new BaseResultEnt();
            List<int> listPoints = new List<int>();
            try
            {
                if (objs?.Count > 0)
                {
                    // The API attribute is read from the type of the first object only. The same
                    // delete service is then used for the whole list.
                    var attrs = objs[0].GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
                    if (attrs.Length > 0)
                    {
                        foreach (var obj in objs)
                        {
                            int iKey = 0;
                            // A key that does not parse, or parses to 0, is skipped silently.
                            int.TryParse(obj.Key, out iKey);
                            if (iKey != 0)
                            {
                                listPoints.Add(iKey);
                            };
                        }
                        var attr = attrs[0] as ApiNameAttribute;
                        // The ExpandoObject serializes as {"datas":[...]}, for example
                        // {"datas":[4,9]}.
                        dynamic datas = new System.Dynamic.ExpandoObject();
                        datas.datas = listPoints;
                        string json = JsonConvert.SerializeObject(datas);
                        //请求删除
                        string msg;
                        // Delete reports success as its return value and hands back the server
                        // message through msg.
                        result.ResultFlg = HttpResponse<IBaseDal>.Delete(ApiNameHelper.GetDeleteApiName(attr.DeleteApiName), json, out msg);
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
        /// <summary>
        /// No service is called here. On success the airport's in-memory PointInfos is returned.
        /// ResultFlg stays false when param is not MapParamsDal or holds no AirPortData.
        /// </summary>
        public override BaseResultEnt GetDataList<T>(IBaseDal param)
        {
            BaseResultEnt result = new BaseResultEnt() { ResultFlg = false };
            MapParamsDal mapParam = param as MapParamsDal;
            if (mapParam != null && param != null)
            {
                var airPort = mapParam.MapData as AirPortData;
                if (airPort != null)
                {
                    result.ResultFlg = true;
                    result.ResultList = airPort.PointInfos;
                }
            }
            return result;
        }
        /// <summary>
        /// When SaveApiName is null it falls back to DefaultApiName. The attribute is looked up on
        /// obj's type, while the instance sent to Update is this.
        /// </summary>
        public override BaseResultEnt SaveData<T>(T obj)
        {
            BaseResultEnt result = new BaseResultEnt();
            var attrs = obj.GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
            if (attrs.Length > 0)
            {
                var attr = attrs[0] as ApiNameAttribute;
                return HttpResponse<PointInfo>.Update(ApiNameHelper.GetSaveApiName(attr.SaveApiName ?? attr.DefaultApiName), this);
            }
            result.ResultMsg = "没有配置服务接口!";
            return result;
        }
        /// <summary>
        /// Uses the fixed service key "BatchPointInfo". A null or empty input, or a name that
        /// cannot be resolved, returns a message without calling any service.
        /// </summary>
        public override BaseResultEnt BatchSaveData(IEnumerable<BasePointInfo> pointInfos)
        {
            BaseResultEnt result = new BaseResultEnt();
            if (pointInfos != null && pointInfos.Count() > 0)
            {
                var apiName = ApiNameHelper.GetSaveApiName("BatchPointInfo");
                if (!string.IsNullOrEmpty(apiName))
                {
                    // Cast<PointInfo> throws InvalidCastException once it reaches an element that
                    // is not a PointInfo.
                    return HttpResponse<PointInfo>.UpdateList(apiName, pointInfos.Cast<PointInfo>());
                }
                result.ResultMsg = "没有配置服务接口!";
            }
            else
            {
                result.ResultMsg = "没有需要保存的数据!";
            }
            return result;
        }

        public override BaseResultEnt DeleteData(IBaseDal obj)
        {
            BaseResultEnt result = new BaseResultEnt();
            try
            {
                result = new BaseResultEnt();
                var attrs = obj.GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
                if (attrs.Length > 0)
                {
                    var attr = attrs[0] as ApiNameAttribute;
                    // The key is put in without quotes, so Key "15" produces {"pointId":15}.
                    String json = "{\"" + attr.PrimaryKey + "\":" + obj.Key + "}";
                    //请求删除
                    string msg;
                    result.ResultFlg = HttpResponse<IBaseDal>.Delete(ApiNameHelper.GetDeleteApiName(attr.DeleteApiName), json, out msg);
                    result.ResultMsg = msg;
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
        /// Applies an edit to the airport data and the drawing. Add appends the point to
        /// PointInfos, draws its shape and selects it. Delete removes both the point and the shape.
        /// Cancel does the same only for a point still in the Add state, which undoes a creation.
        /// Any other combination does nothing.
        /// </summary>
        public override void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
        {
            if (source != null && source is AirPortData)
            {
                AirPortData airport = source as AirPortData;
                var point = airport.PointInfos.Where(w => w.Key == this.Key).FirstOrDefault();
                if (operate == OperateType.Add)
                {
                    airport.PointInfos.Add(this);
                    dc.AppendShape(new List<BaseShape>() { this });
                    this.UpdateSelect(true);
                    this.UpdateShapeSelect(true);
                }
                else if (operate == OperateType.Delete)
                {
                    airport.PointInfos.Remove(this);
                    dc.DeleteShape(this.ShapeID);
                }
                else if (operate == OperateType.Cancel && state == StateType.Add)
                {
                    airport.PointInfos.Remove(this);
                    dc.DeleteShape(this.ShapeID);
                }
            }
        }

        /// <summary>
        /// 获取场面灯的列表信息
        /// </summary>
        /// <param name="airportid">机场编码</param>
        public BaseResultEnt GetDataLampPoints(int airportid)
        {
            // Builds the request body by concatenation, for example {"airportid":3}.
            var arg = "{\"airportid\":" + airportid.ToString() + "}";
            return HttpResponse<PointInfo>.GetModel(ApiNameHelper.GetReadApiName("LampPointInfo"), arg);
        }

        /// <summary>
        /// The point itself serves as its own info object.
        /// </summary>
        public override Object GetPointOrRoadInfo()
        {
            return this;
        }

        /// <summary>
        /// MemberwiseClone only makes a shallow copy. Copy is then called, and both layers are
        /// cloned on their own so the copy does not share LabelLayer or PositionLayer objects with
        /// this one. A null layer stays null.
        /// </summary>
        public override Object Clone()
        {
            var pointInfo = (PointInfo)this.MemberwiseClone();
            this.Copy(pointInfo);
            pointInfo.LabelLayer = this.LabelLayer?.Clone<BaseLayer>();
            pointInfo.PositionLayer = this.PositionLayer?.Clone<BaseLayer>();
            return pointInfo;
        }

        /// <summary>
        /// 过滤掉已被道面使用的点
        /// </summary>
        public static List<PointInfo> FiterPoint(IEnumerable<RoadInfo> roadInfos, IEnumerable<PointInfo> pointInfos)
        {
            List<PointInfo> fiterPoints = new List<PointInfo>();
            fiterPoints.AddRange(pointInfos.Where(w => w.State != StateType.Delete).ToList());
            //剔除已有道面的点
            if (fiterPoints != null && fiterPoints.Count() > 0 && roadInfos != null && roadInfos.Count() > 0)
            {
                foreach (var road in roadInfos)
                {
                    if (road.RoadPoints != null && road.RoadPoints.Count > 0)
                        road.RoadPoints.ForEach(f =>
                        {
                            if (f.Point != null)
                            {
                                // Matching is by PointId alone, and int? equality treats two nulls
                                // as equal. Each road point removes at most one matching point.
                                var removePoint = fiterPoints.Where(w => w.PointId == f.Point.PointId).FirstOrDefault();
                                if (removePoint != null)
                                {
                                    fiterPoints.Remove(removePoint);
                                }
                            }
                        });
                }
            }

            return fiterPoints;
        }

        /// <summary>
        /// Unlike the road overload, points in the Delete state are kept here. A point is dropped
        /// when any line uses it as its start or end.
        /// </summary>
        public static List<PointInfo> FiterPoint(IEnumerable<LineInfo> lineInfos, IEnumerable<PointInfo> pointInfos)
        {
            List<PointInfo> fiterPoints = new List<PointInfo>();
            fiterPoints.AddRange(pointInfos.ToList());
            //剔除已被线使用的点
            if (fiterPoints != null && fiterPoints.Count() > 0 && lineInfos != null && lineInfos.Count() > 0)
            {
                foreach (var line in lineInfos)
                {
                    if (line.StartPoint != null)
                    {
                        var removePoint = fiterPoints.Where(w => w.PointId == line.StartPoint.PointId).FirstOrDefault();
                        if (removePoint != null)
                        {
                            fiterPoints.Remove(removePoint);
                        }
                    }
                    if (line.EndPoint != null)
                    {
                        // The start and end are checked separately, so a line whose start and end
                        // share one PointId can remove two entries with that id.
                        var removePoint = fiterPoints.Where(w => w.PointId == line.EndPoint.PointId).FirstOrDefault();
                        if (removePoint != null)
                        {
                            fiterPoints.Remove(removePoint);
                        }
                    }

                }
            }

            return fiterPoints;
        }

    }
}
