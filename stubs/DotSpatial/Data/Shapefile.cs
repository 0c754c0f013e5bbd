// Replacement of DotSpatial.Data (DotSpatial 1.x) for ShpFile: opens a shapefile (.shp with its .dbf)
// through NetTopologySuite.IO.Esri.Shapefile and hands back its features with their real coordinates.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DotSpatial.Topology;
using NetTopologySuite.IO.Esri;
using Nts = NetTopologySuite.Geometries;
using NtsShapefile = NetTopologySuite.IO.Esri.Shapefile;

namespace DotSpatial.Data
{
    /// <summary>
    /// 矢量文件
    /// </summary>
    public class Shapefile
    {
        private Shapefile()
        {
        }

        /// <summary>
        /// 名称(不含扩展名的文件名)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 要素类型
        /// </summary>
        public FeatureType FeatureType { get; private set; }

        /// <summary>
        /// 要素集合
        /// </summary>
        public IList<IFeature> Features { get; private set; }

        /// <summary>
        /// 属性表
        /// </summary>
        public AttributeTable Attributes { get; private set; }

        /// <summary>
        /// 打开矢量文件并读出全部要素
        /// </summary>
        public static Shapefile OpenFile(string fileName)
        {
            // Always a plain Shapefile in this stub, whatever the shape type, unlike DotSpatial,
            // whose OpenFile hands back a PointShapefile, LineShapefile, PolygonShapefile or
            // MultiPointShapefile subclass to match it.
            var shapefile = new Shapefile
            {
                Name = Path.GetFileNameWithoutExtension(fileName),
                Features = new List<IFeature>(),
            };
            using (var reader = NtsShapefile.OpenRead(fileName))
            {
                shapefile.FeatureType = ToFeatureType(reader.ShapeType);
                shapefile.Attributes = new AttributeTable(reader.RecordCount);
                while (reader.Read(out bool deleted))
                {
                    if (!deleted)
                    {
                        shapefile.Features.Add(new Feature(ToBasicGeometry(reader.Geometry)));
                    }
                }
            }
            return shapefile;
        }

        private static FeatureType ToFeatureType(ShapeType shapeType)
        {
            switch (shapeType)
            {
                case ShapeType.Point:
                case ShapeType.PointM:
                case ShapeType.PointZM:
                    return FeatureType.Point;
                case ShapeType.PolyLine:
                case ShapeType.PolyLineM:
                case ShapeType.PolyLineZM:
                    return FeatureType.Line;
                case ShapeType.Polygon:
                case ShapeType.PolygonM:
                case ShapeType.PolygonZM:
                    return FeatureType.Polygon;
                case ShapeType.MultiPoint:
                case ShapeType.MultiPointM:
                case ShapeType.MultiPointZM:
                    return FeatureType.MultiPoint;
                default:
                    return FeatureType.Unspecified;
            }
        }

        /// <summary>
        /// 单部分的线和面按 DotSpatial 的做法交回线、面本身,多部分的交回多段线、多面
        /// </summary>
        private static IBasicGeometry ToBasicGeometry(Nts.Geometry geometry)
        {
            switch (geometry)
            {
                case Nts.MultiLineString lines when lines.NumGeometries > 1:
                    return new MultiLineString(lines.Geometries.Select(ToBasicGeometry).ToArray());
                case Nts.MultiPolygon polygons when polygons.NumGeometries > 1:
                    return new MultiPolygon(polygons.Geometries.Select(ToBasicGeometry).ToArray());
                case Nts.MultiPolygon polygons when polygons.NumGeometries == 1:
                    return ToBasicGeometry(polygons.GetGeometryN(0));
                case Nts.Polygon polygon:
                    return new Polygon(new LinearRing(ToCoordinates(polygon.Shell)),
                        polygon.Holes.Select(s => (ILinearRing)new LinearRing(ToCoordinates(s))).ToArray());
                default:
                    return new BasicGeometry(ToCoordinates(geometry));
            }
        }

        private static IEnumerable<Coordinate> ToCoordinates(Nts.Geometry geometry)
        {
            // Only X and Y are carried over, so Z and M values read from the file are dropped in
            // this stub, unlike DotSpatial, whose Coordinate also holds Z and M.
            return geometry?.Coordinates.Select(s => new Coordinate(s.X, s.Y)) ?? Enumerable.Empty<Coordinate>();
        }
    }
}
