/*
 * Converts between MapCore points, BasePointInfo entities and Coordinate values, mapping X, Y and
 * Z field by field.
 */
using MapCore;
using SyleNo.Common.Model;
using SyleNo.PlotMap.MapModel;

namespace SyleNo.PlotMap.Common
{
    public static class Unity
    {
        /// <summary>
        /// Z is always 0 in the result because only X and Y are read from the point.
        /// </summary>
        public static Coordinate TranslateBasePointToCoordinate(BasePoint point)
        {
            if (point == null)
            {
                // A null point yields the origin (0, 0, 0), so callers cannot tell it from a real
                // point there.
                return new SyleNo.Common.Model.Coordinate(0, 0, 0);
            }

            return new SyleNo.Common.Model.Coordinate(point.X, point.Y, 0);
        }



        /// <summary>
        /// 将点图元实体转成经纬度
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public static Coordinate TranslatePointInfoToCoordinate(this BasePointInfo point)
        {
            if (point == null)
            {
                return new SyleNo.Common.Model.Coordinate(0, 0, 0);
            }
            return new SyleNo.Common.Model.Coordinate(point.PointX, point.PointY, point.PointZ);
        }



        /// <summary>
        /// 将经纬度转成点图元实体
        /// </summary>
        /// <param name="cd"></param>
        /// <returns></returns>
        public static BasePointInfo TranslateCoordinateToPointInfo(this Coordinate cd)
        {
            // Unlike the conversion above, null input returns null rather than an origin point.
            if (cd == null)
            {
                return null;
            }
            // Only PointX, PointY and PointZ are set; every other BasePointInfo property keeps its
            // default.
            return new SyleNo.PlotMap.MapModel.BasePointInfo()
            {
                PointX = cd.X,
                PointY = cd.Y,
                PointZ = cd.Z
            };
        }

    }
}
