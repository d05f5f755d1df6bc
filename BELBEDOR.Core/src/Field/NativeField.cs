/*
 * Base for fields of simple values: text comes from ToString with null written as an empty string,
 * and lists are handled by a ListField over this field.
 */
namespace BELBEDOR.Core.Field
{
    using System.Collections.Generic;

    public abstract class NativeField<T> : ListableField<T>
    {
        internal override string AsString(T value)
        {
            return value?.ToString() ?? "";
        }

        public override Field<IList<T>> AsListField()
        {
            return new ListField<T>(this);
        }
    }
}
