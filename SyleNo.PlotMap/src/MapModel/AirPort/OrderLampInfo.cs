/*
 * Represents a sequential lamp group on an airport map. It keeps the group's own lamp list and,
 * when shown, rebuilds its ordered light list from the map's matching lamps. Add builds a new
 * group from a sequence flash model by copying each related lamp's attributes, and marks it as
 * added. ModifyToSource applies an add, delete, cancel or modify to the map data's group list and
 * the draw core, calling Init before the shape is appended again. Clone gives a copy with its own
 * cloned lamps, and GetCenter averages the lamp positions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MapCore;
using Newtonsoft.Json;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Model.Light;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    [Description("顺序灯光组")]
    public class OrderLampInfo : OrderLight, IBaseDal, IShape, ICloneable, IRefreshSource
    {
        /// <summary>
        /// Not serialized, so a group read from JSON starts as Normal; Add sets it to Add.
        /// </summary>
        [JsonIgnore]
        public StateType State { get; set; } = StateType.Normal;

        /// <summary>
        /// Backing list for LampInfos; the setter can replace it with null, which is why Init,
        /// Clone and GetCenter check for null.
        /// </summary>
        private List<LampInfo> _lampInfos;

        /// <summary>
        /// A new group starts with an empty lamp list, the sequential lamp group class type and
        /// bOrder 90, and gets its shape id at once.
        /// </summary>
        public OrderLampInfo()
        {
            _lampInfos = new List<LampInfo>();
            classType = ClassifyShapeType.ANAN_ORDER_LAMP_GROUP;
            bOrder = 90;
            InitShapeId();
        }

        [JsonProperty("lampGroupId")]
        public int? LampGroupId { get; set; }

        [JsonProperty("lampInfo")]
        [Description("灯光信息")]
        public List<LampInfo> LampInfos
        {
            get => _lampInfos;
            set => _lampInfos = value;
        }

        /// <summary>
        /// Null while LampGroupId is unset.
        /// </summary>
        [JsonIgnore]
        public string Key => LampGroupId?.ToString();

        [JsonIgnore]
        public string Value => string.Empty;

        public void InitShapeId()
        {
            // The id is set only while it is still 0, so an id already assigned is kept;
            // ModifyToSource deletes the drawn shape by this id.
            if (ShapeID == 0)
                ShapeID = GetHashCode();
        }

        /// <summary>
        /// Rebuilds orderLights from the lamps passed in and sets the group shown, open and not
        /// blinking; location and name of each lamp are shown only when the map contains that
        /// lamp's layer.
        /// </summary>
        public void Init(BaseMapData baseMapData, List<LampInfo> lampInfos)
        {
            // Cleared first, so the repeated calls from Modify and Cancel do not add the same
            // lights twice.
            orderLights?.Clear();
            bShow = true;
            bOpen = true;
            bBlink = false;

            // The group's lamps are taken from the given lamps by LampId, so they are the map's own
            // lamps and a lamp that is not among them (deleted) drops out of the sequence.
            var lamps = _lampInfos?.Select(s => lampInfos?.FirstOrDefault(f => f == s || f.LampId != null && f.LampId == s.LampId)).Where(w => w != null).ToList();
            if (lamps?.Count > 0)
            {
                // The list is created only when at least one lamp matched; with no match it stays
                // empty, or null if it was null.
                if (orderLights == null)
                    orderLights = new List<BaseLight>();

                lamps.ForEach(f =>
                {
                    f.bOpen = true;
                    f.bShow = true;
                    f.UpdateLocationShow(baseMapData.IsContainLayer(f.locationLayer));
                    f.UpdateNameShow(baseMapData.IsContainLayer(f.nameLayer));
                });
                orderLights.AddRange(lamps);
            }
        }

        public virtual object Clone()
        {
            // MemberwiseClone leaves the clone pointing at the same lamp list, so that list is
            // replaced below by per-lamp clones.
            var clone = (OrderLampInfo)MemberwiseClone();
            Copy(clone);

            if (LampInfos != null)
            {
                var clones = new List<LampInfo>();
                LampInfos.ForEach(f =>
                {
                    // A null entry stays null, so positions in the cloned list match the original.
                    clones.Add(f?.Clone<LampInfo>());
                });
                clone.LampInfos = clones;
            }
            return clone;
        }

        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            throw new NotImplementedException();
        }

        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotImplementedException();
        }

        public BaseResultEnt SaveData<T>(T data)
        {
            throw new NotImplementedException();
        }

        public virtual bool Verify(out string msg)
        {
            // Every group passes verification with an empty message.
            msg = "";
            return true;
        }

        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotImplementedException();
        }

        public BaseResultEnt DeleteData(IBaseDal node)
        {
            throw new NotImplementedException();
        }

        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds and returns a new group and leaves this instance unchanged; lamps are copied only
        /// when mapData is AirPortData, otherwise the new group keeps its empty list.
        /// </summary>
        public OrderLampInfo Add(LightSequenceFlashGroupModel lightSequenceFlash, IBaseDal mapData)
        {
            OrderLampInfo orderLampInfo = new OrderLampInfo
            {
                LampGroupId = lightSequenceFlash.LampGroupId,
                bOpen = true,
                bFresh = true,
                bShow = true
            };
            if (mapData is AirPortData airPortData)
            {
                var lampInfos = new List<LampInfo>();

                lightSequenceFlash.LampGroupRelations?.ForEach(f =>
                {
                    var lamp = new LampInfo();
                    var lampInfo = f.LampInfo;
                    lamp.LampId = f.LampId;
                    lamp.AirportNo = lampInfo?.AirportNo;
                    lamp.LampName = lampInfo?.LampName;
                    lamp.FlashFlag = LightType.OrderLight;
                    lamp.AirportId = airPortData.AirportId;
                    lamp.LampGroupId = lampInfo?.LampGroupId;
                    // The flag's text is parsed as a BoolType name or number; a missing or empty
                    // flag becomes "0".
                    lamp.AutoBootFlag = (BoolType)Enum.Parse(typeof(BoolType), !string.IsNullOrEmpty(lampInfo?.AutoBootFlag?.ToString()) ? lampInfo?.AutoBootFlag?.ToString() : "0");
                    lamp.FlashDuration = lampInfo?.FlashDuration;
                    lamp.OpenColor = lampInfo?.OpenColor;
                    lamp.CloseColor = lampInfo?.CloseColor;
                    lamp.NameColor = lampInfo?.NameColor;
                    // The icon color is taken from the open color.
                    lamp.IconColor = lampInfo?.OpenColor;
                    // A layer object is always created, even when the source has no layer, in
                    // which case its id and name are null.
                    lamp.LabelLayer = new BaseLayer { LayerId = lampInfo?.NameLayer?.LayerId, LayerName = lampInfo?.NameLayer?.LayerName };
                    lamp.PositionLayer = new BaseLayer { LayerId = lampInfo?.LocationLayer?.LayerId, LayerName = lampInfo?.LocationLayer?.LayerName };
                    lamp.LampAttributeInfos = new List<LampAttributeInfo>();

                    lamp.FirstLevel = lampInfo?.FirstLevel;
                    lamp.SecondLevel = lampInfo?.SecondLevel;
                    lamp.ThirdLevel = lampInfo?.ThirdLevel;
                    lamp.FourthLevel = lampInfo?.FourthLevel;
                    lamp.FifthLevel = lampInfo?.FifthLevel;
                    lamp.VisionType = lampInfo?.VisionType;
                    lamp.PointX = lampInfo?.PointX;
                    lamp.PointY = lampInfo?.PointY;
                    lamp.PointZ = lampInfo?.PointZ;
                    if (lampInfo != null)
                    {
                        // Writes the new lamp's hash code back onto the source lamp, linking the
                        // source record to the lamp made from it.
                        lampInfo.HashCode = lamp.GetHashCode();
                    }

                    lampInfos.Add(lamp);
                });
                orderLampInfo.LampInfos = lampInfos;
            }

            // Marked Add so that cancelling the add removes the group rather than redrawing it.
            orderLampInfo.State = StateType.Add;
            return orderLampInfo;
        }

        public void ModifyToSource<T>(T source, StateType state, OperateType operate, MapCore.DrawCore dc)
        {
            // Does nothing unless the source is airport map data.
            if (source != null && source is AirPortData)
            {
                var mapData = source as AirPortData;
                // Key is the group id, so an unsaved group matches the first group that has no id
                // yet.
                var selfLamp = mapData.OrderLampInfos?.Where(w => w.Key == Key).FirstOrDefault();
                switch (operate)
                {
                    case OperateType.Add:
                        // The group joins the map's list before Init, then is drawn and selected.
                        mapData.OrderLampInfos.Add(this);
                        Init(mapData, LampInfos);
                        dc.AppendShape(new List<BaseShape>() { this });
                        UpdateSelect(true, true);
                        UpdateShapeSelect(true);
                        break;
                    case OperateType.Delete:
                        // Removes the group from the map's list and deletes its drawn shape by
                        // ShapeID.
                        mapData.OrderLampInfos?.Remove(this);
                        dc.DeleteShape(ShapeID);
                        break;
                    case OperateType.Cancel:
                        // Cancelling a pending add drops the group; any other cancel redraws it
                        // from its current lamps.
                        if (state == StateType.Add)
                        {
                            mapData.OrderLampInfos?.Remove(this);
                            dc.DeleteShape(ShapeID);
                        }
                        else
                        {
                            dc.DeleteShape(ShapeID);
                            Init(mapData, LampInfos);
                            dc.AppendShape(new List<BaseShape>() { this });
                            UpdateSelect(true, true);
                            UpdateShapeSelect(true);
                        }
                        break;
                    case OperateType.Modify:
                        // The old shape is deleted before Init and append, so the group is drawn
                        // once with its updated lamps.
                        dc.DeleteShape(ShapeID);
                        Init(mapData, LampInfos);
                        dc.AppendShape(new List<BaseShape>() { this });
                        UpdateSelect(true, true);
                        UpdateShapeSelect(true);
                        break;
                }
            }
        }

        public override BasePoint GetCenter()
        {
            if (LampInfos?.Count > 0)
            {
                //返回灯光组中所有灯光的平均中心点作为灯光组的中心点
                double x = 0;
                double y = 0;
                for (int i = 0; i < LampInfos.Count; i++)
                {
                    x += LampInfos[i]?.PointX ?? 0;
                    y += LampInfos[i]?.PointY ?? 0;
                }
                // Null lamps and missing coordinates add 0 yet still count in the divisor: lamps
                // at (0,0), (2,4) and one null give (2/3, 4/3), about (0.667, 1.333). A null or
                // empty list returns null.
                x = x / LampInfos.Count;
                y = y / LampInfos.Count;

                return new BasePoint(x, y);
            }

            return null;
        }
    }
}
