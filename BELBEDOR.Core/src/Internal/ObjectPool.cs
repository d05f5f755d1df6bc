/*
 * Keeps a thread-safe, unbounded bag of reusable objects and creates a new one through the factory
 * whenever the bag is empty.
 */
using System;
using System.Collections.Concurrent;

namespace BELBEDOR.Core.Internal
{
    class ObjectPool<T> where T : class
    {
        private readonly ConcurrentBag<T> _objects;
        private readonly Func<T> _objectFactory;

        public ObjectPool(Func<T> objectFactory)
        {
            _objects = new ConcurrentBag<T>();
            _objectFactory = objectFactory;
        }

        public T GetObject()
        {
            T item;
            if (!_objects.TryTake(out item))
                item = _objectFactory();

            return item;
        }

        /// <summary>
        /// Returned objects are not reset and may come back to any later caller.
        /// </summary>
        public void ReturnObject(T item)
        {
            _objects.Add(item);
        }

        /// <summary>
        /// The finally block returns the object even when action throws, so it is never lost to the
        /// pool.
        /// </summary>
        public R Use<R>(Func<T, R> action)
        {
            var obj = GetObject();
            try
            {
                return action(obj);
            }
            finally
            {
                ReturnObject(obj);
            }
        }
    }
}
