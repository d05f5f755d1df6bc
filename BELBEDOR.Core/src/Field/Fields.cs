namespace BELBEDOR.Core.Field
{
    using System;
    using System.Collections.Generic;
    using Rounding;
    using Types;
    using Types.Color;
    using Types.Point;

    /// <summary>
    /// Shared field descriptors, one per value kind. Fields hold no state, so the same instance
    /// serves every property.
    /// </summary>
    public static class Fields
    {
        public static readonly Field<byte[]> Base64 = new Base64Field();

        public static readonly NativeField<string> String = new StringField();
        public static readonly Field<IList<string>> StringList = String.AsListField();

        public static readonly NativeField<bool> Bool = new BoolField();
        public static readonly Field<IList<bool>> BoolList = Bool.AsListField();

        public static readonly NativeField<DateTime> DateTime = new DateTimeField();
        public static readonly Field<IList<DateTime>> DateTimeList = DateTime.AsListField();

        /// <summary>
        /// Keeps every digit a decimal can hold; rounding applies only through a DecimalField
        /// with a smaller precision or scale.
        /// </summary>
        public static readonly NativeField<decimal> Decimal = new DecimalField(29, 28, RoundingMode.HALF_EVEN);
        public static readonly Field<IList<decimal>> DecimalList = Decimal.AsListField();

        public static readonly NativeField<double> Double = new DoubleField();
        public static readonly Field<IList<double>> DoubleList = Double.AsListField();

        public static readonly NativeField<float> Float = new FloatField();
        public static readonly Field<IList<float>> FloatList = Float.AsListField();

        public static readonly NativeField<int> Integer = new IntegerField();
        public static readonly Field<IList<int>> IntegerList = Integer.AsListField();

        public static readonly NativeField<long> Long = new LongField();
        public static readonly Field<IList<long>> LongList = Long.AsListField();

        public static readonly NativeField<TimeSpan> Duration = new DurationField();
        public static readonly Field<IList<TimeSpan>> DurationList = Duration.AsListField();

        public static readonly ListableField<TimeSpan> Time = new TimeField();
        public static readonly Field<IList<TimeSpan>> TimeList = Time.AsListField();

        public static readonly JsonField<DecimalWithUnit> DecimalWithUnit = new JsonField<DecimalWithUnit>("decimalWithUnit");
        public static readonly Field<IList<DecimalWithUnit>> DecimalWithUnitList = DecimalWithUnit.AsListField();

        public static readonly Field<RgbColor> RgbColor = new JsonField<RgbColor>("rgbColor");
        public static readonly Field<HexColor> HexColor = new JsonField<HexColor>("hexColor");
        public static readonly Field<HslColor> HslColor = new JsonField<HslColor>("hslColor");
        public static readonly Field<CmykColor> CmykColor = new JsonField<CmykColor>("cmykColor");

        public static readonly JsonField<Point2D> Point2D = new Point2DField();
        public static readonly Field<IList<Point2D>> Point2DList = Point2D.AsListField();

        public static readonly JsonField<Point3D> Point3D = new Point3DField();
        public static readonly Field<IList<Point3D>> Point3DList = Point3D.AsListField();

        public static readonly Field<ComplexNumber> ComplexNumber = new JsonField<ComplexNumber>("complexNumber");
        public static readonly Field<InertiaTensor> InertiaTensor = new JsonField<InertiaTensor>("inertiaTensor");

        public static readonly Field<Html> Html = new HtmlField();
        public static readonly Field<Uri> Url = new UrlField();
        public static readonly Field<string> Rtf = new RtfField();
        public static readonly Field<Image> Image = new ImageField();

        public static readonly Field<int[][]> MatrixInt = new MatrixField<int>();
        public static readonly Field<double[][]> MatrixDouble = new MatrixField<double>();
        public static readonly Field<decimal[][]> MatrixDecimal = new MatrixField<decimal>();
    }
}
