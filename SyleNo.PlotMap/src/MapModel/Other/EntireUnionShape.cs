/*
 * Groups map shapes into one locked composite that is drawn late, and lets callers add, remove or
 * clear members and toggle visibility or labels across them. The constructors create the member
 * list and give the group an ID from its hash code; the other instance methods rely on that list.
 * Two static helpers build a single line or a chain of segments, which can then be appended.
 * SetShow flags only the group itself, while SetShowPosion and SetShowLabel push a flag onto each
 * member.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using MapCore;
using MapInterface;
using SyleNo.Common.Common.Helper;
using static MapCore.BaseEntity;
using static MapCore.BaseObject;

namespace SyleNo.PlotMap.MapModel.Other
{
    [Description("组合对象类")]
    public class EntireUnionShape : UnionShape, IShape
    {
        /// <summary>
        /// 构造
        /// </summary>
        public EntireUnionShape()
        {
            ListShapes = new List<BaseShape>();
            //设置锁定状态
            bLock = true;
            //设置顺序为较后显示
            bOrder = 99999;

            // Runs after the fields are set, so the ID comes from this instance's hash code rather
            // than from any counter.
            InitShapeId();
        }

        public EntireUnionShape(Color color) : this()
        {
            // Chains to the parameterless constructor first, so the list, lock, order and ID are
            // already set before the color is converted.
            this.ShapeColor = ColorHelper.ColorToInt(color);
        }

        /// <summary>
        /// 添加对象
        /// </summary>
        /// <param name="baseShape"></param>
        public void AppendShape(BaseShape baseShape)
        {
            // Neither overload checks for null or duplicates, so the same shape can be added more
            // than once.
            ListShapes.Add(baseShape);
        }

        /// <summary>
        /// 添加图形合集
        /// </summary>
        /// <param name="baseShape"></param>
        public void AppendShape(IEnumerable<BaseShape> baseShape)
        {
            ListShapes.AddRange(baseShape);
        }

        /// <summary>
        /// 移除对象
        /// </summary>
        /// <param name="baseShape"></param>
        public void RemoveShape(BaseShape baseShape)
        {
            if (ListShapes != null && ListShapes.Count > 0)
            {
                ListShapes.Where(w => w.ShapeID == baseShape.ShapeID).FirstOrDefault();
                // The null-or-empty guard skips removal. Removal goes by the list's equality for
                // BaseShape and drops only the first match.
                ListShapes.Remove(baseShape);
            }
        }

        public void Clear()
        {
            ListShapes.Clear();
        }

        public void SetShow(bool flag)
        {
            bShow = flag;
        }

        public void SetChoose(bool flag)
        {
            UpdateSelect(flag);
        }

        public void InitShapeId()
        {
            ShapeID = GetHashCode();
        }

        /// <summary>
        /// 创建线
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        public static BaseShape CreateLine(BasePoint p1, BasePoint p2, int? color = null, SelectLineStyle selectLineStyle = SelectLineStyle.Solid)
        {
            BaseLine line = new BaseLine(p1, p2);
            line.Style = selectLineStyle;
            if (color != null)
                line.ShapeColor = color.Value;
            return line;
        }

        /// <summary>
        /// 创建多线
        /// </summary>
        /// <param name="pts"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        public static BaseShape CreateMulLine(BasePoint[] pts, int? color = null, SelectLineStyle selectLineStyle = SelectLineStyle.Solid)
        {
            MultiLine multiLine = new MultiLine();
            if (color != null)
                multiLine.ShapeColor = color.Value;
            // Builds one segment per consecutive pair: 4 points give 3 segments, and fewer than 2
            // points give an empty MultiLine.
            for (int i = 0; i < pts.Count() - 1; i++)
            {
                BaseLine line = new BaseLine(pts[i], pts[i + 1]);
                line.Style = selectLineStyle;
                // The color goes on each segment as well as on the container; a null color leaves
                // the defaults.
                if (color != null)
                    line.ShapeColor = color.Value;
                multiLine.Lines.Add(line);
            }
            return multiLine;
        }

        /// <summary>
        /// 设置显示
        /// </summary>
        /// <param name="flag"></param>
        public void SetShowPosion(bool flag)
        {
            if (ListShapes != null && ListShapes.Count > 0)
            {
                // Unlike SetShow, this leaves the group's own bShow unchanged.
                ListShapes.ForEach(f => f.bShow = flag);
            }
        }

        /// <summary>
        /// 设定标注是否显示
        /// </summary>
        /// <param name="flag"></param>
        public void SetShowLabel(bool flag)
        {
            if (ListShapes != null && ListShapes.Count > 0)
            {
                ListShapes.ForEach(f => f.bShowName = flag);
            }
        }
    }
}
