/*
 * Two versions of a provider that lists a channel's native items: the first returns
 * ICountableEnumerator and is marked obsolete, the second returns a plain IEnumerator<object>.
 */
using BELBEDOR.Core.Enumerator;
using System;
using System.Collections.Generic;

namespace BELBEDOR.Core
{
    [Obsolete("Use INativeItemsProviderV2, it is no longer needed to return ICountableEnumerator, IEnumerator is enough")]
    public interface INativeItemsProvider
    {
        ICountableEnumerator FindAllBy(Channel channel);
    }

    public interface INativeItemsProviderV2
    {
        IEnumerator<object> FindAllBy(Channel channel);
    }
}
