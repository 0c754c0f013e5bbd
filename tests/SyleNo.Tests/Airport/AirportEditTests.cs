using System.Collections.Generic;
using System.Linq;
using MapCore;
using Newtonsoft.Json.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Model.Light;
using SyleNo.PlotMap.MapModel;
using SyleNo.PlotMap.MapModel.AirPort;
using SyleNo.PlotMap.MapModel.LayerInfo;
using Xunit;

namespace SyleNo.Tests.Airport
{
    /// <summary>
    /// Editing, saving and deleting airport elements, lamps and geometry, against the stand-in.
    /// </summary>
    [Collection("MapServer")]
    public class AirportEditTests
    {
        private static DrawCore Canvas(AirPortData map)
        {
            var dc = new DrawCore();
            dc.AppendShape(AirportMapTests.Shapes(map));
            return dc;
        }

        [Fact]
        public void CoordinatesMapOperationAndLayerSwitchesReachTheServer()
        {
            AirPortData map = AirportMapTests.Load();
            PointInfo a1 = map.PointInfos.Single(s => s.PointName == "A1");
            a1.ConverteToLatAndLon();
            Assert.InRange((double)a1.LongitudeValue, 103.9, 104.0);
            Assert.InRange((double)a1.LatitudeValue, 29.8, 29.9);
            Assert.Equal(LongitudeType.East, a1.LongitudeType);
            a1.X = a1.Y = 0;
            a1.ConverteToPoint();
            Assert.Equal(400200, a1.X, 3);
            Assert.Equal(3300800, a1.Y, 3);

            Assert.True(map.OperateMap(30f, 1.5, null).ResultFlg);
            var saved = (JObject)HttpResponse<JObject>.GetModel(ApiNameHelper.GetReadApiName("MapOperate"), new { airportId = 1 }).ResultData;
            Assert.Equal(30, (double)saved["angle"]);
            Assert.Equal(1.5, (double)saved["translationX"]);

            map.LayerInfos.ForEach(f => f.IsDispaly = f.LayerId <= 2);
            BaseResultEnt layers = map.SaveLayersSwitch();
            Assert.True(layers.ResultFlg, layers.ResultMsg);
            Assert.Equal("1,2", ((SwichLayersInfo)layers.ResultData).Layers);
            Assert.Equal(1, ((SwichLayersInfo)layers.ResultData).UserId);
        }

        [Fact]
        public void EditsReachTheDataAndTheCanvas()
        {
            AirPortData map = AirportMapTests.Load();
            DrawCore dc = Canvas(map);

            // A new point east of A2, added then cancelled; its clone for undo stays apart.
            PointInfo a2 = map.PointInfos.Single(s => s.PointName == "A2");
            var added = (PointInfo)new PointInfo().Add(map, null, a2, 90, 100, 1).Single();
            Assert.Equal(a2.PointX + 100, added.PointX, 6);
            Assert.Equal(a2.PointY, added.PointY, 6);
            Assert.Equal(3, added.PositionLayer.LayerId);
            added.ModifyToSource(map, StateType.Add, OperateType.Add, dc);
            Assert.Contains(added, map.PointInfos);
            Assert.Contains(added, dc.ListShapes);
            var undo = added.Clone<PointInfo>();
            undo.PointX = 0;
            Assert.Equal(a2.PointX + 100, added.PointX, 6);
            added.ModifyToSource(map, StateType.Add, OperateType.Cancel, dc);
            Assert.DoesNotContain(added, map.PointInfos);
            Assert.DoesNotContain(added, dc.ListShapes);

            // Moving the stand point and modifying the lead-in road redraws the stand on it.
            RoadInfo lead = map.RoadInfos.Single(s => s.RoadId == 3);
            AirportStandsInfo stand = map.AirportStandsInfos.Single();
            map.PointInfos.Single(s => s.PointName == "S101").PointX += 50;
            lead.ModifyToSource(map, StateType.Update, OperateType.Modify, dc);
            Assert.Contains(stand.ListShapes.OfType<MultiLine>().SelectMany(s => s.Lines), l => l.End.X == 400400 || l.Start.X == 400400);
            Assert.Contains(stand, dc.ListShapes);

            lead.ModifyToSource(map, StateType.Delete, OperateType.Delete, dc);
            Assert.DoesNotContain(lead, map.RoadInfos);
            Assert.DoesNotContain(lead, dc.ListShapes);
        }

        [Fact]
        public void SavedAndDeletedPointsShowInTheNextLoad()
        {
            AirPortData map = AirportMapTests.Load();
            PointInfo point = new PointInfo().Add(map);
            point.PointX = 400500;
            BaseResultEnt saved = point.SaveData(point);
            Assert.True(saved.ResultFlg, saved.ResultMsg);
            var stored = (PointInfo)saved.ResultData;
            var batch = new List<BasePointInfo> { new PointInfo { PointName = "BatchA" }, new PointInfo { PointName = "BatchB" } };
            batch.ForEach(f => f.AirportId = 1);
            BaseResultEnt batchSaved = new PointInfo().BatchSaveData(batch);
            Assert.True(batchSaved.ResultFlg, batchSaved.ResultMsg);

            map = AirportMapTests.Load();
            Assert.Equal(400500, map.PointInfos.Single(s => s.PointId == stored.PointId).PointX);
            List<IBaseDal> pair = map.PointInfos.Where(w => w.PointName.StartsWith("Batch")).Cast<IBaseDal>().ToList();
            Assert.Equal(2, pair.Count);

            Assert.True(stored.DeleteData(stored).ResultFlg);
            Assert.True(stored.DeleteList(pair).ResultFlg);
            map = AirportMapTests.Load();
            Assert.DoesNotContain(map.PointInfos, p => p.PointId == stored.PointId || p.PointName.StartsWith("Batch"));
        }
    }
}
