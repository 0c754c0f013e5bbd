/*
 * Tests the map overlay classes end to end: factories turn JSON plans into flight, vehicle and
 * barrier overlays, labels, notices and messages are attached to a flight and checked as it moves
 * and is cloned, and range rings and grouped shapes are built and restyled. Each test builds its
 * own objects, and only the click test waits on events. The class joins the "MapServer"
 * collection, so it runs alone rather than alongside tests that change the client's settings.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using MapCore;
using SyleNo.Common.Common.Helper;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.Block;
using SyleNo.PlotMap.MapModel.Block.BaseOver;
using SyleNo.PlotMap.MapModel.Other;
using Xunit;

namespace SyleNo.Tests.Overlays
{
    /// <summary>
    /// Flights, vehicles and barriers as map overlays, with their labels, notices and messages;
    /// range rings and grouped shapes.
    /// </summary>
    [Collection("MapServer")]
    public class OverlayTests
    {
        /// <summary>
        /// One label cell in the JSON form the factories read: text CA1234 in row 0, spanning
        /// columns 0 to 2, with a Cell value of 2.
        /// </summary>
        private const string Cells = "[{\"FiledName\":\"航班号\",\"Text\":\"CA1234\",\"RowIndex\":0,\"ColumnStartIndex\":0,\"ColumnEndIndex\":2,\"Cell\":2}]";

        /// <summary>
        /// Builds a flight from a fixed plan, placed at (10, 20) facing 90, with only the height
        /// varied. The height is joined into the JSON as a number. The callers use 500 and 100, one
        /// on each side of the factory argument 200.
        /// </summary>
        private static FlightLay Flight(double height)
        {
            return (FlightLay)new FlightLayFactory(200).CreateOverLay("{\"flightPlanId\":7,\"airlinerNo\":\"CA1234\",\"mainWing\":35.8,\"planeLength\":37.6,"
                + "\"visX\":10,\"visY\":20,\"initialOrientation\":90,\"initialHeight\":" + height + ",\"referencePressureType\":0}");
        }

        [Fact]
        public void FactoriesBuildFlightVehicleAndBarrierFromTheirPlans()
        {
            // The tests expect the high flight to start at a fixed width of 21 that ignores scale,
            // and the low one to take its plane length of 37.6 and follow scale. Turning
            // FollowScale on for the high flight switches it to 37.6 as well.
            FlightLay high = Flight(500), ground = Flight(100);
            Assert.Equal(("CA1234", 7, OverType.AirLay, 10d, 20d, 90d), (high.Name, high.Id, high.OverLayType, high.X, high.Y, high.RotateAngle));
            Assert.Equal((21f, false, false), (high.width, high.followScale, high.bShow));
            Assert.Equal((37.6f, true), (ground.width, ground.followScale));
            high.FollowScale = true;
            high.CanChoose = false;
            Assert.Equal((37.6f, false), (high.width, high.CanChoose));

            // The orientation of -90 is expected to come back as 270, so the angle is turned into
            // a value from 0 to 360.
            var vehicle = new VehicleFactory().CreateOverLay("{\"vehiclePlanId\":3,\"vehiclePlanName\":\"V3\",\"visX\":5,\"visY\":6,\"initialOrientation\":-90}");
            Assert.Equal(("V3", 3, OverType.Vehicle, 270d, 10f), (vehicle.Name, vehicle.Id, vehicle.OverLayType, vehicle.RotateAngle, vehicle.width));

            var factory = new BarrierLayFactory();
            const string plan = "{\"otherMotionPlanId\":4,\"otherMotionPlanName\":\"B4\",\"otherMotionId\":1,\"visX\":100,\"visY\":100,\"angle\":90,\"distance\":50,\"initialOrientation\":30}";
            // The expected X of 150 is visX 100 plus distance 50 at angle 90. Rounding to six
            // places allows for floating-point error. Both barriers come from the same plan, so
            // the delete below shows that each instance gets its own ShapeID.
            BarrierImage a = factory.CreateBarrierImage(plan), b = factory.CreateBarrierImage(plan);
            Assert.Equal(("B4", 4, 12f, 8f, 150d, 30d), (a.name, a.ObjId, a.width, a.height, System.Math.Round(a.X, 6), a.RotateAngle));
            var canvas = new DrawCore();
            canvas.AppendShape(new List<BaseShape> { a, b });
            canvas.DeleteShape(a.ShapeID);
            Assert.Same(b, Assert.Single(canvas.ListShapes));
        }

        [Fact]
        public void LabelNoticeAndMessageFollowTheOverlayAndClone()
        {
            var factory = new FlightLayFactory();
            FlightLay flight = Flight(500);
            // Passing Color.Empty leaves the label on the factory's default colours. The blink
            // flag is expected to carry over to the flight's IsBlink.
            flight.DescriptionData = factory.CreateDescription(flight, Cells, Color.Empty, Color.Empty, Color.Empty, 1, 5, Color.Empty, blink: true);
            Notices notice = factory.CreateNotices(flight, null, null);
            notice.Notice.Add(Notices.CreateNotice("a\r\nb\n"));
            var ok = new CControl();
            // The handler receives the control that DoEvent was given, so pressing ok must report
            // ok itself.
            InteractiveMessage message = factory.CreateInteractiveMessage(flight, "?", null, null, null, null, ok, new CControl());
            CControl pressed = null;
            message.AfterBtnMessageEvent += (m, c) => { pressed = c; return true; };
            message.DoEvent(ok);

            Assert.Same(ok, pressed);
            Assert.True(flight.IsBlink);
            Assert.Same(flight.DescriptionData, flight.includeTag);
            // A notice created with null colours is expected to fall back to a dark gray
            // background.
            Assert.Equal((1, Color.DarkGray.ToArgb()), (notice.Notice[0].RowNum, notice.BackgroundColor));

            // Clone must copy the label, notice and message deeply. Moving the copy's label and
            // the copy must leave the original flight and its label at (10, 20), while the copy's
            // attachments follow it to (15, 18).
            var copy = (FlightLay)flight.Clone();
            copy.DescriptionData.Move(10, 0, 1);
            copy.MovePosition(15, 18, 45);
            Assert.Equal((10d, 20d, 10d, 20d), (flight.X, flight.Y, flight.DescriptionData._StarPoint.X, flight.DescriptionData._StarPoint.Y));
            Assert.Equal((15d, 18d, 45d), (copy.X, copy.Y, copy.RotateAngle));
            Assert.Equal((15d, 18d, true), (copy.DescriptionData._StarPoint.X, copy.DescriptionData._StarPoint.Y, copy.DescriptionData._isNewCal));
            Assert.Equal((15d, 18d, 10d), (copy.Notice.LinkX, copy.Notice.LinkY, notice.LinkX));
            Assert.Equal((15d, 18d, 10d), (copy.Message.LinkX, copy.Message.LinkY, message.LinkX));
            Assert.Equal("CA1234", ((DescriptionResolving)copy.DescriptionData.DescriptionResolv[0]).Text);

            // With IsFlowOver off, the message stays at 10 while the notice follows the flight to
            // 0. Setting only PositionX moves the label's start point to 3 but leaves the notice
            // at 0.
            message.IsFlowOver = false;
            flight.MovePosition(0, 0, 0);
            flight.PositionX = 3;
            Assert.Equal((0d, 10d, 3d), (notice.LinkX, message.LinkX, flight.DescriptionData._StarPoint.X));
        }

        [Fact]
        public void LabelCellsColoursAndClicks()
        {
            FlightLay flight = Flight(500);
            // The same call on each factory must give a label tied to that factory's overlay kind,
            // whatever overlay is passed in.
            var labels = new OverLayFactory[] { new FlightLayFactory(), new VehicleFactory(), new BarrierLayFactory() }
                .Select(f => f.CreateDescription(flight, Cells, Color.Empty, Color.Empty, Color.Empty, 1, 5, Color.Empty, blink: true)).ToList();
            Assert.Equal(new[] { OverLayType.显示程序集中的1号图, OverLayType.Vehicle, OverLayType.轻小型障碍物 }, labels.Select(s => s.belongOver).ToArray());
            Assert.All(labels, l => Assert.True(l.IsBlink));
            Description label = labels[1];
            // With Color.Empty given, the vehicle label is expected to default to white text and a
            // red blink start colour.
            Assert.Equal((Color.White.ToArgb(), Color.Red.ToArgb()), (label.MunualColor, label.GlintStartColor));

            label.ModifyDescript("[{\"FiledName\":\"高度\",\"Text\":\"900\",\"Cell\":1},{\"FiledName\":\"速度\",\"Text\":\"250\",\"Cell\":2}]");
            // A cell marked isSelfColor is expected to be skipped by ModifyManualColor, so its
            // colour stays 0 while the first cell turns blue.
            label.DescriptionResolv[1].isSelfColor = true;
            label.ModifyManualColor(Color.Blue);
            label.ModifyBlinkColor(Color.Green, false);
            Assert.Equal(new[] { "900", "250" }, label.DescriptionResolv.Select(s => s.Text));
            Assert.Equal((CellType.Label, Color.Blue.ToArgb(), 0), (label.DescriptionResolv[0].Cell, label.DescriptionResolv[0].munualColor, label.DescriptionResolv[1].munualColor));
            Assert.Equal(Color.Green.ToArgb(), label.GlintEndColor);

            var clicks = new List<int>();
            // The handler takes a lock and the test spins and waits, because the event may be
            // raised after MouseButton has returned.
            label.AfterMouseClickEvent += (cs, button, n) => { lock (clicks) clicks.Add(button); return true; };
            ColorString cell = label.DescriptionResolv[0];
            label.MouseButton(cell, 1, 1);
            SpinWait.SpinUntil(() => { lock (clicks) return clicks.Count == 1; }, 5000);
            // A second button-1 press straight after the first is expected to raise no event of
            // its own, leaving only the button-2 event. The 500 ms sleep gives any extra event
            // time to arrive before the list is checked.
            label.MouseButton(cell, 1, 1);
            label.MouseButton(cell, 2, 2);
            SpinWait.SpinUntil(() => { lock (clicks) return clicks.Count == 2; }, 5000);
            Thread.Sleep(500);
            lock (clicks) Assert.Equal(new[] { 1, 2 }, clicks);
        }

        [Fact]
        public void RangeRingsAndGroupedShapes()
        {
            // Three rings at a step of 50 come back with radii 50000, 100000 and 150000, which is
            // 1000 times each step, and are named by their step multiples.
            var rings = new Annulus(new BasePoint(0, 0), 50, 3, Color.Green, false);
            Assert.Equal(new[] { 50000d, 100000d, 150000d }, rings.ListShapes.Cast<BaseCircle>().Select(s => s.Radius));
            Assert.Equal(new[] { "50", "100", "150" }, rings.ListShapes.Select(s => s.name));
            rings.SetShowLabel(true);
            rings.SetShowPosion(false);
            Assert.All(rings.ListShapes, s => Assert.Equal((false, true), (s.bShow, s.bShowName)));

            var group = new EntireUnionShape(Color.Yellow);
            BaseShape line = EntireUnionShape.CreateLine(new BasePoint(0, 0), new BasePoint(1, 1), 5);
            // Four points make three segments, and each one takes the colour value 6.
            var multi = (MultiLine)EntireUnionShape.CreateMulLine(new[] { new BasePoint(0, 0), new BasePoint(1, 0), new BasePoint(1, 1), new BasePoint(0, 1) }, 6);
            group.AppendShape(line);
            group.AppendShape(new BaseShape[] { multi, rings });
            // SetChoose and SetShowPosion are expected to reach the group's members, so the line
            // ends up hidden. Removing the rings keeps the other members in the order they were
            // added.
            group.SetChoose(true);
            group.SetShowPosion(false);
            group.RemoveShape(rings);
            Assert.Equal(new BaseShape[] { line, multi }, group.ListShapes);
            Assert.Equal((3, 6, 5, true, false), (multi.Lines.Count, multi.Lines[2].ShapeColor, line.ShapeColor, group.bSelect, line.bShow));
        }

        [Fact]
        public void BadPlansAndOverlaysWithoutLabelOrNotice()
        {
            // Malformed JSON, a plan that has only a height, a JSON null, and an array in place of
            // an object must each give null rather than throw.
            Assert.Null(new FlightLayFactory().CreateOverLay("{bad"));
            Assert.Null(new FlightLayFactory().CreateOverLay("{\"initialHeight\":5}"));
            Assert.Null(new VehicleFactory().CreateOverLay("null"));
            Assert.Null(new BarrierLayFactory().CreateBarrierImage("[1]"));
            FlightLay flight = Flight(500);
            Assert.Null(new FlightLayFactory().CreateDescription(flight, "null", Color.Empty, Color.Empty, Color.Empty, 1, 5, Color.Empty));

            // With no label attached, the blink and show setters must do nothing and not throw.
            // The clone copies the position but leaves the label and notice null.
            flight.SetDescripteBlink(true);
            flight.SetDescripteShow(true);
            flight.MovePosition(1, 2, 3);
            var copy = (FlightLay)flight.Clone();
            Assert.Equal((false, 1d, 2d), (flight.IsBlink, copy.X, copy.Y));
            Assert.Null(copy.DescriptionData);
            Assert.Null(copy.Notice);
        }
    }
}
