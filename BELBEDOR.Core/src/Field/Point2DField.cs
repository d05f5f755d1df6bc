/*
 * JSON field for Point2D with the type name "2DPoint". Values in another format read as null,
 * values typed exactly "point2D" (case-sensitive) are parsed directly, and all other types go to
 * the base reader.
 */
namespace BELBEDOR.Core.Field
{
    using Dto;
    using Types.Point;

    public class Point2DField : JsonField<Point2D>
    {
        public Point2DField()
            : base("2DPoint")
        {
        }

        public override Point2D FromValue(Value value)
        {
            if (value.Format != Format)
            {
                return CreateNull();
            }

            if (!"point2D".Equals(value.Type))
            {
                return base.FromValue(value);
            }

            return FromNullableString(value.Plain);
        }
    }
}
