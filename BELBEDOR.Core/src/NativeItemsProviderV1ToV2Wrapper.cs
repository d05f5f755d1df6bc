/*
 * Adapts a V1 native items provider to the V2 interface by draining its countable enumerator
 * through an iterator. The V1 call is made only when the caller first advances, so a null provider
 * fails at that point rather than in the constructor.
 */
using System.Collections.Generic;

namespace BELBEDOR.Core
{
    internal class NativeItemsProviderV1ToV2Wrapper : INativeItemsProviderV2
    {
        private readonly INativeItemsProvider _optionsNativeItemsProvider;

        public NativeItemsProviderV1ToV2Wrapper(INativeItemsProvider optionsNativeItemsProvider)
        {
            _optionsNativeItemsProvider = optionsNativeItemsProvider;
        }

        public IEnumerator<object> FindAllBy(Channel channel)
        {
            var enumerator = _optionsNativeItemsProvider.FindAllBy(channel);
            while (enumerator.MoveNext())
            {
                yield return enumerator.Current;
            }
        }
    }
}
