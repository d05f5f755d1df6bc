/*
 * Stores jagged arrays as JSON by wrapping them in an EncodedMatrix and passing the text work to a
 * JsonField of that wrapper. Reading accepts only Json-format values whose type matches "Matrix"
 * in any letter case, and any other value reads as the field's null value.
 */
namespace BELBEDOR.Core.Field
{
    using System;
    using System.Collections.Generic;
    using Dto;

    public class MatrixField<T> : Field<T[][]>
    {
        protected override ValueFormat Format => ValueFormat.Json;

        public override string Type => "Matrix";

        private readonly JsonField<EncodedMatrix<T>> _backingField = new JsonField<EncodedMatrix<T>>();

        public override T[][] FromValue(Value value)
        {
            if (value.Format.Equals(Format) && value.Type.Equals(Type, StringComparison.OrdinalIgnoreCase))
            {
                return FromNullableString(value.Plain);
            }

            return CreateNull();
        }

        internal override T[][] FromString(string value)
        {
            // A JSON null wrapper yields null instead of throwing.
            return _backingField.FromString(value)?.Value;
        }

        internal override string AsString(T[][] value)
        {
            // Writing rejects ragged arrays: rows of length 3 and then 2 raise an
            // ArgumentException before anything is serialized.
            if (!IsRectangular(value))
            {
                throw new ArgumentException("2D array must be rectangular (i.e., all rows must have the same number of columns).");
            }

            return _backingField.AsString(new EncodedMatrix<T> { Value = value });
        }

        private static bool IsRectangular(IReadOnlyList<T[]> value)
        {
            // An empty matrix counts as rectangular, and otherwise every row is checked against
            // the first row's length.
            if (value.Count == 0)
            {
                return true;
            }

            var itemsPerLine = value[0].Length;
            for (var i = 1; i < value.Count; i++)
            {
                if (value[i].Length != itemsPerLine)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
