/*
 * Supplies no native items through either provider interface. The V2 method is an empty iterator,
 * and the explicit V1 method returns an empty countable enumerator.
 */
using System;
using System.Collections.Generic;

namespace BELBEDOR.Core
{
    public class EmptyNativeItemsProvider : INativeItemsProvider, INativeItemsProviderV2
    {
        public IEnumerator<object> FindAllBy(Channel channel)
        {
            yield break;
        }

        [Obsolete("Use IEnumerator FindAllBy")]
        Enumerator.ICountableEnumerator INativeItemsProvider.FindAllBy(Channel channel)
        {
            return new Enumerator.EmptyCountableEnumerator();
        }
    }
}
