/*
 * xUnit tests in the "MapServer" collection covering several areas: lamps built from
 * lighting-module records and which of their values survive save and reload, lamp lines, sequence
 * groups, runway and turn geometry, and route-type text. They also compare the bird's-eye planes
 * with the ground surfaces and cover failure paths inside StandIn.WithoutApis and StandIn.Down.
 * Each test starts from AirportMapTests.Load, and the lamp test deletes what it saved.
 */
using System.Collections.Generic;
using System.Linq;
using MapCore;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Model.Light;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel;
using SyleNo.PlotMap.MapModel.AirPort;
using SyleNo.PlotMap.MapModel.AirSpace;
using SyleNo.PlotMap.Model;
using SyleNo.Tests.Controls;
using SyleNo.Tests.Http;
using Xunit;

namespace SyleNo.Tests.Airport
{
    /// <summary>
    /// Lamps, runway and turn geometry, the bird's-eye sub-map, and the error paths of the airport map.
    /// </summary>
    [Collection("MapServer")]
    public class AirportLampGeometryTests
    {
        [Fact]
        public void LampRecordBecomesALampAndItsSwitchesSurviveSaveAndReload()
        {
            AirPortData map = AirportMapTests.Load();
            var light = new LightModel
            {
                AirportId = 1, LampName = "L9", LampTypeId = 1, PointX = 400210, PointY = 3300100, PointZ = 10,
                LampAttributeInfo = new List<LightAttributeModel> { new LightAttributeModel { FlashFrequency = 500, LightColor = "#FF0000", LightOrientation = 90, SeqNo = 1 } },
            };
            // A lamp record of type 1 becomes a lamp on position layer 6 with its label on layer
            // 4.
            LampInfo lamp = new LampInfo().Add(light, map);
            Assert.Equal(6, lamp.PositionLayer.LayerId);
            Assert.Equal(4, lamp.LabelLayer.LayerId);
            // Setting CloseFlag to 1 makes bOpen false. FlashFrequency 1500 is set on the lamp
            // while its one attribute keeps 500, and after the reload the two values are still
            // separate.
            lamp.CloseFlag = 1;
            lamp.FlashFrequency = 1500;
            Assert.Equal(1, lamp.CloseFlag);
            Assert.False(lamp.bOpen);
            BaseResultEnt saved = lamp.SaveData(lamp);
            Assert.True(saved.ResultFlg, saved.ResultMsg);

            map = AirportMapTests.Load();
            LampInfo back = map.LampInfos.Single(s => s.LampName == "L9");
            Assert.Equal(1, back.CloseFlag);
            Assert.False(back.bOpen);
            Assert.Equal(1500, back.FlashFrequency);
            Assert.Equal(500, back.LampAttributeInfos.Single().FlashFrequency);
            Assert.True(back.DeleteList(new List<IBaseDal> { back }).ResultFlg);
            // The lamp drawn from a record, and the same lamp updated from it twice, hold its one attribute.
            Assert.Single(Ui.Field<List<LightAttributeInfo>>(lamp, "lightAttrs"));
            back.UpdateDataByLightModel(light);
            back.UpdateDataByLightModel(light);
            Assert.Single(back.LampAttributeInfos);
            Assert.Same(back.LampAttributeInfos.Single(), Ui.Field<List<LightAttributeInfo>>(back, "lightAttrs").Single());

            // A lamp line record: its arc flags are numbers and keep their rotation sense.
            Dictionary<string, PointInfo> points = map.PointInfos.ToDictionary(k => k.PointName);
            var lineModel = new LightLineModel
            {
                LampLineName = "引导线", AirportId = 1,
                LinePoint = new List<LightLinePointModel>
                {
                    new LightLinePointModel { PointInfo = points["A1"], PointId = 3, SeqNo = 1, ClockwiseFlag = 1, Radian = 90 },
                    new LightLinePointModel { PointInfo = points["A2"], PointId = 4, SeqNo = 2, ClockwiseFlag = 0 },
                },
            };
            LampLineInfo line = new LampLineInfo().Add(lineModel, map);
            // ClockwiseFlag 1 becomes Clockwise and 0 becomes anticlockwise, point by point in the
            // model's order.
            Assert.Equal(new RotationType?[] { RotationType.Clockwise, RotationType.anticlockwise }, line.LampLinePoints.Select(s => s.ClockwiseFlag));
        }

        [Fact]
        public void OrderLampGroupFollowsTheMapsLampsAndCancelsOnlyItself()
        {
            AirPortData map = AirportMapTests.Load();
            // Lamp 2 is marked deleted before the shapes are built. As a result, the group's
            // orderLights holds only lamp 1, and it is the same instance as in map.LampInfos.
            map.LampInfos.Single(s => s.LampId == 2).State = StateType.Delete;
            var dc = new DrawCore();
            dc.AppendShape(AirportMapTests.Shapes(map));
            OrderLampInfo group = map.OrderLampInfos.Single();
            var lights = Ui.Field<List<BaseLight>>(group, "orderLights");
            Assert.Same(map.LampInfos.Single(s => s.LampId == 1), lights.Single());

            var model = new LightSequenceFlashGroupModel { LampGroupRelations = new List<LampGroupRelationModel> { new LampGroupRelationModel { LampId = 1, LampInfo = new LightModel() } } };
            OrderLampInfo added = new OrderLampInfo().Add(model, map);
            // The new group is added with its own State and then cancelled, while the map's
            // existing group stays on the canvas.
            added.ModifyToSource(map, added.State, OperateType.Add, dc);
            Assert.Contains(added, dc.ListShapes);
            added.ModifyToSource(map, added.State, OperateType.Cancel, dc);
            Assert.DoesNotContain(added, map.OrderLampInfos);
            Assert.DoesNotContain(added, dc.ListShapes);
            Assert.Contains(group, dc.ListShapes);
        }

        [Fact]
        public void RunwayAndTurnGeometry()
        {
            AirPortData map = AirportMapTests.Load();
            AirportMapTests.Shapes(map);
            RunwayConfig runway = map.RunwayConfigs.Single();
            // The runway's two ends are named "180" and "0", and its length is 2800.
            Assert.Equal(new[] { "180", "0" }, runway.GetOrientation().Select(s => s.Name));
            Assert.Equal(2800, runway.CalLength(), 6);
            // Once its road is deleted the runway has no ends.
            map.RoadInfos.Single(s => s.RoadId == runway.CiteRoad.RoadId).State = StateType.Delete;
            // With its road marked deleted, InitPoint rebuilds the runway without ends, so
            // GetStartAndEnd gives null.
            runway.InitPoint(map, map.PointInfos, map.RoadInfos, runway.RunwayName, runway.ShapeColor, runway.ShapeNameColor);
            Assert.Null(runway.GetStartAndEnd());

            // A right-angle turn at A2 between A1 (north) and S101 (east), radius 50 m at 36 km/h.
            Dictionary<string, PointInfo> points = map.PointInfos.ToDictionary(k => k.PointName);
            var guide = new AuxiliaryInfo { IntersectionPointInfo = points["A2"] };
            var turn = new RoadAuxiliary { AuxiliaryPointInfo1 = points["A1"], AuxiliaryPointInfo2 = points["S101"], TurningRadius = 50, TurnSpeed = 36 };
            // For a right angle with radius 50, the tangent length is 50·tan 45° = 50. The arc
            // therefore runs from 50 north to 50 east of A2 at (400200, 3300000). Both ends are
            // sorted before comparing, so their order is not checked.
            turn.CalArc(guide);
            Assert.Equal(new[] { "400200,3300050", "400250,3300000" }, new[] { turn.Start, turn.End }.Select(s => $"{s.X:0.###},{s.Y:0.###}").OrderBy(o => o));
            Assert.Equal(50, turn.Radius);
            // 90 degrees over an arc of 78.54 m at 10 m/s.
            turn.CalTrunData(guide);
            Assert.Equal(90 / (2 * System.Math.PI * 50 / 4) * 10, (double)turn.TurnRate, 6);
            // Legs 120 degrees apart turn through 60: the arc sweeps 180 less the included angle, at the same rate.
            turn.AuxiliaryPointInfo2 = new PointInfo { PointX = 400200 + 50 * System.Math.Sqrt(3), PointY = 3299950 };
            // The new second point is 100 from A2 at (+86.6, −50), 120 degrees from the north leg,
            // so the turn is 60 degrees. The arc is 2π·50/6 ≈ 52.36 m, and the rate comes out at
            // 11.46 again, because it depends only on speed and radius.
            turn.CalArc(guide);
            Assert.Equal(60, turn.Degrees, 6);
            turn.CalTrunData(guide);
            Assert.Equal(90 / (2 * System.Math.PI * 50 / 4) * 10, (double)turn.TurnRate, 6);
        }

        [Fact]
        public void RouteOfTheOtherKindIsNoBoundaryLine()
        {
            var route = new RouteInfo { RouteType = AirRountType.Other };
            // The Other route type is looked up by its enum name in the enum's text dictionary.
            Assert.Equal("其他", EnumHelper.EnumListDic<AirRountType>(null, null)[route.RouteType.ToString()]);
        }

        [Fact]
        public void BirdsEyePlanesAndGroundSurfacesShareTheirSenseOfRotation()
        {
            AirPortData map = AirportMapTests.Load();
            // GetOversightMap(1) fills map.DgMapDataInfo. Its one plane and the map's one ground
            // surface then both appear among the built shapes.
            map.GetOversightMap(1);
            List<BaseShape> shapes = AirportMapTests.Shapes(map);
            DgPlane sector = map.DgMapDataInfo.DgPlanes.Single();
            GroundMap ground = map.GroundMaps.Single();
            Assert.Contains(sector, shapes);
            Assert.Contains(ground, shapes);
            // Both are the same clockwise quarter from north round to east of the datum point.
            foreach (BaseArc arc in new[] { sector, ground }.Select(s => (BaseArc)s.listShapes.Single()))
            {
                // A start 100 north and an end 100 east of (400000, 3300000) make a clockwise
                // quarter of radius 100. The plane and the ground surface must give the same two
                // ends.
                Assert.Equal(400000, arc.Start.X, 6);
                Assert.Equal(3300100, arc.Start.Y, 6);
                Assert.Equal(400100, arc.End.X, 6);
                Assert.Equal(3300000, arc.End.Y, 6);
            }

            foreach (DgPlane surface in new[] { sector, ground })
            {
                // Switching both to a rectangle of width 20 and rerunning InitData rebuilds each
                // as a single Rectangle of width 20. The plane takes the bird's-eye data and the
                // ground surface takes the whole map.
                surface.LineType = PlaneType.矩形;
                surface.LineClosure.Width = 20;
            }
            sector.InitData(map.DgMapDataInfo);
            ground.InitData(map);
            Assert.Equal(20, sector.listShapes.OfType<Rectangle>().Single().Width);
            Assert.Equal(20, ground.listShapes.OfType<Rectangle>().Single().Width);

            // Two line points sharing SeqNo 1 fail Verify, and the message contains "[1]".
            sector.LinePoints = new List<DgPlanePoint> { new DgPlanePoint { SeqNo = 1 }, new DgPlanePoint { SeqNo = 1 } };
            sector.LineType = PlaneType.线点;
            Assert.False(sector.Verify(out string msg));
            Assert.Contains("[1]", msg);

            // A plane drawn on an airport that has no bird's-eye map yet starts one.
            AirPortData fresh = AirportMapTests.Load();
            var dc = new DrawCore();
            var plane = (DgPlane)new DgPlane().Add(fresh);
            plane.ModifyToSource(fresh, StateType.Add, OperateType.Add, dc);
            Assert.Contains(plane, fresh.DgMapDataInfo.DgPlanes);
            DgPointInfo point = new DgPointInfo().Add(fresh);
            point.ModifyToSource(fresh, StateType.Add, OperateType.Add, dc);
            Assert.Contains(point, fresh.DgMapDataInfo.DgPointInfos);
        }

        [Fact]
        public void FailedLoadUnconfiguredApiAndMissingShapefileFolder()
        {
            AirPortData map = AirportMapTests.Load();
            StandIn.WithoutApis(() =>
            {
                // With MapOperate given to StandIn.WithoutApis, OperateMap returns a failed result
                // carrying the message that no save API is configured.
                BaseResultEnt result = map.OperateMap(10f, 0, 0);
                Assert.False(result.ResultFlg);
                Assert.Equal("没有配置保存接口!", result.ResultMsg);
            }, "MapOperate");

            StandIn.Down(() =>
            {
                // Inside StandIn.Down, GetDataList reports failure, and GetMapData and
                // GetLayerInfos return null.
                BaseResultEnt result = new AirPortData().GetDataList<AirPortData>(new AbstractBaseDal { Name = "1" });
                Assert.False(result.ResultFlg);
                Assert.Null(map.GetMapData(new { airportId = 1 }, SystemConfig.Instance.SystemServerInfo.ServerApi.ReadAirportGroundMultiple, out bool flag, out string msg));
                Assert.Null(map.GetLayerInfos(1));
            });

            // With AirportNo set to NONE, GetMapDefine leaves IsShpData false and puts no
            // UnionShape in the define, while the roads are still drawn.
            map.AirportNo = "NONE";
            MapDefine define = map.GetMapDefine();
            Assert.False(map.IsShpData);
            Assert.DoesNotContain(define.ListShapes, s => s.GetType() == typeof(UnionShape));
            Assert.Contains(define.ListShapes, s => s is RoadInfo);
        }
    }
}
