using System;
using System.Drawing;
using Newtonsoft.Json;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Model;
using Xunit;

namespace SyleNo.Tests.Common
{
    public class CommonTests
    {
        private class Flags
        {
            [JsonConverter(typeof(BoolConverter))]
            public bool? Flag { get; set; }
        }

        private class Plain
        {
            public int[] Values = { 1, 2 };
            public string Name;
        }

        private class OwnClone
        {
            public Plain Inner = new Plain();

            public object Clone()
            {
                return new OwnClone { Inner = new Plain { Values = (int[])Inner.Values.Clone(), Name = Inner.Name } };
            }
        }

        [Fact]
        public void CoordinatePlacedByBearingIsMeasuredBack()
        {
            var start = new Coordinate(500000, 3300000, 12);
            var next = CoordinateHelper.CalNextCoordinateByAngle(start, 30, 1000);
            Assert.Equal(1000, CoordinateHelper.GetDistance(start.X, start.Y, next.X, next.Y), 6);
            Assert.Equal(30, CoordinateHelper.TransformAngelToMap(CoordinateHelper.GetAngle(start.X, start.Y, next.X, next.Y)), 6);
            Assert.Equal(12, next.Z);
            // Bearing 90 is due east; the same point in normal (mathematical) angles.
            var east = CoordinateHelper.CalNextCoordinateByAngle(start, 90, 10);
            Assert.Equal(start.X + 10, east.X, 6);
            Assert.Equal(start.Y, east.Y, 6);
            var normal = CoordinateHelper.CalNextCoordinateByAngleInNormal(start, CoordinateHelper.TransformAngelToNomal(30), 1000);
            Assert.Equal(next.X, normal.X, 6);
            Assert.Equal(next.Y, normal.Y, 6);
        }

        [Fact]
        public void IntersectionAngleAndOrderOfGuidePoints()
        {
            var a = new Coordinate(0, 0);
            var b = new Coordinate(0, 10);
            var c = new Coordinate(10, 0);
            Assert.Equal(90, CoordinateHelper.CalIntersectionAngle(a, b, c), 6);
            // c lies clockwise of b, so the two guide points are swapped.
            CoordinateHelper.CalAngleTriSlope(a, b, c);
            Assert.Equal(10, b.X);
            Assert.Equal(10, c.Y);
            Assert.Equal(10 / Math.Sqrt(2), CoordinateHelper.CalRadius(new Coordinate(0, 0), new Coordinate(10, 0), 90), 6);
        }

        [Fact]
        public void LonLatToUtm48AndBack()
        {
            double[] xy = GadlHelper.GetPoint(105, 30);
            // 105°E is the central meridian of zone 48.
            Assert.Equal(500000, xy[0], 0);
            Assert.InRange(xy[1], 3318785, 3318786);
            double[] lonLat = GadlHelper.GetLanAndLon(xy[0] + 12345.6, xy[1] - 6543.2);
            double[] back = GadlHelper.GetPoint(lonLat[0], lonLat[1]);
            Assert.True(CoordinateHelper.GetDistance(xy[0] + 12345.6, xy[1] - 6543.2, back[0], back[1]) < 1);
            Assert.True(lonLat[0] > 105 && lonLat[1] < 30);
        }

        [Fact]
        public void ColourStringsInEachForm()
        {
            Color orange = Color.FromArgb(255, 128, 0);
            Assert.Equal(orange.ToArgb(), "#ff8000".ColorToInt());
            Assert.Equal(orange.ToArgb(), "255, 128, 0".ColorToInt());
            Assert.Equal(Color.FromArgb(255, 136, 0).ToArgb(), "#f80".ColorToInt());
            Assert.Equal(Color.FromArgb(128, 255, 128, 0).ToArgb(), "#80ff8000".StringToColor().ToArgb());
            Assert.Equal(Color.FromArgb(128, 255, 128, 0).ToArgb(), "128,255,128,0".StringToColor().ToArgb());
            Assert.Equal(Color.Red.ToArgb(), "Red".ColorToInt());
            Assert.Equal(Color.Empty, "#12345".StringToColor());
            Assert.Equal(Color.Empty, "300,0,0".StringToColor());
            Assert.Equal(Color.Empty, "NoSuchColour".StringToColor());
            Assert.Equal("#ff8000", ColorHelper.IntToStringColor(orange.ColorToInt()));
            // A plain RGB int gives an opaque colour that converts back to the same colour.
            Color fromRgb = 0xff8000.IntToColor();
            Assert.Equal(255, fromRgb.A);
            Assert.Equal(orange.ToArgb(), fromRgb.ColorToInt());
        }

        [Fact]
        public void CloneGivesIndependentCopy()
        {
            var plain = new Plain { Name = "a" };
            Plain copy = plain.Clone<Plain>();
            copy.Name = "b";
            Assert.Equal("a", plain.Name);
            Assert.NotSame(plain, copy);

            var own = new OwnClone();
            OwnClone ownCopy = own.Clone<OwnClone>();
            ownCopy.Inner.Values[0] = 9;
            Assert.Equal(1, own.Inner.Values[0]);
            Assert.Null(((Plain)null).Clone<Plain>());
        }

        [Fact]
        public void BoolConverterBothWays()
        {
            Assert.Equal("{\"Flag\":1}", JsonConvert.SerializeObject(new Flags { Flag = true }));
            Assert.Equal("{\"Flag\":0}", JsonConvert.SerializeObject(new Flags { Flag = false }));
            Assert.Equal("{\"Flag\":null}", JsonConvert.SerializeObject(new Flags()));
            Assert.True(JsonConvert.DeserializeObject<Flags>("{\"Flag\":1}").Flag);
            Assert.False(JsonConvert.DeserializeObject<Flags>("{\"Flag\":0}").Flag);
            Assert.True(JsonConvert.DeserializeObject<Flags>("{\"Flag\":\"1\"}").Flag);
            Assert.True(JsonConvert.DeserializeObject<Flags>("{\"Flag\":true}").Flag);
            Assert.Null(JsonConvert.DeserializeObject<Flags>("{\"Flag\":null}").Flag);
        }
    }
}
