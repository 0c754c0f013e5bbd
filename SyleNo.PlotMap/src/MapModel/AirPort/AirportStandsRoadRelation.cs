/*
 * Models the link between an airport stand and a road, drawn on the map as the stand's guide line.
 * The relation has no geometry of its own: InitPoint finds the matching road in a supplied list,
 * copies that road's shapes into ListShapes, and then recolours and renames them. Setting
 * LineColor or PositionLayer pushes the new colour or the layer id and name to the shapes already
 * in ListShapes, so a later InitPoint replaces shapes that were updated earlier. Setting the
 * relation id gives it a ShapeID if it has none yet, and Clone gives the copy its own layer and
 * road objects.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// 停机位辅助线关系表
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    [Serializable]
    [Description("停机位辅助线关系表")]
    public class AirportStandsRoadRelation : UnionShape, IBaseDal
    {
        /// <summary>
        /// 修改状态
        /// </summary>
        [JsonProperty("state")]
        [Description("修改状态")]
        public new StateType State { get; set; } = StateType.Normal;

        /// <summary>
        /// The relation id as text, or null while the id is unset.
        /// </summary>
        [JsonIgnore]
        public string Key => AirportStandsRoadRelationId?.ToString();
        [JsonIgnore]
        public string Value { get; }

        /// <summary>
        /// 关系表
        /// </summary>
        private int? _airportStandsRoadRelationId;
        /// <summary>
        /// Setting the id also runs InitShapeId, but that only fills a ShapeID that is still 0, so
        /// changing the id later keeps the earlier ShapeID.
        /// </summary>
        [JsonProperty("airportStandsRoadRelationId")]
        public int? AirportStandsRoadRelationId { get => _airportStandsRoadRelationId; set { _airportStandsRoadRelationId = value; InitShapeId(); } }
        /// <summary>
        /// 机场ID
        /// </summary>
        [JsonProperty("airportId")]
        [Description("机场ID")]
        public int? AirportId { get; set; }
        /// <summary>
        /// 机位ID
        /// </summary>
        [JsonProperty("airportStandsId")]
        [Description("停机位ID")]
        public int? AirportStandsId { get; set; }
        /// <summary>
        /// 直线颜色
        /// </summary>
        [JsonProperty("lineColor")]
        [Description("辅助线颜色")]
        public new string LineColor { get => ColorHelper.IntToStringColor(ShapeColor); set { if (string.IsNullOrEmpty(value)) { ShapeColor = ColorHelper.ColorToInt(System.Drawing.Color.Silver); } else { ShapeColor = ColorHelper.ColorToInt(value); } ListShapes?.ForEach(f => { f.UpdateShapeColor(ShapeColor, false); }); } }
        /// <summary>
        /// 图层
        /// </summary>
        private BaseLayer _positionLayer;
        /// <summary>
        /// Keeps the layer object and mirrors its id and name into the base locationLayer, which is
        /// what the child shapes and the visibility checks in InitPoint use.
        /// </summary>
        [JsonProperty("locationLayer")]
        [Description("位置图层")]
        public new BaseLayer PositionLayer
        {
            get => _positionLayer;
            set
            {
                _positionLayer = value;
                // A null layer leaves locationLayer unchanged, but the loop below still copies its
                // current id and name onto the shapes.
                if (value != null)
                {
                    // A layer with no id is recorded as layer 0.
                    locationLayer.LayerID = value.LayerId.GetValueOrDefault();
                    locationLayer.LayerName = value.LayerName;
                }
                // Only shapes present at this moment are updated; shapes built later by InitPoint
                // are not given these values here.
                ListShapes?.ForEach(f =>
                {
                    f.locationLayer.LayerID = locationLayer.LayerID;
                    f.locationLayer.LayerName = locationLayer.LayerName;
                });
            }
        }

        /// <summary>
        /// 道路对象
        /// </summary>
        [JsonProperty("roadInfo")]
        [Description("道路名称")]
        public RoadInfo RoadInfo { get; set; }

        /// <summary>
        /// New relations start yellow and unlocked; Add then replaces the colour through LineColor,
        /// where an empty colour becomes silver.
        /// </summary>
        public AirportStandsRoadRelation()
        {
            ShapeColor = ColorHelper.ColorToInt(System.Drawing.Color.Yellow);
            bLock = false;
            // Gives a fresh instance a non-zero ShapeID from its hash code unless the base already
            // set one.
            InitShapeId();
        }

        public void InitShapeId()
        {
            // A ShapeID that is already non-zero is never overwritten, whichever caller runs this.
            if (ShapeID == 0)
            {
                ShapeID = GetHashCode();
            }
        }
        /// <summary>
        /// 添加新的辅助线
        /// </summary>
        /// <param name="standsInfo"></param>
        /// <returns></returns>
        public AirportStandsRoadRelation Add(AirportStandsInfo standsInfo)
        {
            // Builds a separate relation marked Add from the stand's airport, stand, layer and
            // colour; this instance is not changed and no road is linked yet.
            return new AirportStandsRoadRelation()
            {
                AirportId = standsInfo.AirportId,
                AirportStandsId = standsInfo.AirportStandsId,
                State = StateType.Add,
                PositionLayer = standsInfo.PositionLayer,
                LineColor = standsInfo.LineColor,
            };
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public new object Clone()
        {
            // MemberwiseClone alone would leave the clone sharing the original's layer and road
            // objects; the base Copy is then applied to the clone.
            var clone = (AirportStandsRoadRelation)MemberwiseClone();
            Copy((BaseShape)clone);
            // Assigning through the setter also writes the cloned layer's id and name into the
            // clone's locationLayer and into any shapes the clone holds at this point.
            clone.PositionLayer = this.PositionLayer?.Clone<BaseLayer>();
            clone.RoadInfo = this.RoadInfo?.Clone<RoadInfo>();
            return clone;
        }

        /// <summary>
        /// 从后台获得数据列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// 获得单个数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotImplementedException();
        }
        public BaseResultEnt SaveData<T>(T data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 必填信息
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool Verify(out string msg)
        {
            // Every relation passes, with an empty message, unless a subclass overrides this.
            msg = "";
            return true;
        }
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public BaseResultEnt DeleteData(IBaseDal node)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 删除列表数据
        /// </summary>
        /// <param name="objs"></param>
        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Rebuilds the drawn shapes from the current road list. For example, if RoadId 5 appears
        /// once marked Delete and once marked Normal, the Normal entry is picked and its shapes are
        /// copied. Each copied shape gets the given name, line colour and name colour. Location and
        /// name visibility then follow whether baseMapData contains this relation's layers. With no
        /// RoadInfo, only the clear happens.
        /// </summary>
        public void InitPoint(BaseMapData baseMapData, IEnumerable<RoadInfo> roadInfos, string name, int color, int nameColor)
        {
            // Cleared before the road check, so a relation without a road ends with no shapes.
            ListShapes?.Clear();
            if (RoadInfo is { })
            {
                //重新赋道路对象
                var roadInfo = roadInfos.Where(w => RoadInfo is { } && w.State != StateType.Delete
                                                                            && w.RoadId == RoadInfo.RoadId).FirstOrDefault();
                // The first road with the same RoadId that is not marked Delete becomes the linked
                // road instance.
                if (roadInfo is { })
                {
                    RoadInfo = roadInfo;
                }
                else
                {
                    // A road that was deleted or is absent from the list unlinks the relation, and
                    // ListShapes then ends up null on the next line.
                    RoadInfo = null;
                }
                // Shapes are taken from a copy of the road rather than the road itself; when
                // RoadInfo is null, the null-conditional chain yields null.
                ListShapes = ((RoadInfo)((BaseShape)RoadInfo)?.Copy(false))?.ListShapes;
                // These values override whatever colour LineColor set earlier.
                ListShapes?.ForEach(f => 
                {
                    f.name = name;
                    f.UpdateShapeColor(color, false);
                    f.UpdateNameShapeColor(nameColor, false);
                });
                ((BaseShape)this).UpdateLocationShow(baseMapData.IsContainLayer(locationLayer));
                ((BaseShape)this).UpdateNameShow(baseMapData.IsContainLayer(nameLayer));
            }
        }
    }
}
