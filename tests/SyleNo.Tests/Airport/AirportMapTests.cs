using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MapCore;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common;
using SyleNo.PlotMap.MapModel;
using SyleNo.PlotMap.MapModel.AirPort;
using Xunit;

namespace SyleNo.Tests.Airport
{
    /// <summary>
    /// The airport map jobs as the editor runs them, against the stand-in map data server.
    /// </summary>
    [Collection("MapServer")]
    public class AirportMapTests
    {
        /// <summary>
        /// Loads airport 1 the way the editor does: factory, ground map, layers, shared state.
        /// </summary>
        internal static AirPortData Load(int airportId = 1)
        {
            var map = (AirPortData)new AirPortMapDataFactory().CreateMapData();
            BaseResultEnt result = map.GetDataList<AirPortData>(new AbstractBaseDal { Name = airportId.ToString() });
            Assert.True(result.ResultFlg, result.ResultMsg);
            map = (AirPortData)result.ResultData;
            map.SetAirport(airportId);
            map.LayerInfos = map.GetLayerInfos(airportId);
            PlotMapSingleton.Instance.SetAirportMapData(map);
            return map;
        }

        /// <summary>
        /// The map's shapes, the background shapefiles included.
        /// </summary>
        internal static List<BaseShape> Shapes(AirPortData map)
        {
            return map.GetMapDefine().ListShapes;
        }

        private static List<UnionShape> Background(List<BaseShape> shapes)
        {
            return shapes.Where(w => w.GetType() == typeof(UnionShape)).Cast<UnionShape>().ToList();
        }

        [Fact]
        public void LoadedAirportBuildsItsShapesWithTheBackgroundShapefiles()
        {
            AirPortData map = Load();
            Assert.Equal("ZSYN", map.AirportNo);
            Assert.Equal(8, map.LayerInfos.Count);

            List<BaseShape> shapes = Shapes(map);
            Assert.Contains(shapes, s => s is RoadInfo r && r.RoadId == 1);
            Assert.Contains(shapes, s => s is AirportStandsInfo);
            Assert.Contains(shapes, s => s is RunwayConfig);
            PointInfo a1 = map.PointInfos.Single(s => s.PointName == "A1");
            // Points come after the roads built on them, the datum point after the points.
            Assert.True(shapes.FindIndex(f => f is RoadInfo) < shapes.IndexOf(a1));
            Assert.True(shapes.IndexOf(a1) < shapes.IndexOf(map.DatumPoint[0]));
            Assert.True(a1.bShow);

            Assert.True(map.IsShpData);
            List<UnionShape> background = Background(shapes);
            Assert.Equal(background, shapes.Take(3));
            // Att.ini: offset 10,20 then 90 degrees about the datum point (400000,3300000).
            BasePoint tower = background.SelectMany(s => s.ListShapes).OfType<BasePoint>().Single();
            Assert.Equal(400000 - 20, tower.X, 6);
            Assert.Equal(3300000 + 110, tower.Y, 6);
            Assert.Single(background.SelectMany(s => s.ListShapes).OfType<PlaneShape>());
            // The server's styling: the line layer is hidden and red.
            UnionShape line = background.Single(s => s.ListShapes.Single() is MultiLine);
            Assert.False(line.bShow);
            Assert.Equal(ColorHelper.ColorToInt(System.Drawing.Color.Red), line.ListShapes[0].ShapeColor);

            // A layer switched off hides what stands on it at the next build.
            map.LayerInfos.Single(s => s.LayerId == 3).IsDispaly = false;
            Shapes(map);
            Assert.False(a1.bShow);
            Assert.True(a1.bShowName);
        }

        [Fact]
        public void BaseMapShapefilesLoadWithGbkAttributesAndProjection()
        {
            List<Layer> layers = BaseMapProduct.LoadBaseMap();
            Assert.Equal(new[] { "line", "point", "polygon" }, layers.Select(s => s.Name).OrderBy(o => o));

            // The point layer is drawn in the map grid (UTM 48N .prj): its source and projected
            // geometry and extent are the file's own values.
            Layer point = layers.Single(s => s.Name == "point");
            Assert.Equal(typeof(ShpPointD), point.GeoType);
            DataRow row = Assert.Single(point.Records.Rows.Cast<DataRow>());
            // The .dbf fields follow the four columns of the layer, named without their padding.
            Assert.Equal(new[] { "ID", "NAME" }, point.Records.Columns.Cast<DataColumn>().Skip(4).Select(c => c.ColumnName), StringComparer.Ordinal);
            Assert.Equal("塔台", row["NAME"]);
            Assert.Equal(400100, ((ShpPointD)row[1]).X, 6);
            Assert.Equal(400100, ((ShpPointD)row[2]).X, 3);
            Assert.Equal(3300000, ((ShpPointD)row[2]).Y, 3);
            Assert.Equal(400100, point.PRJMBR.MinX, 3);

            // The line layer is in longitude and latitude (WGS 84 .prj).
            Layer line = layers.Single(s => s.Name == "line");
            double[] grid = GdalHelper.GetPoint(103.960, 29.750);
            Assert.Equal(grid[0], line.PRJMBR.MinX, 3);
            Assert.Equal(grid[1], line.PRJMBR.MinY, 3);
            Assert.Equal(grid[0], ((ShpMultiPolyLine)line.Records.Rows[0][2]).PolyLines[0].Points[0].X, 3);
            Assert.Equal("滑行道", layers.Single(s => s.Name == "line").Records.Rows[0]["NAME"]);
            Assert.Equal("停机坪", layers.Single(s => s.Name == "polygon").Records.Rows[0]["NAME"]);
        }

        [Fact]
        public void ZShapefilesWideIntegersAndMultiPointsKeepTheirValues()
        {
            // A point with a Z value, in UTM 48N, with an id beyond int.
            string shp = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".shp");
            var feature = new NetTopologySuite.Features.Feature(new NetTopologySuite.Geometries.Point(400100, 3300000, 5), new NetTopologySuite.Features.AttributesTable { { "BIGID", 3000000000L } });
            NetTopologySuite.IO.Esri.Shapefile.WriteAllFeatures(new[] { feature }, shp, System.IO.File.ReadAllText(System.IO.Path.Combine(BaseMapProduct.baseFolder, "point.prj")));
            DataRow row = Assert.Single(ShpDataIO.ReadShp(shp).Records.Rows.Cast<DataRow>());
            Assert.Equal(3000000000L, row["BIGID"]);
            Assert.Equal(400100, ((ShpPointD)row[2]).X, 3);
            System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), System.IO.Path.GetFileNameWithoutExtension(shp) + ".*").ToList().ForEach(System.IO.File.Delete);

            var multi = new ShpMultiPointD(new List<ShpPointD> { new ShpPointD(400100, 3300000) }) { CoordinateSystem = GdalHelper.utm48 };
            var prj = (ShpMultiPointD)multi.ConvertToPrj();
            Assert.Equal((400100, 3300000, 400100), (Math.Round(prj.Points[0].X, 3), Math.Round(prj.Points[0].Y, 3), Math.Round(prj.MBR.MinX, 3)));

            // Points added from one template point get names of their own, the name being their key.
            var template = new DgPointInfo();
            Assert.NotEqual(template.Add(new AirPortData(), template, 0, 10, 1).PointName, template.Add(new AirPortData(), template, 0, 10, 1).PointName);
        }
    }
}
