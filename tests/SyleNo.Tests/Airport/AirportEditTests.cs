/*
 * xUnit tests that check airport edits from two sides. ModifyToSource calls change the map's lists
 * and a DrawCore canvas together. After SaveData, BatchSaveData, DeleteData or DeleteList, a fresh
 * AirportMapTests.Load shows whether the change reached the server. The Collection attribute
 * places the class in the "MapServer" collection, so xUnit does not run it in parallel with the
 * other classes there. Tests that save records delete them again and reload to check that they are
 * gone.
 */
using System;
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
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel;
using SyleNo.PlotMap.MapModel.AirPort;
using SyleNo.PlotMap.MapModel.Common;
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
        /// <summary>
        /// Gives a DrawCore holding the shapes that AirportMapTests.Shapes builds for map, so a
        /// test can check which elements ModifyToSource adds to dc.ListShapes or takes off it.
        /// </summary>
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
            // Converting A1's projected coordinates must give about 103.9 to 104.0 degrees east
            // and 29.8 to 29.9 degrees north.
            a1.ConverteToLatAndLon();
            Assert.InRange((double)a1.LongitudeValue, 103.9, 104.0);
            Assert.InRange((double)a1.LatitudeValue, 29.8, 29.9);
            Assert.Equal(LongitudeType.East, a1.LongitudeType);
            // X and Y are zeroed first, so the 400200 and 3300800 asserted next can only come from
            // converting the latitude and longitude back. This makes it a round-trip check to
            // three decimals.
            a1.X = a1.Y = 0;
            a1.ConverteToPoint();
            Assert.Equal(400200, a1.X, 3);
            Assert.Equal(3300800, a1.Y, 3);

            // The record read back through the MapOperate read API for airportId 1 shows the first
            // argument stored as angle (30) and the second as translationX (1.5).
            Assert.True(map.OperateMap(30f, 1.5, null).ResultFlg);
            var saved = (JObject)HttpResponse<JObject>.GetModel(ApiNameHelper.GetReadApiName("MapOperate"), new { airportId = 1 }).ResultData;
            Assert.Equal(30, (double)saved["angle"]);
            Assert.Equal(1.5, (double)saved["translationX"]);

            // Only layers 1 and 2 are shown, so the saved switch lists the shown layer ids joined
            // by a comma, "1,2", for user 1.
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
            // With the arguments 90 and 100, the new point lies 100 along X from A2 with A2's Y
            // unchanged, and it lands on position layer 3, as the asserts show.
            var added = (PointInfo)new PointInfo().Add(map, null, a2, 90, 100, 1).Single();
            Assert.Equal(a2.PointX + 100, added.PointX, 6);
            Assert.Equal(a2.PointY, added.PointY, 6);
            Assert.Equal(3, added.PositionLayer.LayerId);
            // An Add in the Add state puts the point both in map.PointInfos and on the canvas.
            added.ModifyToSource(map, StateType.Add, OperateType.Add, dc);
            Assert.Contains(added, map.PointInfos);
            Assert.Contains(added, dc.ListShapes);
            // Changing the clone's PointX leaves the added point at A2.PointX + 100, so the clone
            // kept for undo shares no coordinate with it.
            var undo = added.Clone<PointInfo>();
            undo.PointX = 0;
            Assert.Equal(a2.PointX + 100, added.PointX, 6);
            // Cancelling a point that is still in the Add state takes it out of the map list and
            // off the canvas again.
            added.ModifyToSource(map, StateType.Add, OperateType.Cancel, dc);
            Assert.DoesNotContain(added, map.PointInfos);
            Assert.DoesNotContain(added, dc.ListShapes);

            // Moving the stand point and modifying the lead-in road redraws the stand on it.
            RoadInfo lead = map.RoadInfos.Single(s => s.RoadId == 3);
            AirportStandsInfo stand = map.AirportStandsInfos.Single();
            // S101 is moved 50 along X before road 3 is modified. The assert then looks for X
            // 400400 at an end of one of the stand's MultiLine lines, and checks that the stand is
            // still on the canvas.
            map.PointInfos.Single(s => s.PointName == "S101").PointX += 50;
            lead.ModifyToSource(map, StateType.Update, OperateType.Modify, dc);
            Assert.Contains(stand.ListShapes.OfType<MultiLine>().SelectMany(s => s.Lines), l => l.End.X == 400400 || l.Start.X == 400400);
            Assert.Contains(stand, dc.ListShapes);
            // Deleted or cancelled stands and parks do not follow their roads; a park redraws
            // with no point list.
            RoadInfo busWay = map.RoadInfos.Single(s => s.RoadId == 2);
            // Road 2 becomes a bus way. The park modified below ends up citing this very road
            // object, as Assert.Same shows.
            busWay.RoadType = RoadType.BusWay;
            // newStand cites the lead-in road and newPark road 2, but both are only added and
            // cancelled, so neither may reappear when those roads are modified later.
            VehicleParkInfo park = map.VehicleParkInfos.Single(), newPark = new VehicleParkInfo().Add(map);
            AirportStandsInfo newStand = new AirportStandsInfo().Add(map);
            newStand.CiteRoad = lead;
            newPark.RoadId = 2;
            List<PointInfo> points = map.PointInfos;
            // PointInfos is null only around the park's modify, so the park must redraw without a
            // point list. It is put back at once because later steps look points up by name.
            map.PointInfos = null;
            park.ModifyToSource(map, StateType.Update, OperateType.Modify, dc);
            map.PointInfos = points;
            Assert.Same(busWay, park.CiteRoad);
            // Using dynamic lets one loop call ModifyToSource on both a stand and a park.
            foreach (dynamic fresh in new object[] { newStand, newPark })
            {
                fresh.ModifyToSource(map, StateType.Add, OperateType.Add, dc);
                fresh.ModifyToSource(map, StateType.Add, OperateType.Cancel, dc);
            }
            // Stand, park and runway are deleted before their roads are modified. The Intersect
            // must then be empty, so none of the five elements is drawn back onto the canvas.
            stand.ModifyToSource(map, StateType.Normal, OperateType.Delete, dc);
            park.ModifyToSource(map, StateType.Normal, OperateType.Delete, dc);
            RunwayConfig runway = map.RunwayConfigs.Single();
            runway.ModifyToSource(map, StateType.Normal, OperateType.Delete, dc);
            lead.ModifyToSource(map, StateType.Update, OperateType.Modify, dc);
            busWay.ModifyToSource(map, StateType.Update, OperateType.Modify, dc);
            runway.CiteRoad.ModifyToSource(map, StateType.Update, OperateType.Modify, dc);
            Assert.Empty(new BaseShape[] { stand, park, newStand, newPark, runway }.Intersect(dc.ListShapes));

            // A road in the Delete state, given a Delete operation, leaves both map.RoadInfos and
            // the canvas.
            lead.ModifyToSource(map, StateType.Delete, OperateType.Delete, dc);
            Assert.DoesNotContain(lead, map.RoadInfos);
            Assert.DoesNotContain(lead, dc.ListShapes);

            // Cancelling the second of two new elements takes only its own shape off the canvas.
            foreach (Func<dynamic> make in new Func<dynamic>[] { () => new AirportStandsInfo().Add(map), () => new RoadInfo().Add(map),
                () => new VehicleParkInfo().Add(map), () => new AuxiliaryInfo().Add(map), () => new LampLineInfo(), () => new OrderLampInfo() })
            {
                // Two instances of each kind are added and only the second is cancelled. The first
                // one staying on the canvas shows that the cancel removes its own shape, not every
                // shape of that kind. LampLineInfo and OrderLampInfo are made with plain
                // constructors, the others through Add(map).
                dynamic first = make(), second = make();
                first.ModifyToSource(map, StateType.Add, OperateType.Add, dc);
                second.ModifyToSource(map, StateType.Add, OperateType.Add, dc);
                second.ModifyToSource(map, StateType.Add, OperateType.Cancel, dc);
                Assert.Contains((BaseShape)first, dc.ListShapes);
                Assert.DoesNotContain((BaseShape)second, dc.ListShapes);
            }
        }

        [Fact]
        public void SavedAndDeletedPointsShowInTheNextLoad()
        {
            AirPortData map = AirportMapTests.Load();
            // SaveData returns the stored point in ResultData, and its PointId is used to find the
            // point after the reload.
            PointInfo point = new PointInfo().Add(map);
            point.PointX = 400500;
            BaseResultEnt saved = point.SaveData(point);
            Assert.True(saved.ResultFlg, saved.ResultMsg);
            var stored = (PointInfo)saved.ResultData;
            var batch = new List<BasePointInfo> { new PointInfo { PointName = "BatchA" }, new PointInfo { PointName = "BatchB" } };
            // Both batch points get AirportId 1, and both are found by their Batch names after the
            // next Load.
            batch.ForEach(f => f.AirportId = 1);
            BaseResultEnt batchSaved = new PointInfo().BatchSaveData(batch);
            Assert.True(batchSaved.ResultFlg, batchSaved.ResultMsg);

            map = AirportMapTests.Load();
            Assert.Equal(400500, map.PointInfos.Single(s => s.PointId == stored.PointId).PointX);
            // The reloaded batch points are cast to IBaseDal to fit the list that DeleteList takes
            // below.
            List<IBaseDal> pair = map.PointInfos.Where(w => w.PointName.StartsWith("Batch")).Cast<IBaseDal>().ToList();
            Assert.Equal(2, pair.Count);

            // DeleteData on the single point and DeleteList on the pair both succeed. The next
            // Load shows neither the saved id nor any Batch name.
            Assert.True(stored.DeleteData(stored).ResultFlg);
            Assert.True(stored.DeleteList(pair).ResultFlg);
            map = AirportMapTests.Load();
            Assert.DoesNotContain(map.PointInfos, p => p.PointId == stored.PointId || p.PointName.StartsWith("Batch"));
        }

        [Fact]
        public void SavedRoadWithItsPointsShowsInTheNextLoadAndDeletes()
        {
            AirPortData map = AirportMapTests.Load();
            RoadInfo road = new RoadInfo().Add(map);
            road.RoadName = "滑行道B";
            foreach (string name in new[] { "A1", "A3" })
            {
                // RoadPoint.Add(road) ties each road point to the road; A1 and A3 are added in
                // that order.
                RoadPoint roadPoint = new RoadPoint().Add(road);
                roadPoint.Point = map.PointInfos.Single(s => s.PointName == name);
                road.RoadPoints.Add(roadPoint);
            }
            BaseResultEnt saved = road.SaveData(road);
            Assert.True(saved.ResultFlg, saved.ResultMsg);
            var stored = (RoadInfo)saved.ResultData;

            map = AirportMapTests.Load();
            RoadInfo back = map.RoadInfos.Single(s => s.RoadId == stored.RoadId);
            // Ordering the reloaded road points by SeqNo gives A1 then A3, so the sequence numbers
            // keep the order in which the points were added. The road is also drawn among the new
            // map's shapes.
            Assert.Equal(new[] { "A1", "A3" }, back.RoadPoints.OrderBy(o => o.SeqNo).Select(s => s.Point.PointName));
            Assert.Contains(back, AirportMapTests.Shapes(map));

            // After DeleteData, a further Load no longer has the road's id.
            Assert.True(back.DeleteData(back).ResultFlg);
            Assert.DoesNotContain(AirportMapTests.Load().RoadInfos, r => r.RoadId == stored.RoadId);
        }

        [Fact]
        public void SavedTowerStandAndParkShowInTheNextLoad()
        {
            AirPortData map = AirportMapTests.Load();
            RoadInfo lead = map.RoadInfos.Single(s => s.RoadId == 3);
            // A tower on A3, plus a stand and a park citing road 3, are each saved on their own.
            // ResultData carries the new ids used to find them after the reload.
            TowerInfo tower = new TowerInfo().Add(map);
            tower.Point = map.PointInfos.Single(s => s.PointName == "A3");
            AirportStandsInfo stand = new AirportStandsInfo().Add(map);
            stand.AirportStandsName = "102";
            stand.CiteRoad = lead;
            VehicleParkInfo park = new VehicleParkInfo().Add(map);
            park.VehicleParkName = "P2";
            park.CiteRoad = lead;
            var towerSaved = (TowerInfo)tower.SaveData(tower).ResultData;
            var standSaved = (AirportStandsInfo)stand.SaveData(stand).ResultData;
            var parkSaved = (VehicleParkInfo)park.SaveData(park).ResultData;

            map = AirportMapTests.Load();
            List<BaseShape> shapes = AirportMapTests.Shapes(map);
            // After the reload, the tower's point resolves to A3 and the stand to road 3 with its
            // shapes built.
            Assert.Equal("A3", map.TowerInfos.Single(s => s.TowerId == towerSaved.TowerId).Point.PointName);
            AirportStandsInfo standBack = map.AirportStandsInfos.Single(s => s.AirportStandsId == standSaved.AirportStandsId);
            Assert.Equal(3, standBack.CiteRoad.RoadId);
            Assert.NotEmpty(standBack.ListShapes);
            VehicleParkInfo parkBack = map.VehicleParkInfos.Single(s => s.VehicleParkId == parkSaved.VehicleParkId);
            Assert.Contains(parkBack, shapes);

            // The three are deleted through DeleteData, DeleteList and DeleteData. TowerInfos is
            // coalesced with an empty list in case it comes back null once no tower is left.
            Assert.True(towerSaved.DeleteData(towerSaved).ResultFlg);
            Assert.True(standBack.DeleteList(new List<IBaseDal> { standBack }).ResultFlg);
            Assert.True(parkBack.DeleteData(parkBack).ResultFlg);
            map = AirportMapTests.Load();
            Assert.DoesNotContain(map.TowerInfos ?? new List<TowerInfo>(), t => t.TowerId == towerSaved.TowerId);
            // With the saved records gone, exactly one stand and one park remain.
            Assert.Single(map.AirportStandsInfos);
            Assert.Single(map.VehicleParkInfos);
        }

        [Fact]
        public void EditorListsPointTypesAndNavigation()
        {
            AirPortData map = AirportMapTests.Load();
            AirportMapTests.Shapes(map);
            // Counts for airport 1: two lamps, one vehicle park, one runway configuration, one
            // light type and eight layers; A1 is among the point collection's points.
            Assert.Equal(2, new LampInfo().GetList(1).ResultList.Count());
            Assert.Single(new VehicleParkInfo().GetVehicleParkList("1").ResultList);
            Assert.Single(new RunwayConfig().GetList().ResultList);
            var collection = (PointCollectionModel)new PointCollectionModel().GetData(1).ResultData;
            Assert.Contains(collection.PointInfos, p => p.PointName == "A1");
            Assert.Single(LightHelper.GetLightType(1));
            Assert.Equal(8, LightHelper.GetLayerInfo(1).Count);
            // With the tree node named RoadInfo, GetDataList gives three roads from the map passed
            // in MapData.
            var roads = new RoadInfo().GetDataList<RoadInfo>(new MapParamsDal { MapData = map, TreeNode = new AbstractBaseDal { Name = "RoadInfo" } });
            Assert.Equal(3, roads.ResultList.Count());

            // A point type applied to a new point gives it the type's colours and layers.
            var type = (PointTypeInfo)Assert.Single(new PointTypeInfo().GetPointType(2, null).ResultList);
            // Applying the single type that GetPointType returns sets the point's PointTypeId to 1
            // and its label layer to 2.
            PointInfo point = new PointInfo().Add(map);
            point.InitPointType(type, map);
            Assert.Equal(1, point.PointTypeId);
            Assert.Equal(2, point.LabelLayer.LayerId);

            // Centre of the runway road and the nearest point on it.
            RoadInfo runway = map.RoadInfos.Single(s => s.RoadId == 1);
            // Road 1's centre has Y 3300000. The nearest point on it to (400010, 3300500) keeps Y
            // and drops the 10 m offset to X 400000, which is the foot of the perpendicular onto a
            // stretch along X = 400000.
            BasePoint centre = runway.GetCenter();
            Assert.Equal(3300000, centre.Y, 6);
            BasePoint near = runway.GetApproach(new BasePoint(400010, 3300500));
            Assert.Equal(400000, near.X, 6);
            Assert.Equal(3300500, near.Y, 6);

            // A lighting-module record for a lamp on the map updates it; a new one is handed on.
            var added = new List<IBaseDal>();
            // The model with LampId 1 renames the existing lamp to L1b without calling the
            // callback. The model with no LampId makes a new lamp, L3, that goes to the callback.
            // The fact that added holds exactly one item shows both.
            LightHelper.AddLightInfoToMapData(new LightModel { AirportId = 1, LampId = 1, LampName = "L1b", FlashFlag = 0 }, map, (l, st, op) => added.Add(l));
            LightHelper.AddLightInfoToMapData(new LightModel { AirportId = 1, LampName = "L3", FlashFlag = 0 }, map, (l, st, op) => added.Add(l));
            Assert.Equal("L1b", map.LampInfos.Single(s => s.LampId == 1).LampName);
            Assert.Equal("L3", ((LampInfo)added.Single()).LampName);
            // A sequence group whose relation carries no lamp record still builds its lamp.
            var relations = new List<LampGroupRelationModel> { new LampGroupRelationModel { LampId = 2 } };
            // The relation has LampId 2 but no LampInfo, yet the group built from it holds one
            // lamp with LampId 2.
            OrderLampInfo group = new OrderLampInfo().Add(new LightSequenceFlashGroupModel { LampGroupRelations = relations }, map);
            Assert.Equal(2, group.LampInfos.Single().LampId);
        }

        [Fact]
        public void TurnAuxiliaryIsAddedModifiedAndCancelledOnTheCanvas()
        {
            AirPortData map = AirportMapTests.Load();
            DrawCore dc = Canvas(map);
            Dictionary<string, PointInfo> points = map.PointInfos.ToDictionary(k => k.PointName);
            AuxiliaryInfo guide = new AuxiliaryInfo().Add(map);
            guide.IntersectionPointInfo = points["A2"];
            var turn = new RoadAuxiliary().Add(guide);
            turn.AuxiliaryPointInfo1 = points["A1"];
            turn.AuxiliaryPointInfo2 = points["S101"];
            turn.TurningRadius = 50;
            guide.RoadAuxiliarys = new List<RoadAuxiliary> { turn };
            // Adding the guide puts it in map.AuxiliaryInfos and on the canvas, and the turn's
            // Radius follows its TurningRadius of 50.
            guide.ModifyToSource(map, StateType.Add, OperateType.Add, dc);
            Assert.Contains(guide, map.AuxiliaryInfos);
            Assert.Contains(guide, dc.ListShapes);
            Assert.Equal(50, turn.Radius);

            turn.TurningRadius = 30;
            // Modifying after TurningRadius becomes 30 updates Radius to 30 and leaves one canvas
            // entry for the guide, so the redraw replaces the shape rather than adding another.
            guide.ModifyToSource(map, StateType.Add, OperateType.Modify, dc);
            Assert.Equal(30, turn.Radius);
            Assert.Single(dc.ListShapes, s => s == guide);
            // Cancelling while the guide is still in the Add state removes it from the map list
            // and from the canvas.
            guide.ModifyToSource(map, StateType.Add, OperateType.Cancel, dc);
            Assert.DoesNotContain(guide, map.AuxiliaryInfos);
            Assert.DoesNotContain(guide, dc.ListShapes);
        }
    }
}
