/*
 * JSON field for Point3D with the type name "3DPoint". Values in another format read as null,
 * values typed exactly "point3D" (case-sensitive) are parsed directly, and all other types go to
 * the base reader.
 */
namespace BELBEDOR.Core.Field
{
    using Dto;
    using Types.Point;

    public class Point3DField : JsonField<Point3D>
    {
        public Point3DField()
            : base("3DPoint")
        {
        }

        public override Point3D FromValue(Value value)
        {
            if (value.Format != Format)
            {
                return CreateNull();
            }

            if (!"point3D".Equals(value.Type))
            {
                return base.FromValue(value);
            }

            return FromNullableString(value.Plain);
        }
    }
}
