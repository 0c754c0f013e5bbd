// Stand-in for the MapCore renderer: a circle given by its centre and radius.
using System.Collections.Generic;

namespace MapCore
{
    /// <summary>
    /// 圆
    /// </summary>
    public class BaseCircle : BaseShape
    {
        public BaseCircle(BasePoint center, double radius)
        {
            Center = center;
            Radius = radius;
        }

        /// <summary>
        /// 圆心
        /// </summary>
        public BasePoint Center { get; set; }

        /// <summary>
        /// 半径
        /// </summary>
        public double Radius { get; set; }

        internal override IEnumerable<BasePoint> OwnPoints()
        {
            yield return Center;
        }
    }
}
