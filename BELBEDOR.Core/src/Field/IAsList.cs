/*
 * Provides a Field whose value type is IList<T>.
 */
using System.Collections.Generic;

namespace BELBEDOR.Core.Field {
    public interface IAsList<T>
    {
        Field<IList<T>> AsListField();
    }
}
