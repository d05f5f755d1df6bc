/*
 * Base for fields that can build a matching field for lists of their values.
 */
namespace BELBEDOR.Core.Field
{
    using System.Collections.Generic;

    public abstract class ListableField<T> : Field<T>, IAsList<T>
    {
        public abstract Field<IList<T>> AsListField();
    }
}
