using System.Linq;
using SyleNo.Common.Model;
using SyleNo.PlotMap.MapModel.AirPort;
using Xunit;

namespace SyleNo.Tests.PlotMap
{
    /// <summary>
    /// The airport ground map as the editor loads it, against the stand-in map data server.
    /// </summary>
    [Collection("MapServer")]
    public class AirPortDataTests
    {
        [Fact]
        public void SeedAirportLoadsWithItsPointsAndRoads()
        {
            BaseResultEnt result = new AirPortData().GetDataList<AirPortData>(new AbstractBaseDal { Name = "1" });
            Assert.True(result.ResultFlg, result.ResultMsg);

            var airport = Assert.IsType<AirPortData>(result.ResultData);
            Assert.Contains(airport.PointInfos, p => p.PointId == 3 && p.PointName == "A1");
            RoadInfo road = Assert.Single(airport.RoadInfos, r => r.RoadId == 1);
            Assert.Equal(new[] { "RWY18", "RWY36" }, road.RoadPoints.OrderBy(o => o.SeqNo).Select(s => s.Point.PointName));
        }
    }
}
