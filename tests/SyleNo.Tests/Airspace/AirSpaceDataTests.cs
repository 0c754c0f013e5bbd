/*
 * Loads airspace 1 through the static Load helper and checks what the model builds and does from
 * there. GetMapDefine turns the loaded records into the shape list, which the tests inspect by
 * type and id. Other tests edit elements through ModifyToSource against a DrawCore canvas, save
 * and delete records and then reload, and check the Verify limits. Load must set AirportId and the
 * layer catalogue before any shapes are built, because the layer switches decide what is shown.
 * The MapServer collection keeps xUnit from running these tests in parallel with the other classes
 * that share the same server data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MapCore;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel;
using SyleNo.PlotMap.MapModel.AirPort;
using SyleNo.PlotMap.MapModel.AirSpace;
using SyleNo.PlotMap.MapModel.LayerInfo;
using Xunit;

namespace SyleNo.Tests.Airspace
{
    /// <summary>
    /// The airspace map as the editor loads, draws and edits it, against the stand-in map data server.
    /// </summary>
    [Collection("MapServer")]
    public class AirSpaceDataTests
    {
        /// <summary>
        /// Airspace 1 as the editor opens it: the map with its layer catalogue.
        /// </summary>
        internal static AirSpaceData Load()
        {
            // The factory's map only issues the read; the map under test is the one returned in
            // ResultData, so map is reassigned once the flag is checked.
            var map = (AirSpaceData)new AirSpaceMapDataFactory().CreateMapData();
            BaseResultEnt result = map.GetDataList<AirSpaceData>(new AbstractBaseDal { Name = "1" });
            Assert.True(result.ResultFlg, result.ResultMsg);
            map = Assert.IsType<AirSpaceData>(result.ResultData);
            // These are set on the returned object because GetDataList hands back a fresh
            // instance; the catalogue for id 1 is what GetMapDefine later reads to hide shapes on
            // switched-off layers.
            map.AirportId = 1;
            map.LayerInfos = map.GetLayerInfos(1);
            return map;
        }

        [Fact]
        public void AirspaceLoadsAndBuildsOneShapeOfEachLineKind()
        {
            AirSpaceData map = Load();
            Assert.All(map.LayerInfos, a => Assert.IsType<AirspaceLayerInfo>(a));
            Assert.Contains(map.LayerInfos, l => l.LayerId == 14);

            List<BaseShape> shapes = map.GetMapDefine().ListShapes;
            // Keyed by AirspaceLineId, so a duplicate id among the built lines would throw here;
            // each line's child shapes show which kind it was drawn as.
            var lines = shapes.OfType<AirSpaceLineInfo>().ToDictionary(k => k.AirspaceLineId, v => v.ListShapes);
            Assert.Equal(new[] { typeof(BaseLine), typeof(BaseArc) }, lines[1].Select(s => s.GetType()));
            Assert.IsType<BaseCircle>(Assert.Single(lines[2]));
            Assert.Equal(new[] { typeof(BaseArc), typeof(BaseLine), typeof(BaseLine) }, lines[3].Select(s => s.GetType()));
            Assert.False(Assert.IsType<Rectangle>(Assert.Single(lines[4])).bRadius);
            Assert.True(Assert.IsType<Rectangle>(Assert.Single(lines[5])).bRadius);

            PlaneMapInfo area = Assert.Single(shapes.OfType<PlaneMapInfo>());
            Assert.Equal(3, area.ListShapes.Count);
            ExtendedLineInfo extended = Assert.Single(shapes.OfType<ExtendedLineInfo>());
            Assert.Equal(2, extended.ListShapes.OfType<FiveSideLine>().Count());
            Assert.Equal(map.PointInfos.Count, shapes.OfType<AirSpacePointInfo>().Count());
            Assert.True(shapes.OfType<AirSpacePointInfo>().All(a => a.bShow));

            var points = new List<BasePointInfo> { map.PointInfos[0], map.PointInfos[1], new PointInfo { PointId = 3 } };
            area.InitPoint(map, points, "", 0, 0);
            Assert.Equal(2, area.ListShapes.Count);
            AirSpaceLineInfo line = shapes.OfType<AirSpaceLineInfo>().Single(s => s.AirspaceLineId == 1);
            line.InitPoint(map, points, "", 0, 0);
            Assert.IsType<BaseLine>(Assert.Single(line.ListShapes));
        }

        [Fact]
        public void BaseMapShapefilesComeFirstAsLockedShapes()
        {
            // The first three built shapes must be the base-map shapefile layers, locked on layer
            // id -999; the cast throws if anything else comes first.
            List<UnionShape> baseMap = Load().GetMapDefine().ListShapes.Take(3).Cast<UnionShape>().ToList();
            Assert.All(baseMap, b => Assert.True(b.bLock && b.locationLayer.LayerID == -999));
            Assert.Equal(new[] { "line", "point", "polygon" }, baseMap.Select(s => s.locationLayer.LayerName).OrderBy(o => o));
            Assert.IsType<MultiLine>(Assert.Single(baseMap.Single(s => s.locationLayer.LayerName == "line").ListShapes));
        }

        [Fact]
        public void ExtendedLineFollowsItsRunwayOnTheAirportMap()
        {
            // Airport 1 is read straight from a new AirPortData, without the factory or layer
            // setup, since only its extended lines are checked.
            BaseResultEnt result = new AirPortData().GetDataList<AirPortData>(new AbstractBaseDal { Name = "1" });
            Assert.True(result.ResultFlg, result.ResultMsg);
            var airport = Assert.IsType<AirPortData>(result.ResultData);

            // A Radian of -270 on this config makes the built arc a large one, which the bSmallArc
            // check below confirms.
            airport.ExtendedLineInfos[0].FiveSideLines[1].FiveSideLineConfigs[1].Radian = -270;
            List<BaseShape> shapes = airport.GetMapDefine().ListShapes;
            ExtendedLineInfo extended = Assert.Single(shapes.OfType<ExtendedLineInfo>());
            List<FiveSideLine> sides = extended.ListShapes.OfType<FiveSideLine>().ToList();
            // The first five-side line is OneSide and the second FiveSides; only the second holds
            // a UnionShape, made of a line followed by an arc.
            Assert.Equal(new[] { (int)FiveSlideType.OneSide, (int)FiveSlideType.FiveSides }, sides.Select(s => (int)s.FiveSlideType));
            UnionShape fiveSides = Assert.Single(sides[1].ListShapes.OfType<UnionShape>());
            Assert.Equal(new[] { typeof(BaseLine), typeof(BaseArc) }, fiveSides.ListShapes.Select(s => s.GetType()));
            Assert.False(((BaseArc)fiveSides.ListShapes[1]).bSmallArc);
        }

        [Fact]
        public void NewElementsGoOnAndOffTheCanvasWithTheMap()
        {
            AirSpaceData map = Load();
            // The canvas starts with the map's shapes, so each edit below can be checked by
            // whether the element is on or off dc.ListShapes.
            var dc = new DrawCore();
            dc.AppendShape(map.GetMapDefine().ListShapes);

            // Add names the line after those already in the map and puts it on layer 14; the
            // counter only advances once the line is committed, as the NewLine2 check after
            // ModifyToSource shows.
            AirSpaceLineInfo line = new AirSpaceLineInfo().Add(map);
            Assert.Equal("NewLine1", line.AirspaceLineName);
            Assert.Equal(14, line.PositionLayer.LayerId);
            // Cloned before any points are added, so its empty LinePoints proves the clone gets
            // its own list.
            var empty = (AirSpaceLineInfo)line.Clone();
            foreach (int pointId in new[] { 1, 3 })
            {
                // LinePoint.Add numbers the new point from the list it is given; two points added
                // in turn get SeqNo 1 and 2.
                LinePoint point = new LinePoint().Add(line.LinePoints);
                point.AirspacePointId = pointId;
                line.LinePoints.Add(point);
            }
            Assert.Equal(new int?[] { 1, 2 }, line.LinePoints.Select(s => s.SeqNo));
            Assert.Empty(empty.LinePoints);
            // Add followed by Modify must leave the line on the canvas exactly once, which the
            // Single check enforces.
            line.ModifyToSource(map, StateType.Add, OperateType.Add, dc);
            line.ModifyToSource(map, StateType.Add, OperateType.Modify, dc);
            Assert.Single(dc.ListShapes, w => w == line);
            Assert.IsType<BaseLine>(Assert.Single(line.ListShapes));
            Assert.Equal("NewLine2", new AirSpaceLineInfo().Add(map).AirspaceLineName);
            // With points 1 and 3 the line's centre has X 410000, and GetApproach for (410000,
            // 3300000) gives Y 3304000.
            Assert.Equal(410000, line.GetCenter().X);
            Assert.Equal(3304000, line.GetApproach(new BasePoint(410000, 3300000)).Y, 6);
            AirSpaceLineInfo copy = line.Clone() as AirSpaceLineInfo;
            Assert.NotSame(line.LinePoints[0], copy.LinePoints[0]);
            // Cancelling a line still in Add state removes it from both the map's AirspaceLines
            // and the canvas.
            line.ModifyToSource(map, StateType.Add, OperateType.Cancel, dc);
            Assert.DoesNotContain(line, map.AirspaceLines);
            Assert.DoesNotContain(line, dc.ListShapes);

            AirSpacePointInfo start = map.PointInfos[0];
            // Given the first map point, 90, 10000 and 2, Add returns two points named in turn
            // whose X values differ by 20000, twice the 10000.
            List<BasePointInfo> both = new AirSpacePointInfo().Add(map, null, start, 90, 10000, 2);
            Assert.Equal(new[] { "NewPoint1", "NewPoint2" }, both.Select(s => s.PointName));
            Assert.Equal(20000, both[0].PointX - both[1].PointX, 6);
            AirSpacePointInfo point1 = new AirSpacePointInfo().Add(map);
            Assert.Equal(11, point1.LabelLayer.LayerId);
            point1.ModifyToSource(map, StateType.Add, OperateType.Add, dc);
            Assert.Equal("NewPoint2", new AirSpacePointInfo().Add(map).PointName);
            // Deleting a committed point removes it from the map's PointInfos and from the canvas.
            point1.ModifyToSource(map, StateType.Normal, OperateType.Delete, dc);
            Assert.DoesNotContain(point1, map.PointInfos);
            Assert.DoesNotContain(point1, dc.ListShapes);

            PlaneMapInfo area = new PlaneMapInfo().Add(map);
            area.ModifyToSource(map, StateType.Add, OperateType.Add, dc);
            // After one PlaneMapInfo is committed, a new AirspaceMapInfo is named NewMap2, so the
            // two count areas together.
            Assert.Equal("NewMap2", new AirspaceMapInfo().Add(map).MapName);
            Assert.Contains(area, dc.ListShapes);
            area.ModifyToSource(map, StateType.Add, OperateType.Cancel, dc);
            Assert.DoesNotContain(area, dc.ListShapes);

            // Updating the map's existing extended line rebuilds it in place: it stays once on the
            // canvas, its first child is a BaseLine spanning 4000 in Y, and the -270 config again
            // gives a large arc.
            ExtendedLineInfo extended = map.ExtendedLineInfos[0];
            extended.Length = 4000;
            extended.FiveSideLines[1].FiveSideLineConfigs[1].Radian = -270;
            extended.ModifyToSource(map, StateType.Update, OperateType.Modify, dc);
            Assert.Single(dc.ListShapes, w => w == extended);
            Assert.False(extended.FiveSideLines[1].ListShapes.OfType<UnionShape>().Single().ListShapes.OfType<BaseArc>().Single().bSmallArc);
            var centre = (BaseLine)extended.ListShapes[0];
            Assert.Equal(4000, Math.Abs(centre.Start.Y - centre.End.Y), 3);
            // ExtendedLineInfo.Add needs no map; deleting an added one takes it off the map's list
            // and the canvas.
            ExtendedLineInfo added = new ExtendedLineInfo().Add();
            added.ModifyToSource(map, StateType.Add, OperateType.Add, dc);
            Assert.Contains(added, dc.ListShapes);
            added.ModifyToSource(map, StateType.Add, OperateType.Delete, dc);
            Assert.DoesNotContain(added, map.ExtendedLineInfos);
            Assert.DoesNotContain(added, dc.ListShapes);
        }

        [Fact]
        public void AirwayClonesItsOwnPointsAndRedrawsFromThem()
        {
            AirSpaceData map = Load();
            AirwayInfo airway = new AirwayInfo().Add(map);
            // Cloned while empty, so the points added to the copy leave the original's RountPoints
            // untouched.
            var copy = (AirwayInfo)airway.Clone();
            copy.RountPoints.AddRange(new[] { 1, 3, 99 }.Select((id, i) => new RountPoint { AirspacePointId = id, SeqNo = i }));
            Assert.Empty(airway.RountPoints);
            // Point ids 1, 3 and 99 with SeqNo 0 to 2 draw as one BaseLine; once the points are
            // cleared, InitPoint leaves no shapes.
            copy.InitPoint(map);
            Assert.IsType<BaseLine>(Assert.Single(copy.ListShapes));
            Assert.NotNull(copy.GetCenter());
            copy.RountPoints.Clear();
            copy.InitPoint(map);
            Assert.Empty(copy.ListShapes);
        }

        [Fact]
        public void SavedElementsShowInTheNextLoadAndDeletedOnesDoNot()
        {
            AirSpaceData map = Load();
            AirSpaceLineInfo line = new AirSpaceLineInfo().Add(map);
            line.AirspaceLineType = AirspaceLineType.Circular;
            line.LineTypeClosureInfo.LengthRadius = 5000;
            // Each element is saved through SaveData, and the copy in ResultData carries the ids
            // the reload checks look for.
            var savedLine = (AirSpaceLineInfo)line.SaveData(line).ResultData;
            var area = (AirspaceMapInfo)new AirspaceMapInfo().SaveData(new AirspaceMapInfo().Add(map)).ResultData;
            AirSpacePointInfo point = new AirSpacePointInfo().Add(map);
            var savedPoint = (AirSpacePointInfo)point.SaveData(point).ResultData;
            ExtendedLineInfo extended = new ExtendedLineInfo().Add();
            extended.AirspaceId = 1;
            extended.FiveSlideName = "RWY36延长线";
            var savedExtended = (ExtendedLineInfo)extended.SaveData(extended).ResultData;

            AirSpaceData reloaded = Load();
            Assert.Equal(AirspaceLineType.Circular, Assert.Single(reloaded.AirspaceLines, l => l.AirspaceLineId == savedLine.AirspaceLineId).AirspaceLineType);
            Assert.Single(reloaded.PlaneMapInfos, m => m.MapId == area.MapId);
            Assert.Single(reloaded.PointInfos, p => p.PointId == savedPoint.PointId && p.PointName == "NewPoint1");
            Assert.Single(reloaded.ExtendedLineInfos, e => e.ExtendedLineId == savedExtended.ExtendedLineId);
            Assert.Single(new AirSpacePointInfo().GetDataList<AirSpacePointInfo>().ResultList, p => p.Key == savedPoint.Key);
            Assert.Single(new AirspaceMapInfo().GetDataList<AirspaceMapInfo>(null).ResultList, m => m.Key == area.Key);
            // GetList(1) returns two extended lines while the saved one exists and one after it is
            // deleted.
            Assert.Equal(2, extended.GetList(1).ResultList.Count());

            // Every saved element is deleted again so that the reload matches the first load's
            // keys and counts, as later tests expect.
            Assert.True(savedLine.DeleteList(new List<IBaseDal> { savedLine }).ResultFlg);
            Assert.True(area.DeleteList(new List<IBaseDal> { area }).ResultFlg);
            Assert.True(savedPoint.DeleteData(savedPoint).ResultFlg);
            Assert.True(savedExtended.DeleteData(savedExtended).ResultFlg);
            reloaded = Load();
            Assert.Equal(map.AirspaceLines.Select(s => s.Key), reloaded.AirspaceLines.Select(s => s.Key));
            Assert.Equal(map.PlaneMapInfos.Count, reloaded.PlaneMapInfos.Count);
            Assert.Equal(map.PointInfos.Count, reloaded.PointInfos.Count);
            Assert.Single(extended.GetList(1).ResultList);
            // An empty delete list and a SaveList call with point items both fail with the
            // messages checked here rather than throwing.
            Assert.Equal("没有需要删除的数据!", area.DeleteList(new List<IBaseDal>()).ResultMsg);
            Assert.StartsWith("产生的数据类型出现问题", point.SaveList(new[] { point }).ResultMsg);
        }

        [Fact]
        public void DeletedOrIncompleteElementsAndSwitchedOffLayersStayOffTheMap()
        {
            AirSpaceData map = Load();
            map.AirspaceLines.Single(s => s.AirspaceLineId == 2).LineTypeClosureInfo = null;
            map.AirspaceLines.Single(s => s.AirspaceLineId == 3).LineTypeClosureInfo.CentralAngle = 360;
            map.AirspaceLines.Single(s => s.AirspaceLineId == 4).State = StateType.Delete;
            map.PointInfos[0].State = StateType.Delete;
            map.LayerInfos.Single(s => s.LayerId == 11).IsDispaly = false;

            List<BaseShape> shapes = map.GetMapDefine().ListShapes;
            Assert.Equal(new int?[] { 1, 5 }, shapes.OfType<AirSpaceLineInfo>().Select(s => s.AirspaceLineId));
            Assert.Equal(map.PointInfos.Count - 1, shapes.OfType<AirSpacePointInfo>().Count());
            Assert.DoesNotContain(shapes.OfType<AirSpacePointInfo>(), a => a.bShow);
        }

        [Fact]
        public void VerifyRejectsUnnamedAreasOversizedSectorsAndRunways()
        {
            // A name of only a space fails the name check; a sector radius of 1000000 fails while
            // 999999 passes, and an extended line of length 1e8 fails while a default one passes.
            var area = new AirspaceMapInfo { MapName = " " };
            Assert.False(area.Verify(out string msg));
            Assert.Equal("面名称必填!", msg);
            area.MapName = "A";
            area.MapType = MapType.Sector;
            area.MapBoundarySector = new AirspaceMapBoundarySector { Radius = 1000000 };
            Assert.False(area.Verify(out msg));
            area.MapBoundarySector.Radius = 999999;
            Assert.True(area.Verify(out msg));
            Assert.False(new ExtendedLineInfo { Length = 1e8 }.Verify(out msg));
            Assert.True(new ExtendedLineInfo().Verify(out msg));
        }
    }
}
