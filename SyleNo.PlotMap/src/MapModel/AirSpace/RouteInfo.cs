/*
 * The base airspace route: a UnionShape whose child shapes in ListShapes are drawn on the map, and
 * which is also serialized to JSON. String colour properties convert to and from the integer
 * ShapeColor and ShapeNameColor. Assigning the two layer properties copies their id and name into
 * the inherited locationLayer and nameLayer, then turns position or label display on or off.
 * Subclasses override InitPoint to rebuild ListShapes from point data, and Clone to deep-copy
 * their own extra objects. The IBaseDal members are present only to satisfy the interface.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 空域航线
    /// </summary>
    [Serializable]
    [System.ComponentModel.Description("空域航线信息表")]
    public class RouteInfo : UnionShape, IBaseDal, ICloneable
    {
        /// <summary>
        /// This is the backing field for RouteId. Its setter has the side effect of calling
        /// InitShapeId, so the field cannot be an auto-property.
        /// </summary>
        private int? routeId;

        /// <summary>
        /// These values are set before any subclass constructor runs. A subclass can therefore
        /// override ShapeColor, as ProcedureWaitInfo and TrafficPatternInfo do.
        /// </summary>
        public RouteInfo() : base()
        {
            ShapeColor = ColorHelper.ColorToInt(System.Drawing.Color.Blue);
            InitShapeId();
            bLock = false;
            bAirspace = true;
            classType = ClassifyShapeType.Route;
        }

        /// <summary>
        /// Key and Value are virtual, so a subclass can use a different key/display pair. Both are
        /// JSON-ignored because they are derived from RouteId and RouteName.
        /// </summary>
        [JsonIgnore]
        public virtual string Key => RouteId?.ToString();

        [JsonIgnore]
        public virtual string Value => RouteName;        

        /// <summary>
        /// 主键ID
        /// </summary>
        [System.ComponentModel.Description("routeId")]
        [JsonProperty(propertyName: "routeId")]
        public int? RouteId
        {
            get
            {
                return routeId;
            }
            set
            {
                // Assigning an id, including during deserialization, calls InitShapeId. That call
                // only sets ShapeID if it is still 0, so an existing ShapeID is kept.
                routeId = value;
                InitShapeId();
            }
        }

        /// <summary>
        /// 名称
        /// </summary>      
        [System.ComponentModel.Description("名称")]
        [JsonProperty(propertyName: "routeName")]
        public string RouteName { get; set; }
        /// <summary>
        /// 静态目标图标
        /// </summary>      
        [System.ComponentModel.Description("图标")]
        [JsonProperty(propertyName: "routeIconUrl")]
        public string RouteIconUrl { get; set; }

        /// <summary>
        /// 名称颜色
        /// </summary>      
        [System.ComponentModel.Description("文字颜色")]
        [JsonProperty(propertyName: "routeNameColor")]
        public string NameColor
        {
            get
            {
                // The string form is always derived from the integer ShapeNameColor, so reading
                // then writing the property round-trips through the colour helper.
                return ColorHelper.IntToStringColor(ShapeNameColor);
            }
            set
            {
                // A null or empty colour string falls back to Silver instead of being passed to
                // the converter.
                if (string.IsNullOrEmpty(value))
                {
                    ShapeNameColor = ColorHelper.ColorToInt(System.Drawing.Color.Silver);
                    return;
                }
                ShapeNameColor = ColorHelper.ColorToInt(value);
            }

        }

        /// <summary>
        /// 位置颜色
        /// </summary>      
        [System.ComponentModel.Description("位置颜色")]
        [JsonProperty(propertyName: "routeColor")]
        public string LineColor
        {
            get
            {
                return ColorHelper.IntToStringColor(ShapeColor);
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ShapeColor = ColorHelper.ColorToInt(System.Drawing.Color.Silver);
                    return;
                }
                ShapeColor = ColorHelper.ColorToInt(value);
            }

        }

        /// <summary>
        /// 位置图层
        /// </summary>
        [System.ComponentModel.Description("位置图层")]
        [JsonProperty(propertyName: "locationLayerResponse")]
        public BaseLayer PositionLayer
        {
            // The getter returns the stored layer object, while drawing uses the separately kept
            // locationLayer id and name.
            get { return _positionLayer; }
            set
            {
                _positionLayer = value;
                if (value != null)
                {
                    // A layer with a null LayerId is recorded as id -1, which the next check
                    // treats as no layer.
                    locationLayer.LayerID = value.LayerId ?? -1;
                    locationLayer.LayerName = value.LayerName;
                }
                // A null value skips the copy above, so the previous locationLayer id still
                // decides visibility. For example, id 7 gives UpdateLocationShow(true), and id -1
                // or a null layer gives false.
                var flag = (locationLayer?.LayerID ?? -1) != -1;
                UpdateLocationShow(flag);
            }
        }
        private BaseLayer _positionLayer;

        /// <summary>
        /// 文字图层
        /// </summary>
        [System.ComponentModel.Description("文字图层")]
        [JsonProperty(propertyName: "nameLayerResponse")]
        public BaseLayer LabelLayer
        {
            get { return _labelLayer; }
            set
            {
                _labelLayer = value;
                if (value != null)
                {
                    // Any non-null label layer forces bShowName on before the id check. The check
                    // can then still hide names when the layer id is -1.
                    bShowName = true;
                    nameLayer.LayerID = value.LayerId ?? -1;
                    nameLayer.LayerName = value.LayerName;
                }
                var flag = (nameLayer?.LayerID ?? -1) != -1;
                UpdateNameShow(flag);
            }
        }
        private BaseLayer _labelLayer;

        /// <summary>
        /// 航线类型
        /// </summary>
        [System.ComponentModel.Description("航线类型")]
        [JsonProperty(propertyName: "routeType")]
        public AirRountType? RouteType { get; set; } = AirRountType.BoundInfo;

        /// <summary>
        /// 修改状态
        /// </summary>
        [System.ComponentModel.Description("修改状态")]
        [JsonProperty(propertyName: "state")]
        public StateType State { get; set; } = StateType.Update;

        #region 方法
        /// <summary>
        /// 初始节点
        /// </summary>
        /// <param name="pointInfos">点集合</param>
        /// <param name="name"></param>
        /// <param name="color"></param>
        /// <param name="nameColor"></param>
        public virtual void InitPoint(IEnumerable<BasePointInfo> pointInfos, string name, int color, int nameColor)
        {

        }        

        /// <summary>
        /// 获取最近点
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public override BasePoint GetApproach(BasePoint pt)
        {
            // GetApproach starts from double.MaxValue so that the first non-null child result
            // always becomes the current nearest point.
            BasePoint nearestPt = null;
            double minDistance = double.MaxValue;
            if (ListShapes?.Count > 0)
            {
                foreach (var bg in ListShapes)
                {
                   // Each child shape gives its own nearest point. For example, children at
                   // distances 30 and 12 from pt leave the one at 12 as the result.
                   var pt1 = bg.GetApproach(pt);
                    if (pt1 != null)
                    {
                        double dis = CoordinateHelper.GetDistance(pt1.X, pt1.Y, pt.X, pt.Y);
                        if (minDistance > dis)
                        {
                            nearestPt = pt1;
                            minDistance = dis;
                        }
                    }
                }
                // If there are shapes but every child returned null, the result is null, not the
                // base approach.
                return nearestPt;
            }
            // The base implementation is used only when ListShapes is null or empty.
            return base.GetApproach(pt);
        }

        /// <summary>
        /// 更新位置显示
        /// </summary>
        /// <param name="flag"></param>
        public override void UpdateLocationShow(bool flag)
        {
            base.UpdateLocationShow(flag);
        }

        public override void UpdateNameShow(bool flag)
        {
            base.UpdateNameShow(flag);
        }

        /// <summary>
        /// 初始节点
        /// </summary>
        /// <param name="baseMapData">数据集</param>
        /// <param name="pointInfos">点集合</param>
        /// <param name="name"></param>
        /// <param name="color"></param>
        /// <param name="nameColor"></param>
        public virtual void InitPoint(BaseMapData baseMapData, IEnumerable<BasePointInfo> pointInfos, string name, int color, int nameColor)
        {
            // Each layer's visibility depends on whether the map data set contains that layer.
            // ProcedureWaitInfo's override skips this step, while TrafficPatternInfo's override
            // applies only the position part.
            UpdateLocationShow(baseMapData.IsContainLayer(locationLayer));
            UpdateNameShow(baseMapData.IsContainLayer(nameLayer));
        }

        /// <summary>
        /// 初始化ID
        /// </summary>
        public void InitShapeId()
        {
            // ShapeID is assigned once, on the first call that finds it 0. Later calls from the
            // constructor or the id setters keep the existing value.
            if (ShapeID == 0)
            {
                ShapeID = GetHashCode();
            }
        }

        /// <summary>
        /// 设置位置显示
        /// </summary>
        /// <param name="flag"></param>
        public void SetShowPosion(bool flag)
        {
            // SetShowPosion and SetShowLabel change only the child shapes' flags, not this route's
            // own flags, and they do nothing when there are no children.
            if (ListShapes != null && ListShapes.Count > 0)
            {
                ListShapes.ForEach(f => f.bShow = flag);
            }
        }

        /// <summary>
        /// 设置名称显示
        /// </summary>
        /// <param name="flag"></param>
        public void SetShowLabel(bool flag)
        {
            if (ListShapes != null && ListShapes.Count > 0)
            {
                ListShapes.ForEach(f => f.bShowName = flag);
            }
        }

        /// <summary>
        /// 保存前数据验证
        /// </summary>
        /// <returns></returns>
        public virtual bool Verify(out string msg)
        {
            // The default accepts every route with an empty message. A subclass can override this
            // to reject data before it is saved.
            msg = "";
            return true;
        }

        #endregion

        #region IBaseDal接口实现
        /// <summary>
        /// Every IBaseDal operation on a route throws NotSupportedException, so any call made
        /// through the interface fails.
        /// </summary>
        public BaseResultEnt DeleteData(IBaseDal node)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            throw new NotSupportedException();
        }
        public BaseResultEnt SaveData<T>(T data)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region ICloneable接口实现
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // MemberwiseClone shares every reference field, so both layers are replaced with
            // clones below.
            var data = (RouteInfo)MemberwiseClone();
            Copy(data);
            // A null layer stays null in the clone.
            data.LabelLayer = LabelLayer.Clone<BaseLayer>();
            // The assignment goes through the PositionLayer setter, which copies the cloned
            // layer's id into the clone's locationLayer and reruns UpdateLocationShow.
            data.PositionLayer = PositionLayer.Clone<BaseLayer>();
            return data;
        }
        #endregion
    }
}
