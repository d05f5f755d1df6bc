/*
 * Lends Hasher instances from a static pool, so callers reuse existing hashers and their packers
 * instead of building new ones. Execute and Use return the hasher in a finally block, so it goes
 * back to the pool even when the action throws. Borrow and Return leave that pairing to the
 * caller.
 */
using System;
using System.Collections.Generic;
using BELBEDOR.Core.Internal;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Dto.Hashing
{
    public static class HasherProvider
    {
        private static readonly ObjectPool<Hasher> _pool = new ObjectPool<Hasher>(() => new Hasher());

        public static T Execute<T>(Func<Hasher, T> action)
        {
            var hasher = _pool.GetObject();
            try
            {
                return action(hasher);
            }
            finally
            {
                _pool.ReturnObject(hasher);
            }
        }

        public static void Use(Action<Hasher> action)
        {
            var hasher = _pool.GetObject();
            try
            {
                action(hasher);
            }
            finally
            {
                _pool.ReturnObject(hasher);
            }
        }

        public static byte[] SerializeLocator(ItemLocator locator)
        {
            return Execute(hasher => hasher.Serialize(locator));
        }

        public static byte[] SerializeLocator(IDictionary<string, string> locator)
        {
            return Execute(hasher => hasher.Serialize(locator));
        }

        /// <summary>
        /// Each Borrow must be matched by a Return, or the hasher does not go back to the pool.
        /// </summary>
        public static Hasher Borrow()
        {
            return _pool.GetObject();
        }

        public static void Return(Hasher hasher)
        {
            _pool.ReturnObject(hasher);
        }
    }
}
