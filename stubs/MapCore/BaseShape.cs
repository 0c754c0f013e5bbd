// Stand-in for the MapCore renderer: the common base of every shape. It keeps the state the map
// model sets and does the plain geometry (centre, nearest point, move, copy); nothing is painted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace MapCore
{
    /// <summary>
    /// 图形基类
    /// </summary>
    public class BaseShape : BaseEntity
    {
        /// <summary>
        /// 图形ID,0 为未设置
        /// </summary>
        public int ShapeID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 图形颜色(ARGB)
        /// </summary>
        public int ShapeColor { get; set; }

        /// <summary>
        /// 名称颜色(ARGB)
        /// </summary>
        public int ShapeNameColor { get; set; }

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool bShow { get; set; } = true;

        /// <summary>
        /// 是否显示名称
        /// </summary>
        public bool bShowName { get; set; } = true;

        /// <summary>
        /// 是否锁定
        /// </summary>
        public bool bLock { get; set; }

        /// <summary>
        /// 是否刷新
        /// </summary>
        public bool bFresh { get; set; }

        /// <summary>
        /// 是否空域图形
        /// </summary>
        public bool bAirspace { get; set; }

        /// <summary>
        /// 是否可修改
        /// </summary>
        public bool canModify { get; set; }

        /// <summary>
        /// 显示顺序,大者在上
        /// </summary>
        public int bOrder { get; set; }

        /// <summary>
        /// 图形分类
        /// </summary>
        public ClassifyShapeType classType { get; set; }

        /// <summary>
        /// 位置图层
        /// </summary>
        public LayerInfo locationLayer { get; set; } = new LayerInfo();

        /// <summary>
        /// 名称图层
        /// </summary>
        public LayerInfo nameLayer { get; set; } = new LayerInfo();

        /// <summary>
        /// 图标路径
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool bSelect { get; set; }

        /// <summary>
        /// 是否编辑中
        /// </summary>
        public bool bEdit { get; set; }

        /// <summary>
        /// 是否图形选中
        /// </summary>
        public bool bShapeSelect { get; set; }

        /// <summary>
        /// 位置改变事件
        /// </summary>
        public event EventHandler LocationChangeEvent;

        /// <summary>
        /// 触发位置改变事件
        /// </summary>
        public virtual void OnLocationChange()
        {
            LocationChangeEvent?.Invoke(this, EventArgs.Empty);
        }

        #region 子图形与控制点

        /// <summary>
        /// 子图形
        /// </summary>
        internal virtual IEnumerable<BaseShape> ChildShapes()
        {
            return Enumerable.Empty<BaseShape>();
        }

        /// <summary>
        /// 定位图形的点,每个点对象只出现一次
        /// </summary>
        internal IEnumerable<BasePoint> DistinctPoints()
        {
            return OwnPoints().Where(w => w != null).Distinct(SameObject.Instance);
        }

        /// <summary>
        /// 定位图形的点,默认取子图形的点
        /// </summary>
        internal virtual IEnumerable<BasePoint> OwnPoints()
        {
            return ChildShapes().Where(w => w != null).SelectMany(s => s.OwnPoints());
        }

        private sealed class SameObject : IEqualityComparer<BasePoint>
        {
            public static readonly SameObject Instance = new SameObject();

            public bool Equals(BasePoint x, BasePoint y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(BasePoint obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }

        #endregion

        #region 几何

        /// <summary>
        /// 中心点:图形各点外接矩形的中心,无点时为 null
        /// </summary>
        public virtual BasePoint GetCenter()
        {
            var points = DistinctPoints().ToList();
            if (points.Count == 0)
            {
                return null;
            }
            return new BasePoint((points.Min(m => m.X) + points.Max(m => m.X)) / 2, (points.Min(m => m.Y) + points.Max(m => m.Y)) / 2);
        }

        /// <summary>
        /// 图形上离 pt 最近的点;有子图形时取子图形中最近者,否则取最近的定位点
        /// </summary>
        public virtual BasePoint GetApproach(BasePoint pt)
        {
            if (pt == null)
            {
                return null;
            }
            var children = ChildShapes().Where(w => w != null).ToList();
            var candidates = children.Count > 0
                ? children.Select(s => s.GetApproach(pt))
                : DistinctPoints().Select(s => new BasePoint(s.X, s.Y));
            return candidates.Where(w => w != null).OrderBy(o => Distance(o, pt)).FirstOrDefault();
        }

        internal static double Distance(BasePoint a, BasePoint b)
        {
            return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }

        /// <summary>
        /// 移动:沿 direction 方向(度,自 X 轴逆时针)移动 distance * scale
        /// </summary>
        public virtual void Move(double distance, double direction, double scale)
        {
            double radian = direction * Math.PI / 180;
            double dx = distance * scale * Math.Cos(radian);
            double dy = distance * scale * Math.Sin(radian);
            foreach (var point in DistinctPoints().ToList())
            {
                point.X += dx;
                point.Y += dy;
            }
            OnLocationChange();
        }

        #endregion

        #region 状态更新

        /// <summary>
        /// 更新选中状态
        /// </summary>
        public virtual void UpdateSelect(bool flag, bool isEditing = false)
        {
            bSelect = flag;
            bEdit = isEditing;
        }

        /// <summary>
        /// 更新图形选中状态
        /// </summary>
        public virtual void UpdateShapeSelect(bool flag = true)
        {
            bShapeSelect = flag;
        }

        /// <summary>
        /// 更新位置显示,子图形随之
        /// </summary>
        public virtual void UpdateLocationShow(bool flag)
        {
            bShow = flag;
            foreach (var child in ChildShapes().Where(w => w != null))
            {
                child.UpdateLocationShow(flag);
            }
        }

        /// <summary>
        /// 更新名称显示,子图形随之
        /// </summary>
        public virtual void UpdateNameShow(bool flag)
        {
            bShowName = flag;
            foreach (var child in ChildShapes().Where(w => w != null))
            {
                child.UpdateNameShow(flag);
            }
        }

        /// <summary>
        /// 更新名称
        /// </summary>
        public virtual void UpdateName(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// 更新图形颜色,flag 为 true 时子图形随之
        /// </summary>
        public virtual void UpdateShapeColor(int color, bool flag = true)
        {
            ShapeColor = color;
            if (flag)
            {
                foreach (var child in ChildShapes().Where(w => w != null))
                {
                    child.UpdateShapeColor(color, true);
                }
            }
        }

        /// <summary>
        /// 更新名称颜色,flag 为 true 时子图形随之
        /// </summary>
        public virtual void UpdateNameShapeColor(int color, bool flag = true)
        {
            ShapeNameColor = color;
            if (flag)
            {
                foreach (var child in ChildShapes().Where(w => w != null))
                {
                    child.UpdateNameShapeColor(color, true);
                }
            }
        }

        #endregion

        #region 复制

        /// <summary>
        /// 复制出同类型的图形;点、图层和子图形列表各自复制。flag 为 true 时保留图形ID,否则取新ID
        /// </summary>
        public BaseShape Copy(bool flag)
        {
            var copy = (BaseShape)MemberwiseClone();
            copy.LocationChangeEvent = null;
            CopyState(copy, flag);
            if (!flag)
            {
                copy.ShapeID = copy.GetHashCode();
            }
            return copy;
        }

        /// <summary>
        /// 把本图形的状态复制到 target;点、图层和子图形列表各自复制
        /// </summary>
        public void Copy(BaseShape target)
        {
            CopyState(target, true);
        }

        private void CopyState(BaseShape target, bool keepId)
        {
            for (var type = GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                if (type.Assembly != typeof(BaseShape).Assembly || !type.IsInstanceOfType(target))
                {
                    continue;
                }
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }
                    field.SetValue(target, CopyValue(field.GetValue(this), keepId));
                }
            }
        }

        /// <summary>
        /// 点、图层和图形列表复制;其余(包括对其他图形的引用)原样保留
        /// </summary>
        private static object CopyValue(object value, bool keepId)
        {
            if (value is BasePoint point)
            {
                return point.Copy(keepId);
            }
            if (value is LayerInfo layer)
            {
                return layer.Copy();
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                bool shapes = typeof(BaseShape).IsAssignableFrom(value.GetType().GetGenericArguments()[0]);
                foreach (var item in list)
                {
                    copy.Add(shapes && item is BaseShape shape ? shape.Copy(keepId) : item);
                }
                return copy;
            }
            return value;
        }

        #endregion
    }
}
