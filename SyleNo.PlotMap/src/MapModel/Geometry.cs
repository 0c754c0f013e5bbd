/*
 * Provides the vector geometry read from shapefiles: a double-precision bounding box, a common
 * base class, points, single-ring polygons, polylines and their multi-part collections, plus a
 * line symbol. Each shape keeps a bounding box, which is computed from its parts when the
 * constructor gets none. ConvertToPrj builds a new shape by pushing the container's
 * CoordinateSystem down onto each part and converting every ShpPointD through GdalHelper. The
 * collections convert their boxes corner by corner, while single polylines and polygons recompute
 * theirs from the converted points. Clone, where present, copies coordinates and boxes but not
 * CoordinateSystem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using SyleNo.Common.Common;
using SyleNo.Common.Common.Helper;
using ProjNet.CoordinateSystems;
using SyleNo.Common;

namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// 矩形
    /// </summary>
    public class RectangleD
    {
        /// <summary>
        /// The four bounds are set only by the constructors and have no setters, so a box changes
        /// only by building a new one.
        /// </summary>
        private double _MinX;
        private double _MaxX;
        private double _MinY;
        private double _MaxY;

        public RectangleD()
        {
            _MinX = 0;
            _MaxX = 0;
            _MinY = 0;
            _MaxY = 0;
        }
        /// <summary>
        /// Arguments come in the order minX, maxX, minY, maxY rather than as two corners, and
        /// nothing checks that each min is below its max.
        /// </summary>
        public RectangleD(double minX, double maxX, double minY, double maxY)
        {
            _MinX = minX;
            _MaxX = maxX;
            _MinY = minY;
            _MaxY = maxY;
        }

        /// <summary>
        /// Treats location as the min corner: location (2,3) with width 4 and height 1 gives X 2..6
        /// and Y 3..4. A negative width or height leaves Max below Min.
        /// </summary>
        public RectangleD(PointF location, double width, double height)
        {
            _MinX = location.X;
            _MinY = location.Y;
            _MaxX = location.X + width;
            _MaxY = location.Y + height;
        }

        public double MinX
        {
            get { return _MinX; }
        }
        public double MaxX
        {
            get { return _MaxX; }
        }

        public double MinY
        {
            get { return _MinY; }
        }

        public double MaxY
        {
            get { return _MaxY; }
        }

        /// <summary>
        /// Width and Height are plain differences, so they are negative for an inverted box such as
        /// EmptyMBR.
        /// </summary>
        public double Width
        {
            get { return _MaxX - _MinX; }
        }

        public double Height
        {
            get { return _MaxY - _MinY; }
        }

        /// <summary>
        /// Converts only the two stored corners, from coordinateSystem when given, and keeps the
        /// first as min and the second as max.
        /// </summary>
        public RectangleD ConvertToPrj(CoordinateSystem coordinateSystem = null)
        {
            var minPoint = (ShpPointD)new ShpPointD(this.MinX, this.MinY) { CoordinateSystem = coordinateSystem }.ConvertToPrj();
            var maxPoint = (ShpPointD)new ShpPointD(this.MaxX, this.MaxY) { CoordinateSystem = coordinateSystem }.ConvertToPrj();

            return new RectangleD(minPoint.X, maxPoint.X, minPoint.Y, maxPoint.Y);
        }


        public RectangleD Clone()
        {
            return new RectangleD(this._MinX, this._MaxX, this._MinY, this._MaxY);
        }

        /// <summary>
        /// Returns the union box, and a null operand yields a copy of the other. For example, X
        /// 0..2, Y 0..1 plus X 1..5, Y -1..0 gives X 0..5, Y -1..1.
        /// </summary>
        public static RectangleD operator +(RectangleD a, RectangleD b)
        {
            //正常不可能为空
            if (a == null && b == null)
                return null;
            if (a == null)
                return b.Clone();
            if (b == null)
                return a.Clone();
            return new RectangleD(Math.Min(a.MinX, b.MinX), Math.Max(a.MaxX, b.MaxX),
                Math.Min(a.MinY, b.MinY), Math.Max(a.MaxY, b.MaxY));
        }

        public static RectangleD EmptyMBR
        {
            // The inverted bounds work as an identity for +: Math.Min(double.MaxValue, x) is x and
            // Math.Max(double.MinValue, x) is x, so EmptyMBR + r has r's bounds. A new instance is
            // built on every read.
            get { return new RectangleD(double.MaxValue, double.MinValue, double.MaxValue, double.MinValue); }
        }
    }

    /// <summary>
    /// The base versions give a null MBR and make ConvertToPrj return the same instance unchanged,
    /// so each shape overrides both.
    /// </summary>
    public abstract class ShpGeometry
    {
        /// <summary>
        /// 最小包围矩形
        /// </summary>
        public virtual RectangleD MBR { get; }

        public virtual CoordinateSystem CoordinateSystem
        {
            get;set;
        }

        public virtual ShpGeometry ConvertToPrj()
        {
            return this;
        }
    }

    public class ShpMultiPointD : ShpGeometry, ICloneable
    {
        private List<ShpPointD> _points;
        private RectangleD _MBR;

        /// <summary>
        ///点序列
        /// </summary>
        public List<ShpPointD> Points
        {
            get { return _points; }
            set { _points = value; }
        }

        /// <summary>
        /// 最小包围矩形
        /// </summary>
        public override RectangleD MBR
        {
            get { return _MBR; }
        }

        /// <summary>
        /// 点数目
        /// </summary>
        public int Count
        {
            // Count is 0 when Points is null, but ConvertToPrj and Clone still iterate Points and
            // need it set.
            get { return _points?.Count ?? 0; }
        }


        public override CoordinateSystem CoordinateSystem
        {
            get;set;
        }

        #region 构造函数
        /// <summary>
        /// With no MBR given, the box is the union of the point boxes, so points must be non-null.
        /// An empty list leaves the same inverted bounds as EmptyMBR.
        /// </summary>
        public ShpMultiPointD(List<ShpPointD> points, RectangleD MBR = null)
        {
            _points = points;
            if (MBR != null)
            {
                _MBR = MBR;
            }
            else
            {
                double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
                foreach (ShpPointD p in points)
                {
                    var PMBR = p.MBR;
                    if (PMBR.MinX < minX)
                        minX = PMBR.MinX;
                    if (PMBR.MinY < minY)
                        minY = PMBR.MinY;
                    if (PMBR.MaxX > maxX)
                        maxX = PMBR.MaxX;
                    if (PMBR.MaxY > maxY)
                        maxY = PMBR.MaxY;
                }
                _MBR = new RectangleD(minX, maxX, minY, maxY);
            }
        }
        #endregion 构造函数

        /// <summary>
        /// 转换为投影
        /// </summary>
        /// <returns></returns>
        public override ShpGeometry ConvertToPrj()
        {
            // Each point takes this collection's CoordinateSystem before converting. The box is
            // converted corner by corner, not recomputed from the converted points.
            var points = new List<ShpPointD>();
            foreach (var e in this.Points)
            {
                e.CoordinateSystem = this.CoordinateSystem;
                points.Add((ShpPointD)e.ConvertToPrj());
            }

            // The new collection's CoordinateSystem stays null, and the source points keep the
            // CoordinateSystem assigned in the loop.
            return new ShpMultiPointD(points, MBR.ConvertToPrj(CoordinateSystem));
        }

        /// <summary>
        /// 获取制定位置点
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ShpPointD GetPoint(int index)
        {
            // Indexes the live list; an index outside 0..Count-1 throws
            // ArgumentOutOfRangeException.
            return _points[index];
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            // Clear leaves an all-zero box at the origin rather than EmptyMBR, so the cleared box
            // still spans (0,0) when combined through +.
            _points = new List<ShpPointD>();
            _MBR = new RectangleD();
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            List<ShpPointD> pointList = new List<ShpPointD>();
            foreach (var p in _points)
            {
                // ShpPointD.Clone copies only X and Y, so the copied points and the new collection
                // carry no CoordinateSystem. The box is copied, not recomputed.
                pointList.Add((ShpPointD)p.Clone());
            }

            return new ShpMultiPointD(pointList, _MBR.Clone());
        }
    }

    public class ShpMultiPolygon : ShpGeometry, ICloneable
    {
        private List<ShpPolygon> _Polygons;
        private RectangleD _MBR;
        #region 属性
        /// <summary>
        /// 多边形序列
        /// </summary>
        public List<ShpPolygon> Polygons
        {
            get { return _Polygons; }
            set { _Polygons = value; }
        }

        /// <summary>
        /// 记录数 
        /// </summary>
        public int Count
        {
            get { return _Polygons?.Count ?? 0; }
        }

        /// <summary>
        /// 最小包围矩形
        /// </summary>
        public override RectangleD MBR
        {
            get { return _MBR; }
        }

        public override CoordinateSystem CoordinateSystem
        {
            get;set;
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// needRefreash decides whether each polygon's IsIsland is recomputed from its ring
        /// direction. polygons must be non-null whenever needRefreash is true or no MBR is passed.
        /// </summary>
        public ShpMultiPolygon(List<ShpPolygon> polygons, RectangleD MBR = null, bool needRefreash = true)
        {
            //图形的轮廓和孔洞的计算
            _Polygons = polygons;

            if (needRefreash)
            {

                foreach (var e in polygons)
                {
                    e.RefreshIslandState();
                }
            }

            if (MBR != null)
            {
                _MBR = MBR;
            }
            else
            {
                double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
                foreach (ShpPolygon p in polygons)
                {
                    var PMBR = p.MBR;
                    if (PMBR.MinX < minX)
                        minX = PMBR.MinX;
                    if (PMBR.MinY < minY)
                        minY = PMBR.MinY;
                    if (PMBR.MaxX > maxX)
                        maxX = PMBR.MaxX;
                    if (PMBR.MaxY > maxY)
                        maxY = PMBR.MaxY;
                }
                _MBR = new RectangleD(minX, maxX, minY, maxY);
            }
        }
        #endregion 

        /// <summary>
        /// 转换为投影后函数
        /// </summary>
        /// <returns></returns>
        public override ShpGeometry ConvertToPrj()
        {
            var polygons = new List<ShpPolygon>();
            foreach (var e in this.Polygons)
            {
                e.CoordinateSystem = this.CoordinateSystem;
                // Each converted polygon is rebuilt with its source box converted corner by
                // corner, replacing the box that ShpPolygon.ConvertToPrj computed from the
                // projected points. IsIsland is recomputed by the constructor call that follows.
                polygons.Add(new ShpPolygon(((ShpPolygon) e.ConvertToPrj()).Points, e.MBR.ConvertToPrj(CoordinateSystem)));
            }

            return new ShpMultiPolygon(polygons, MBR.ConvertToPrj(CoordinateSystem), true);
        }

        /// <summary>
        /// 获取制定位置的多边形
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ShpPolygon GetPolygon(int index)
        {
            return _Polygons[index];
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            _Polygons = new List<ShpPolygon>();
            _MBR = new RectangleD();
        }

        /// <summary>
        /// 克隆数据（深复制）
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            List<ShpPolygon> polygons = new List<ShpPolygon>();
            foreach (var p in _Polygons)
            {
                polygons.Add((ShpPolygon)p.Clone());
            }

            // false skips the ring-direction pass because ShpPolygon.Clone already copies
            // IsIsland.
            return new ShpMultiPolygon(polygons, _MBR.Clone(), false);
        }
    }

    public class ShpPointD : ShpGeometry, ICloneable
    {
        private double _X;
        private double _Y;

        public double X
        {
            get { return _X; }
            set { _X = value; }
        }

        public double Y
        {
            get { return _Y; }
            set { _Y = value; }
        }

        public override RectangleD MBR
        {
            // A zero-size box at the point, built anew on each read.
            get { return new RectangleD(_X, _X, _Y, _Y); }
        }

        public override CoordinateSystem CoordinateSystem
        {
            get; set;
        }

        #region 构造函数
        /// <summary>
        /// The parameterless constructor leaves the point at (0,0).
        /// </summary>
        public ShpPointD()
        {
        }

        /// <summary>
        /// 点构造函数
        /// </summary>
        /// <param name="x">X轴</param>
        /// <param name="y">Y轴</param>
        public ShpPointD(double x, double y)
        {
            _X = x;
            _Y = y;
        }
        #endregion 

        /// <summary>
        /// 克隆数据（深复制）
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Copies only X and Y; the copy's CoordinateSystem is null.
            return new ShpPointD(_X, _Y);
        }

        /// <summary>
        /// 转换为投影后的结果
        /// </summary>
        /// <returns>投影后数据</returns>
        public override ShpGeometry ConvertToPrj()
        {
            double[] pointdest;
            double x = X, y = Y;
            // With a CoordinateSystem set, the point is first transformed into GdalHelper.geoCs;
            // the source point keeps its own X and Y.
            if (CoordinateSystem != null)
            {
                List<double> ds;
                GdalHelper.PtsToPts(CoordinateSystem, GdalHelper.geoCs, new[] { X, Y }, out ds);
                x = ds[0];
                y = ds[1];
            }

            // GdalHelper.GetPoint receives either the original or the transformed coordinates. The
            // first two entries of its result become the new point, whose CoordinateSystem is
            // null.
            pointdest = GdalHelper.GetPoint(x, y);
            return new ShpPointD(pointdest[0], pointdest[1]);
        }
    }

    /// <summary>
    /// 折线
    /// </summary>
    public class ShpPolyLine : ShpGeometry, ICloneable
    {
        #region 字段
        private ShpPointD[] _Points;
        private RectangleD _MBR;
        #endregion

        #region 构造函数
        /// <summary>
        /// Without rect, the box comes from the point coordinates. An empty array leaves inverted
        /// bounds like EmptyMBR, and a null array throws in the foreach.
        /// </summary>
        public ShpPolyLine(ShpPointD[] points, RectangleD rect = null)
        {
            _Points = points;

            if (rect == null)
            {
                double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
                foreach (var p in _Points)
                {
                    if (p.X < minX) minX = p.X;
                    if (p.Y < minY) minY = p.Y;
                    if (p.X > maxX) maxX = p.X;
                    if (p.Y > maxY) maxY = p.Y;
                }
                _MBR = new RectangleD(minX, maxX, minY, maxY);
            }
            else
            {
                _MBR = rect;
            }
        }
        #endregion

        #region 属性

        /// <summary>
        /// 点序列
        /// </summary>
        public ShpPointD[] Points
        {
            get { return _Points; }
            set { _Points = value; }
        }

        /// <summary>
        /// 点数值
        /// </summary>
        public int Count
        {
            get { return _Points.Length; }
        }

        /// <summary>
        /// 最小包围矩形
        /// </summary>
        public override RectangleD MBR
        {
            get { return _MBR; }
        }

        public override CoordinateSystem CoordinateSystem
        {
            get;set;
        }

        #endregion
        /// <summary>
        /// 获取指定点
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ShpPointD GetPoint(int index)
        {
            return _Points[index];
        }

        /// <summary>
        /// 清空点数据
        /// </summary>
        public void Clear()
        {
            // Points becomes null, not an empty array. Count, Clone and ConvertToPrj read its
            // Length, so Points must be set again before any of them is called.
            _Points = null;
            _MBR = new RectangleD();
        }


        #region 复制方法
        /// <summary>
        /// 克隆数据（深复制）
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            ShpPointD[] points = new ShpPointD[_Points.Length];
            for (int i = 0; i < _Points.Length; i++)
            {
                points[i] = (ShpPointD)_Points[i].Clone();
            }
            // Each point and the box are copied, so the clone shares no geometry objects with the
            // source.
            return new ShpPolyLine(points, _MBR.Clone());
        }
        #endregion

        /// <summary>
        /// 转换为投影后的结果
        /// </summary>
        /// <returns>投影后数据</returns>
        public override ShpGeometry ConvertToPrj()
        {
            ShpPointD[] points = new ShpPointD[_Points.Length];
            for (int i = 0; i < _Points.Length; i++)
            {
                // Writes the line's CoordinateSystem onto each source point, so the points of this
                // line change as well.
                _Points[i].CoordinateSystem = this.CoordinateSystem;
                points[i] = (ShpPointD) _Points[i].ConvertToPrj();
            }
            // No box is passed, so the result's box is recomputed from the projected points.
            return new ShpPolyLine(points);
        }
    } 


    /// <summary>
    /// 多边形(单环)
    /// </summary>
    public class ShpPolygon : ShpGeometry, ICloneable
    {
        #region 字段
        private ShpPointD[] _Points;
        private RectangleD _MBR;
        /// <summary>
        /// False until RefreshIslandState runs. The constructor does not compute it, but
        /// ShpMultiPolygon's constructor does when needRefreash is true.
        /// </summary>
        private bool _IsIsland;
        #endregion

        #region 构造函数
        /// <summary>
        /// 多边形构造函数，不传矩形时由点序列计算
        /// </summary>
        public ShpPolygon(ShpPointD[] points, RectangleD rect = null)
        {
            _Points = points;

            if (rect == null)
            {
                double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
                foreach (var p in _Points)
                {
                    if (p.X < minX) minX = p.X;
                    if (p.Y < minY) minY = p.Y;
                    if (p.X > maxX) maxX = p.X;
                    if (p.Y > maxY) maxY = p.Y;
                }
                _MBR = new RectangleD(minX, maxX, minY, maxY);
            }
            else
            {
                _MBR = rect;
            }
        }
        #endregion

        #region 属性

        /// <summary>
        /// 点序列
        /// </summary>
        public ShpPointD[] Points
        {
            get { return _Points; }
            set { _Points = value; }
        }

        /// <summary>
        /// 是否为孔洞(shp中外环顺时针，孔洞逆时针)
        /// </summary>
        public bool IsIsland
        {
            get { return _IsIsland; }
        }

        /// <summary>
        /// 最小包围矩形
        /// </summary>
        public override RectangleD MBR
        {
            get { return _MBR; }
        }

        public override CoordinateSystem CoordinateSystem
        {
            get;set;
        }
        #endregion

        /// <summary>
        /// 计算轮廓和孔洞：按有向面积判断环的方向，逆时针为孔洞
        /// </summary>
        public void RefreshIslandState()
        {
            double area = 0;
            int count = _Points.Length;
            for (int i = 0; i < count; i++)
            {
                var a = _Points[i];
                // The modulo closes the ring from the last point back to the first. When the ring
                // already repeats its first point at the end, that closing term is x*y - x*y = 0
                // and changes nothing.
                var b = _Points[(i + 1) % count];
                area += a.X * b.Y - b.X * a.Y;
            }
            // The sum is twice the signed area; positive means counter-clockwise with Y pointing
            // up, so the ring is a hole. For example, (0,0),(1,0),(1,1),(0,1) sums to 0+1+1+0 = 2,
            // an island, while the reverse order sums to -2, an outer ring. Zero, including an
            // empty array, counts as outer.
            _IsIsland = area > 0;
        }

        /// <summary>
        /// 克隆数据（深复制）
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            ShpPointD[] points = new ShpPointD[_Points.Length];
            for (int i = 0; i < _Points.Length; i++)
            {
                points[i] = (ShpPointD)_Points[i].Clone();
            }
            ShpPolygon shape = new ShpPolygon(points, _MBR.Clone());
            // _IsIsland is copied by hand because the constructor does not compute it.
            shape._IsIsland = _IsIsland;
            return shape;
        }

        /// <summary>
        /// 转换为投影后的结果
        /// </summary>
        /// <returns>投影后数据</returns>
        public override ShpGeometry ConvertToPrj()
        {
            ShpPointD[] points = new ShpPointD[_Points.Length];
            for (int i = 0; i < _Points.Length; i++)
            {
                _Points[i].CoordinateSystem = this.CoordinateSystem;
                points[i] = (ShpPointD)_Points[i].ConvertToPrj();
            }
            // The new polygon's box is recomputed from the projected points, and its IsIsland
            // stays false until RefreshIslandState is called, as ShpMultiPolygon's constructor
            // does.
            return new ShpPolygon(points);
        }
    }

    /// <summary>
    /// 多折线
    /// </summary>
    public class ShpMultiPolyLine : ShpGeometry
    {
        private List<ShpPolyLine> _PolyLines;
        private RectangleD _MBR;
        #region 属性
        /// <summary>
        /// 折线序列
        /// </summary>
        public List<ShpPolyLine> PolyLines
        {
            get { return _PolyLines; }
        }

        /// <summary>
        /// 记录数
        /// </summary>
        public int Count
        {
            get { return _PolyLines?.Count ?? 0; }
        }

        /// <summary>
        /// 最小包围矩形
        /// </summary>
        public override RectangleD MBR
        {
            get { return _MBR; }
        }

        public override CoordinateSystem CoordinateSystem
        {
            get;set;
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// MBR is stored as given and never computed from the lines. ConvertToPrj calls
        /// MBR.ConvertToPrj, so the box must be non-null by then.
        /// </summary>
        public ShpMultiPolyLine(List<ShpPolyLine> polyLines, RectangleD MBR)
        {
            _PolyLines = polyLines;
            _MBR = MBR;
        }
        #endregion

        /// <summary>
        /// 转换为投影后函数
        /// </summary>
        /// <returns></returns>
        public override ShpGeometry ConvertToPrj()
        {
            var polyLines = new List<ShpPolyLine>();
            foreach (var e in this.PolyLines)
            {
                e.CoordinateSystem = this.CoordinateSystem;
                polyLines.Add((ShpPolyLine)e.ConvertToPrj());
            }

            // Unlike ShpPolyLine, the box here is converted corner by corner rather than
            // recomputed from the converted lines. Assigning CoordinateSystem in the loop also
            // changes the source lines.
            return new ShpMultiPolyLine(polyLines, MBR.ConvertToPrj(CoordinateSystem));
        }
    }

    /// <summary>
    /// 符号
    /// </summary>
    public abstract class Symbol
    {
        /// <summary>
        /// 符号颜色
        /// </summary>
        protected Color _color;
    }

    /// <summary>
    /// 线符号
    /// </summary>
    public class ShpLineSymbol : Symbol
    {
        #region 字段
        private System.Drawing.Drawing2D.DashStyle _LineDashStyle;
        private float _Width;
        #endregion

        #region 构造函数
        /// <summary>
        /// This overload defaults the color to black.
        /// </summary>
        public ShpLineSymbol(System.Drawing.Drawing2D.DashStyle style, float width)
        {
            _LineDashStyle = style;
            _Width = width;
            _color = Color.Black;
        }
        public ShpLineSymbol(System.Drawing.Drawing2D.DashStyle style, float width, Color color)
        {
            _LineDashStyle = style;
            _Width = width;
            _color = color;
        }
        #endregion

        private string _Label = "线符号";

        #region 属性

        /// <summary>
        /// 画笔这式
        /// </summary>
        public System.Drawing.Drawing2D.DashStyle LineDashStyle
        {
            get { return _LineDashStyle; }
            set { _LineDashStyle = value; }
        }
        /// <summary>
        /// 画笔宽度
        /// </summary>
        public float Width
        {
            get { return _Width; }
            set { _Width = value; }
        }
        #endregion

        /// <summary>
        /// Returns the fixed label whatever the dash style, width or color.
        /// </summary>
        public override string ToString()
        {
            return _Label;
        }
    }
}
