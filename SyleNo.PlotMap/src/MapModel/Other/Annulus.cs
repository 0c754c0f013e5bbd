using Common.Component;
using DotSpatial.Data;
using MapCore;
using MapCore.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using SyleNo.Common.Common.Helper;

namespace SyleNo.PlotMap.MapModel.Other
{
    /// <summary>
    /// 雷达圆环类
    /// </summary>
    [Serializable]
    [Description("雷达圆环")]
    public class Annulus : UnionShape, IShape
    {


        public Annulus()
        {
            var defColor = System.Drawing.Color.Red;
            ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(defColor.R, defColor.G, defColor.B));
            ShapeColor = ColorHelper.ColorToInt(defColor);
            bLock = true;
            //确保此操作不能否决其他操作，尽量置顶
            bOrder = 99999;
            InitShapeId();
            ListShapes = new List<BaseShape>();
        }

        /// <summary>
        /// Chaining to this() creates ListShapes before the rings are added to it.
        /// </summary>
        public Annulus(MapCore.BasePoint basePoint, float radius, int ringCount, Color color, bool showName = true) : this()
        {
            float r = radius;

            // Rings are numbered from 1, so the innermost ring has the radius itself. A ringCount of
            // zero or less adds no rings.
            for (int i = 1; i <= ringCount; i++)
            {
                r = radius * i;
                // The circle gets r * 1000 but the label shows r. For example, radius 50 with ringCount
                // 3 gives labels 50, 100 and 150 and circle values 50000, 100000 and 150000.
                var circle = new BaseCircle(basePoint, r * 1000);
                circle.name = r.ToString();
                circle.bShowName = showName;
                circle.ShapeColor = ColorHelper.ColorToInt(color);
                base.ListShapes.Add(circle);
            }
        }


        /// <summary>
        /// This also sets every label, so it replaces the showName chosen in the constructor.
        /// </summary>
        public void SetShow(bool flag)
        {
            SetShowPosion(flag);
            SetShowLabel(flag);
        }

        public void InitShapeId()
        {
            ShapeID = this.GetHashCode();
        }

        /// <summary>
        /// 设置内所有点的显示
        /// </summary>
        /// <param name="flag"></param>
        public void SetShowPosion(bool flag)
        {
            // A null or empty list is left as it is, with no error.
            if (ListShapes != null && ListShapes.Count > 0)
            {
                ListShapes.ForEach(f => { f.bShow = flag; });
            }
        }

        /// <summary>
        /// 设置标签显示
        /// </summary>
        /// <param name="flag"></param>
        public void SetShowLabel(bool flag)
        {
            if (ListShapes != null && ListShapes.Count > 0)
            {
                ListShapes.ForEach(f => { f.bShowName = flag; });
            }
        }


    }
}
