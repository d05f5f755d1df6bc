/*
 * Stores a list of native values as one comma-joined string in the Array format. It uses the item
 * field for each element's text and takes its type name from that field.
 */
namespace BELBEDOR.Core.Field
{
    using System.Collections.Generic;
    using System.Linq;
    using Dto;

    public class ListField<T> : Field<IList<T>>
    {
        private readonly NativeField<T> _itemField;

        protected override ValueFormat Format => ValueFormat.Array;

        public override string Type => _itemField.Type;

        public ListField(NativeField<T> itemField)
        {
            _itemField = Preconditions.CheckNotNull(itemField, "Argument can't be null");
        }

        internal override string AsString(IList<T> value)
        {
            return string.Join(",", value.Select(x => _itemField.NullSafeAsString(x)));
        }

        internal override IList<T> FromString(string value)
        {
            // Each piece goes through the item field's null-aware parser, and an empty input
            // yields a one-item list because Split returns a single empty piece.
            return value.Split(',').Select(x => _itemField.FromNullableString(x)).ToList();
        }

        protected override IList<T> CreateNull()
        {
            // The field's null value is an empty list rather than null.
            return new List<T>();
        }
    }
}
