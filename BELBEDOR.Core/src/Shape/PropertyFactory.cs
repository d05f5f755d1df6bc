/*
 * Builds IProperty objects for an owner type T. Each method pairs the caller's getter and setter
 * with a field object that stands for one value kind, and wraps the three in a Property<T, V>.
 * Most methods reuse a shared instance from Fields, while the Json, JsonList, Xml and
 * precision-taking Decimal methods create a new field on every call. List variants either take a
 * ready-made list field from Fields or turn a single-value field into one with AsListField.
 */
using BELBEDOR.Core.Field;
using BELBEDOR.Core.Rounding;
using System;
using System.Collections.Generic;

namespace BELBEDOR.Core.Shape {
    /// <summary>
    /// Holds no state of its own, so one instance can build properties for any number of shapes of
    /// the same owner type.
    /// </summary>
    public class PropertyFactory<T> {
        /// <summary>
        /// Byte-array accessors are paired with the shared Fields.Base64 field. The value type of
        /// the resulting property is byte[].
        /// </summary>
        public IProperty<T> Base64(Func<T, byte[]> getter, Action<T, byte[]> setter)
        {
            return new Property<T, byte[]>(Fields.Base64, getter, setter);
        }

        /// <summary>
        /// Return a property of Json class E for the instance type T.
        /// </summary>
        /// <typeparam name="E">The json data value type</typeparam>
        public IProperty<T> Json<E>(Func<T, E> getter, Action<T, E> setter)
        {
            // The JsonField is created without a type name; the overload below passes one to the
            // JsonField constructor instead.
            return new Property<T, E>(new JsonField<E>(), getter, setter);
        }

        /// <summary>
        /// Return a property of Json class E for the instance type T.
        /// </summary>
        /// <typeparam name="E">The json data value type</typeparam>
        public IProperty<T> Json<E>(String type, Func<T, E> getter, Action<T, E> setter)
        {
            return new Property<T, E>(new JsonField<E>(type), getter, setter);
        }

        /// <summary>
        /// Return a property of a list of Json class E for the instance type T.
        /// </summary>
        /// <typeparam name="E">The json data value type</typeparam>
        public IProperty<T> JsonList<E>(Func<T, IList<E>> getter, Action<T, IList<E>> setter)
        {
            // The list field is built by calling AsListField on the same kind of single-value
            // JsonField<E> that Json<E> would use.
            return new Property<T, IList<E>>(new JsonField<E>().AsListField(), getter, setter);
        }

        /// <summary>
        /// Return a property of a list of Json class E for the instance type T.
        /// </summary>
        /// <typeparam name="E">The json data value type</typeparam>
        public IProperty<T> JsonList<E>(String type, Func<T, IList<E>> getter, Action<T, IList<E>> setter)
        {
            // This is the same as the overload above, except that the type name goes into the
            // JsonField constructor before AsListField is applied.
            return new Property<T, IList<E>>(new JsonField<E>(type).AsListField(), getter, setter);
        }

        /// <summary>
        /// String, Rtf and Xml all take plain string accessors. The resulting properties differ
        /// only in the field they carry.
        /// </summary>
        public IProperty<T> String(Func<T, string> getter, Action<T, string> setter)
        {
            return new Property<T, string>(Fields.String, getter, setter);
        }

        /// <summary>
        /// For primitive kinds, the list variants take a ready-made list field from Fields rather
        /// than calling AsListField.
        /// </summary>
        public IProperty<T> StringList(Func<T, IList<string>> getter, Action<T, IList<string>> setter)
        {
            return new Property<T, IList<string>>(Fields.StringList, getter, setter);
        }

        public IProperty<T> Bool(Func<T, bool> getter, Action<T, bool> setter)
        {
            return new Property<T, bool>(Fields.Bool, getter, setter);
        }

        public IProperty<T> BoolList(Func<T, IList<bool>> getter, Action<T, IList<bool>> setter)
        {
            return new Property<T, IList<bool>>(Fields.BoolList, getter, setter);
        }

        public IProperty<T> DateTime(Func<T, System.DateTime> getter, Action<T, System.DateTime> setter)
        {
            return new Property<T, System.DateTime>(Fields.DateTime, getter, setter);
        }

        public IProperty<T> DateTimeList(Func<T, IList<System.DateTime>> getter, Action<T, IList<System.DateTime>> setter)
        {
            return new Property<T, IList<System.DateTime>>(Fields.DateTimeList, getter, setter);
        }

        /// <summary>
        /// Uses the shared Fields.Decimal, and sets no precision, scale or rounding here. The
        /// overload below fixes these settings.
        /// </summary>
        public IProperty<T> Decimal(Func<T, decimal> getter, Action<T, decimal> setter)
        {
            return new Property<T, decimal>(Fields.Decimal, getter, setter);
        }

        /// <summary>
        /// Creates a new DecimalField on each call. Only precision is required: Decimal(g, s, 10)
        /// yields DecimalField(10, 16, HALF_EVEN), because scale defaults to 16 and rounding
        /// defaults to HALF_EVEN.
        /// </summary>
        public IProperty<T> Decimal(Func<T, decimal> getter, Action<T, decimal> setter, int precision, int scale = 16, RoundingMode roundingMode = RoundingMode.HALF_EVEN)
        {
            return new Property<T, decimal>(new DecimalField(precision, scale, roundingMode), getter, setter);
        }

        public IProperty<T> DecimalList(Func<T, IList<decimal>> getter, Action<T, IList<decimal>> setter)
        {
            return new Property<T, IList<decimal>>(Fields.DecimalList, getter, setter);
        }

        public IProperty<T> DecimalList(Func<T, IList<decimal>> getter, Action<T, IList<decimal>> setter, int precision, int scale = 16, RoundingMode roundingMode = RoundingMode.HALF_EVEN)
        {
            // Uses the same defaults as the single-value overload. AsListField builds the list
            // field from that configured DecimalField, so the list shares its precision, scale and
            // rounding mode.
            return new Property<T, IList<decimal>>(new DecimalField(precision, scale, roundingMode).AsListField(), getter, setter);
        }

        public IProperty<T> Double(Func<T, double> getter, Action<T, double> setter)
        {
            return new Property<T, double>(Fields.Double, getter, setter);
        }

        public IProperty<T> DoubleList(Func<T, IList<double>> getter, Action<T, IList<double>> setter)
        {
            return new Property<T, IList<double>>(Fields.DoubleList, getter, setter);
        }

        /// <summary>
        /// Duration and Time both take TimeSpan accessors. Only the attached field differs,
        /// Fields.Duration or Fields.Time, so which method is chosen decides the field the property
        /// carries.
        /// </summary>
        public IProperty<T> Duration(Func<T, System.TimeSpan> getter, Action<T, System.TimeSpan> setter)
        {
            return new Property<T, System.TimeSpan>(Fields.Duration, getter, setter);
        }

        public IProperty<T> DurationList(Func<T, IList<System.TimeSpan>> getter, Action<T, IList<System.TimeSpan>> setter)
        {
            return new Property<T, IList<System.TimeSpan>>(Fields.DurationList, getter, setter);
        }

        /// <summary>
        /// The value type is BELBEDOR.Core.Types.DecimalWithUnit, a type distinct from plain
        /// decimal, so this kind cannot be mixed with the Decimal methods.
        /// </summary>
        public IProperty<T> DecimalWithUnit(Func<T, BELBEDOR.Core.Types.DecimalWithUnit> getter, Action<T, BELBEDOR.Core.Types.DecimalWithUnit> setter)
        {
            return new Property<T, BELBEDOR.Core.Types.DecimalWithUnit>(Fields.DecimalWithUnit, getter, setter);
        }

        public IProperty<T> DecimalWithUnitList(Func<T, IList<BELBEDOR.Core.Types.DecimalWithUnit>> getter, Action<T, IList<BELBEDOR.Core.Types.DecimalWithUnit>> setter)
        {
            return new Property<T, IList<BELBEDOR.Core.Types.DecimalWithUnit>>(Fields.DecimalWithUnitList, getter, setter);
        }

        /// <summary>
        /// Each of the four color methods takes its own color type and its own shared field. None
        /// of them converts one color form into another.
        /// </summary>
        public IProperty<T> RgbColor(Func<T, Types.Color.RgbColor> getter, Action<T, Types.Color.RgbColor> setter)
        {
            return new Property<T, Types.Color.RgbColor>(Fields.RgbColor, getter, setter);
        }

        public IProperty<T> CmykColor(Func<T, BELBEDOR.Core.Types.Color.CmykColor> getter, Action<T, BELBEDOR.Core.Types.Color.CmykColor> setter)
        {
            return new Property<T, BELBEDOR.Core.Types.Color.CmykColor>(Fields.CmykColor, getter, setter);
        }

        public IProperty<T> HslColor(Func<T, BELBEDOR.Core.Types.Color.HslColor> getter, Action<T, BELBEDOR.Core.Types.Color.HslColor> setter)
        {
            return new Property<T, BELBEDOR.Core.Types.Color.HslColor>(Fields.HslColor, getter, setter);
        }

        public IProperty<T> HexColor(Func<T, BELBEDOR.Core.Types.Color.HexColor> getter, Action<T, BELBEDOR.Core.Types.Color.HexColor> setter)
        {
            return new Property<T, BELBEDOR.Core.Types.Color.HexColor>(Fields.HexColor, getter, setter);
        }

        /// <summary>
        /// The point methods follow the usual pattern: the single-value method uses Fields.Point2D
        /// or Fields.Point3D, and the list method uses the matching list field.
        /// </summary>
        public IProperty<T> Point2D(Func<T, BELBEDOR.Core.Types.Point.Point2D> getter, Action<T, BELBEDOR.Core.Types.Point.Point2D> setter)
        {
            return new Property<T, BELBEDOR.Core.Types.Point.Point2D>(Fields.Point2D, getter, setter);
        }

        public IProperty<T> Point2DList(Func<T, IList<BELBEDOR.Core.Types.Point.Point2D>> getter, Action<T, IList<BELBEDOR.Core.Types.Point.Point2D>> setter)
        {
            return new Property<T, IList<BELBEDOR.Core.Types.Point.Point2D>>(Fields.Point2DList, getter, setter);
        }

        public IProperty<T> Point3D(Func<T, BELBEDOR.Core.Types.Point.Point3D> getter, Action<T, BELBEDOR.Core.Types.Point.Point3D> setter)
        {
            return new Property<T, BELBEDOR.Core.Types.Point.Point3D>(Fields.Point3D, getter, setter);
        }

        public IProperty<T> Point3DList(Func<T, IList<BELBEDOR.Core.Types.Point.Point3D>> getter, Action<T, IList<BELBEDOR.Core.Types.Point.Point3D>> setter)
        {
            return new Property<T, IList<BELBEDOR.Core.Types.Point.Point3D>>(Fields.Point3DList, getter, setter);
        }

        public IProperty<T> Float(Func<T, float> getter, Action<T, float> setter)
        {
            return new Property<T, float>(Fields.Float, getter, setter);
        }

        public IProperty<T> FloatList(Func<T, IList<float>> getter, Action<T, IList<float>> setter)
        {
            return new Property<T, IList<float>>(Fields.FloatList, getter, setter);
        }

        /// <summary>
        /// Html and Image take the Field.Html and Field.Image types from BELBEDOR.Core.Field, not
        /// plain strings or byte arrays.
        /// </summary>
        public IProperty<T> Html(Func<T, Field.Html> getter, Action<T, Field.Html> setter)
        {
            return new Property<T, Field.Html>(Fields.Html, getter, setter);
        }

        /// <summary>
        /// Accessors work with System.Uri values, so the getter and setter deal in Uri objects
        /// rather than raw strings.
        /// </summary>
        public IProperty<T> Url(Func<T, System.Uri> getter, Action<T, System.Uri> setter)
        {
            return new Property<T, System.Uri>(Fields.Url, getter, setter);
        }

        /// <summary>
        /// Rtf text is held as a plain string, just as for String. Only Fields.Rtf sets it apart.
        /// </summary>
        public IProperty<T> Rtf(Func<T, string> getter, Action<T, string> setter)
        {
            return new Property<T, string>(Fields.Rtf, getter, setter);
        }

        public IProperty<T> Image(Func<T, Field.Image> getter, Action<T, Field.Image> setter)
        {
            return new Property<T, Field.Image>(Fields.Image, getter, setter);
        }

        /// <summary>
        /// Matrix values are jagged arrays, that is arrays of rows such as int[][], not rectangular
        /// int[,] arrays.
        /// </summary>
        public IProperty<T> MatrixInt(System.Func<T, int[][]> getter, System.Action<T, int[][]> setter)
        {
            return new Property<T, int[][]>(Fields.MatrixInt, getter, setter);
        }

        public IProperty<T> MatrixDouble(Func<T, double[][]> getter, Action<T, double[][]> setter)
        {
            return new Property<T, double[][]>(Fields.MatrixDouble, getter, setter);
        }

        public IProperty<T> MatrixDecimal(Func<T, decimal[][]> getter, Action<T, decimal[][]> setter)
        {
            return new Property<T, decimal[][]>(Fields.MatrixDecimal, getter, setter);
        }

        /// <summary>
        /// Integer and Long are separate kinds for int and long accessors, and each has its own
        /// shared field and list field.
        /// </summary>
        public IProperty<T> Integer(Func<T, int> getter, Action<T, int> setter)
        {
            return new Property<T, int>(Fields.Integer, getter, setter);
        }

        public IProperty<T> IntegerList(Func<T, IList<int>> getter, Action<T, IList<int>> setter)
        {
            return new Property<T, IList<int>>(Fields.IntegerList, getter, setter);
        }

        public IProperty<T> Long(Func<T, long> getter, Action<T, long> setter)
        {
            return new Property<T, long>(Fields.Long, getter, setter);
        }

        public IProperty<T> LongList(Func<T, IList<long>> getter, Action<T, IList<long>> setter)
        {
            return new Property<T, IList<long>>(Fields.LongList, getter, setter);
        }

        public IProperty<T> Time(Func<T, System.TimeSpan> getter, Action<T, System.TimeSpan> setter)
        {
            return new Property<T, System.TimeSpan>(Fields.Time, getter, setter);
        }

        public IProperty<T> TimeList(Func<T, IList<System.TimeSpan>> getter, Action<T, IList<System.TimeSpan>> setter)
        {
            return new Property<T, IList<System.TimeSpan>>(Fields.TimeList, getter, setter);
        }

        /// <summary>
        /// Xml is the only kind built from a CustomStringField, created new on each call with the
        /// name "xml". There is no shared instance in Fields for it.
        /// </summary>
        public IProperty<T> Xml(Func<T, string> getter, Action<T, string> setter)
        {
            return new Property<T, string>(new CustomStringField("xml"), getter, setter);
        }
        /// <summary>
        /// ComplexNumber and InertiaTensor pair their BELBEDOR.Core.Types value types with shared
        /// fields, and neither has a list variant here.
        /// </summary>
        public IProperty<T> ComplexNumber(Func<T, BELBEDOR.Core.Types.ComplexNumber> getter, Action<T, BELBEDOR.Core.Types.ComplexNumber> setter)
        {
            return new Property<T, BELBEDOR.Core.Types.ComplexNumber>(Fields.ComplexNumber, getter, setter);
        }

        public IProperty<T> InertiaTensor(Func<T, BELBEDOR.Core.Types.InertiaTensor> getter, Action<T, BELBEDOR.Core.Types.InertiaTensor> setter)
        {
            return new Property<T, BELBEDOR.Core.Types.InertiaTensor>(Fields.InertiaTensor, getter, setter);
        }
    }
}
