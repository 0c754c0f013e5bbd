using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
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
        /// The map's shapes once the background shapefiles, which arrive after the styling call
        /// returns, are in.
        /// </summary>
        internal static List<BaseShape> Shapes(AirPortData map)
        {
            List<BaseShape> shapes = map.GetMapDefine().ListShapes;
            for (int i = 0; i < 200 && Background(shapes).Count < 3; i++)
            {
                Thread.Sleep(25);
            }
            return shapes;
        }

        private static List<UnionShape> Background(List<BaseShape> shapes)
        {
            try
            {
                return shapes.Where(w => w.GetType() == typeof(UnionShape)).Cast<UnionShape>().ToList();
            }
            catch (InvalidOperationException)
            {
                return new List<UnionShape>();
            }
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
            Assert.Contains(shapes, s => s is PointInfo p && p.PointName == "A1");
            Assert.Contains(map.DatumPoint[0], shapes);

            Assert.True(map.IsShpData);
            List<UnionShape> background = Background(shapes);
            Assert.Equal(3, background.Count);
            // Att.ini: offset 10,20 then 90 degrees about the datum point (400000,3300000).
            BasePoint tower = background.SelectMany(s => s.ListShapes).OfType<BasePoint>().Single();
            Assert.Equal(400000 - 20, tower.X, 6);
            Assert.Equal(3300000 + 110, tower.Y, 6);
            Assert.Single(background.SelectMany(s => s.ListShapes).OfType<PlaneShape>());
            // The server's styling: the line layer is hidden and red.
            UnionShape line = background.Single(s => s.ListShapes.Single() is MultiLine);
            Assert.False(line.bShow);
            Assert.Equal(ColorHelper.ColorToInt(System.Drawing.Color.Red), line.ListShapes[0].ShapeColor);
        }

        [Fact]
        public void BaseMapShapefilesLoadWithGbkAttributesAndProjection()
        {
            List<Layer> layers = BaseMapProduct.LoadBaseMap();
            Assert.Equal(new[] { "line", "point", "polygon" }, layers.Select(s => s.Name).OrderBy(o => o));

            Layer point = layers.Single(s => s.Name == "point");
            Assert.Equal(typeof(ShpPointD), point.GeoType);
            DataRow row = Assert.Single(point.Records.Rows.Cast<DataRow>());
            Assert.Equal("塔台", row["NAME"]);
            double[] grid = GadlHelper.GetPoint(103.965, 29.757);
            var projected = (ShpPointD)row[2];
            Assert.Equal(grid[0], projected.X, 3);
            Assert.Equal(grid[1], projected.Y, 3);
            Assert.NotNull(point._CoordinateSystem);
            Assert.Equal(grid[0], point.PRJMBR.MinX, 3);

            Assert.Equal("滑行道", layers.Single(s => s.Name == "line").Records.Rows[0]["NAME"]);
            Assert.Equal("停机坪", layers.Single(s => s.Name == "polygon").Records.Rows[0]["NAME"]);
        }
    }
}
