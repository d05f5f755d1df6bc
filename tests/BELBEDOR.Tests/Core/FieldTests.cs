using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using BELBEDOR.Core;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Exceptions;
using BELBEDOR.Core.Field;
using BELBEDOR.Core.Rounding;
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Types;
using BELBEDOR.Core.Types.Color;
using BELBEDOR.Core.Types.Point;
using Xunit;

namespace BELBEDOR.Tests.Core
{
    public class FieldTests
    {
        private static T RoundTrip<T>(Field<T> field, T value) => field.FromValue(field.CreateValue(value));

        private static readonly Dictionary<string, System.Action> Cases = new()
        {
            ["null"] = () =>
            {
                Assert.Equal("", Fields.String.CreateValue(null).Plain);
                Assert.Equal("", RoundTrip(Fields.String, null));
                Assert.Null(RoundTrip(Fields.Point2D, null));
                Assert.Equal(0, RoundTrip(Fields.Integer, 0));
                Assert.Empty(Fields.IntegerList.FromValue(new Value { Format = ValueFormat.Array, Type = "INTEGER" }));
                // a value of another format reads as the null value
                Assert.Equal(0, Fields.Integer.FromValue(Fields.String.CreateValue("5")));
            },
            ["list"] = () =>
            {
                var value = Fields.IntegerList.CreateValue(new List<int> { 1, 2, 3 });
                Assert.Equal((ValueFormat.Array, "INTEGER", "1,2,3"), (value.Format, value.Type, value.Plain));
                Assert.Equal(new[] { 1, 2, 3 }, Fields.IntegerList.FromValue(value));
                Assert.Equal(new[] { true, false }, RoundTrip(Fields.BoolList, new List<bool> { true, false }));
                Assert.Equal(new[] { 1.5m, -2m }, RoundTrip(Fields.DecimalList, new List<decimal> { 1.5m, -2m }));
            },
            ["matrix"] = () =>
            {
                var matrix = new[] { new[] { 1, 2, 3 }, new[] { 4, 5, 6 } };
                var value = Fields.MatrixInt.CreateValue(matrix);
                Assert.Equal(matrix, Fields.MatrixInt.FromValue(value));
                Assert.Equal(matrix, Fields.MatrixInt.FromValue(value with { Type = "matrix" }));
                Assert.Null(Fields.MatrixInt.FromValue(value with { Type = "points" }));
                Assert.Equal(new[] { new[] { 0.5m } }, RoundTrip(Fields.MatrixDecimal, new[] { new[] { 0.5m } }));
                Assert.Throws<ArgumentException>(() => Fields.MatrixInt.CreateValue(new[] { new[] { 1, 2 }, new[] { 3 } }));
            },
            ["colour"] = () =>
            {
                var rgb = new RgbColor { Name = "orange", R = 255, G = 128, B = 0 };
                Assert.Equal(rgb, RoundTrip(Fields.RgbColor, rgb));
                Assert.Equal("rgbColor", Fields.RgbColor.CreateValue(rgb).Type);
                var hex = new HexColor { Name = "orange", Value = "#FF8000" };
                Assert.Equal(hex, RoundTrip(Fields.HexColor, hex));
            },
            ["point"] = () =>
            {
                var p2 = new Point2D { X = 1.5, Y = -2 };
                Assert.Equal(p2, RoundTrip(Fields.Point2D, p2));
                Assert.Equal(p2, Fields.Point2D.FromValue(Fields.Point2D.CreateValue(p2) with { Type = "point2D" }));
                var p3 = new List<Point3D> { new() { X = 1, Y = 2, Z = 3 }, new() { Z = -1 } };
                Assert.Equal(p3, RoundTrip(Fields.Point3DList, p3));
            },
            ["decimal with unit"] = () =>
            {
                var mass = new DecimalWithUnit { Value = 12.5m, Unit = "kg" };
                Assert.Equal(mass, RoundTrip(Fields.DecimalWithUnit, mass));
                var list = new List<DecimalWithUnit> { mass, new() { Value = 3m, Unit = "mm" } };
                var value = Fields.DecimalWithUnitList.CreateValue(list);
                Assert.Equal("decimalWithUnits", value.Type);
                Assert.Equal(list, Fields.DecimalWithUnitList.FromValue(value));
            },
            ["time"] = () =>
            {
                var time = new TimeSpan(0, 13, 45, 30, 250);
                Assert.Equal(time, RoundTrip(Fields.Time, time));
                Assert.Equal(new[] { time, TimeSpan.Zero }, RoundTrip(Fields.TimeList, new List<TimeSpan> { time, TimeSpan.Zero }));
                Assert.Equal(TimeSpan.FromSeconds(90), Fields.Time.FromValue(new Value { Format = ValueFormat.Json, Type = "time", Plain = "90000" }));
                Assert.Equal(TimeSpan.Zero, Fields.Time.FromValue(new Value { Format = ValueFormat.String, Type = "time", Plain = "90000" }));
                Assert.Equal("PT1H30M", Fields.Duration.CreateValue(TimeSpan.FromMinutes(90)).Plain);
                Assert.Equal(TimeSpan.FromMinutes(90), RoundTrip(Fields.Duration, TimeSpan.FromMinutes(90)));
            },
            ["timestamp"] = () =>
            {
                var utc = new DateTime(2024, 2, 29, 10, 20, 30, 400, DateTimeKind.Utc);
                Assert.Equal("1709202030400", Fields.DateTime.CreateValue(utc).Plain);
                Assert.Equal(utc, RoundTrip(Fields.DateTime, utc));
                Assert.Equal(utc, RoundTrip(Fields.DateTime, utc.ToLocalTime()));
            },
            ["encoded"] = () =>
            {
                var html = new Html { Value = "<p>Grüße</p>" };
                Assert.Equal(html, RoundTrip(Fields.Html, html));
                Assert.Equal("{\\rtf1 x}", RoundTrip(Fields.Rtf, "{\\rtf1 x}"));
                Assert.Equal(new Uri("https://example.org/a?b=c"), RoundTrip(Fields.Url, new Uri("https://example.org/a?b=c")));
                var image = new Image { MediaType = "image/png", Value = ImmutableArray.Create<byte>(137, 80, 78, 71) };
                Assert.Equal(image.Value.ToArray(), RoundTrip(Fields.Image, image).Value.ToArray());
                Assert.Equal(new byte[] { 0, 255, 7 }, RoundTrip(Fields.Base64, new byte[] { 0, 255, 7 }));
                var htmlValue = Fields.Html.CreateValue(html);
                Assert.Null(Fields.Html.FromValue(htmlValue with { Type = "rtf" }));
                Assert.Throws<InvalidEncodingException>(() => Fields.Html.FromValue(htmlValue with { Plain = htmlValue.Plain.Replace("base64", "hex") }));
            },
        };

        [Theory]
        [InlineData("null")]
        [InlineData("list")]
        [InlineData("matrix")]
        [InlineData("colour")]
        [InlineData("point")]
        [InlineData("decimal with unit")]
        [InlineData("time")]
        [InlineData("timestamp")]
        [InlineData("encoded")]
        public void FieldWritesAndReadsValue(string kind) => Cases[kind]();

        [Theory]
        [InlineData(2, RoundingMode.HALF_EVEN, "2.345", "2.34")]
        [InlineData(2, RoundingMode.HALF_EVEN, "2.355", "2.36")]
        [InlineData(2, RoundingMode.HALF_UP, "2.345", "2.35")]
        [InlineData(2, RoundingMode.HALF_DOWN, "-2.345", "-2.34")]
        [InlineData(0, RoundingMode.CEILING, "-1.5", "-1")]
        [InlineData(0, RoundingMode.FLOOR, "-1.5", "-2")]
        [InlineData(1, RoundingMode.UP, "0.01", "0.1")]
        [InlineData(1, RoundingMode.DOWN, "0.19", "0.1")]
        public void DecimalRoundsOnWrite(int scale, RoundingMode mode, string input, string written)
        {
            var field = new DecimalField(20, scale, mode);
            var value = field.CreateValue(decimal.Parse(input, System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal((ValueFormat.Float, "DECIMAL", written), (value.Format, value.Type, value.Plain));
        }

        [Fact]
        public void DecimalPrecisionCountsIntegerDigitsFirst()
        {
            Assert.Equal("12345.7", new DecimalField(6, 4, RoundingMode.HALF_UP).CreateValue(12345.678m).Plain);
            Assert.Equal("1234567", new DecimalField(3, 2, RoundingMode.HALF_UP).CreateValue(1234567.4m).Plain);
        }

        private class Part
        {
            public string Name = "";
            public int Count;
            public DecimalWithUnit Mass;
            public IList<string> Tags = new List<string>();
        }

        [Fact]
        public void ShapePropertiesCreateAndApplyAttributes()
        {
            var p = new PropertyFactory<Part>();
            var builder = Shape<Part>.NewBuilder();
            builder.ShapeId = "part";
            builder.Fields["name"] = p.String(x => x.Name, (x, v) => x.Name = v);
            builder.Fields["count"] = p.Integer(x => x.Count, (x, v) => x.Count = v);
            builder.Fields["mass"] = p.DecimalWithUnit(x => x.Mass, (x, v) => x.Mass = v);
            builder.Fields["tags"] = p.StringList(x => x.Tags, (x, v) => x.Tags = v);
            var shape = builder.Build();

            var source = new Part { Name = "pump", Count = 3, Mass = new DecimalWithUnit { Value = 2.5m, Unit = "kg" }, Tags = new List<string> { "a", "b" } };
            var attributes = shape.CreateAttributes(source);
            Assert.Equal(new[] { "count", "mass", "name", "tags" }, attributes.Keys);

            // names match whatever their case; a missing attribute leaves the property as it was
            var target = new Part { Count = 9 };
            shape.ApplyAttributes(target, new Dictionary<string, Value>
            {
                ["NAME"] = attributes["name"], ["Mass"] = attributes["mass"], ["tags"] = attributes["tags"]
            });
            Assert.Equal(("pump", 9, source.Mass), (target.Name, target.Count, target.Mass));
            Assert.Equal(source.Tags, target.Tags);
        }
    }
}
