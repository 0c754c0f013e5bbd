/*
 * Converts points between WGS84 longitude/latitude and WGS84 UTM zone 48 north plane coordinates
 * using ProjNet. GetPoint and GetLanAndLon wrap one pair in a flat array and call PtsToPts.
 * PtsToPts builds a transform for the two systems on every call and applies it to each x,y pair.
 * The two public system fields can be reassigned, which changes every later conversion.
 */
using System.Collections.Generic;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 坐标系转换：WGS84经纬度与UTM 48N平面坐标
    /// </summary>
    public static class GdalHelper
    {
        /// <summary>
        /// WGS84地理坐标系
        /// </summary>
        public static CoordinateSystem geoCs = GeographicCoordinateSystem.WGS84;

        /// <summary>
        /// WGS84 UTM 48带(北半球)投影坐标系
        /// </summary>
        public static CoordinateSystem utm48 = ProjectedCoordinateSystem.WGS84_UTM(48, true);

        private static readonly CoordinateTransformationFactory _factory = new CoordinateTransformationFactory();

        /// <summary>
        /// 经纬度转换为地图平面坐标
        /// </summary>
        /// <returns>[x, y]</returns>
        public static double[] GetPoint(double lon, double lat)
        {
            List<double> result;
            // Input order is longitude then latitude, that is, x then y.
            PtsToPts(geoCs, utm48, new[] { lon, lat }, out result);
            return result.ToArray();
        }

        /// <summary>
        /// 地图平面坐标转换为经纬度
        /// </summary>
        /// <returns>[经度, 纬度]</returns>
        public static double[] GetLanAndLon(double x, double y)
        {
            List<double> result;
            PtsToPts(utm48, geoCs, new[] { x, y }, out result);
            return result.ToArray();
        }

        /// <summary>
        /// 将坐标串从一个坐标系转换到另一个坐标系
        /// </summary>
        /// <param name="from">源坐标系</param>
        /// <param name="to">目标坐标系</param>
        /// <param name="pts">x1, y1, x2, y2 ...</param>
        /// <param name="result">转换后的坐标串</param>
        public static void PtsToPts(CoordinateSystem from, CoordinateSystem to, double[] pts, out List<double> result)
        {
            MathTransform transform = _factory.CreateFromCoordinateSystems(from, to).MathTransform;
            result = new List<double>(pts.Length);
            // Values are read two at a time and an odd trailing value is dropped, so [1,2,3] gives
            // one point.
            for (int i = 0; i + 1 < pts.Length; i += 2)
            {
                double x = pts[i];
                double y = pts[i + 1];
                // The transform works on local copies, leaving pts unchanged.
                transform.Transform(ref x, ref y);
                result.Add(x);
                result.Add(y);
            }
        }
    }
}
