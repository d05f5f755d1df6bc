/*
 * Lends reusable objects from a concurrent bag and creates a new one through the factory when the
 * bag is empty.
 */
using System;
using System.Collections.Concurrent;


namespace BELBEDOR.Persistence.Item
{
   class ObjectPool<T> where T:class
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
         if(!_objects.TryTake(out var item))
            item = _objectFactory();
         return item;
      }

      public void ReturnObject(T item)
      {
         _objects.Add(item);
      }

      /// <summary>
      /// The object returns to the pool even if action throws; the pool has no size limit.
      /// </summary>
      public R Use<R>(Func<T, R> action){
         var ob = GetObject();
         try{
            return action(ob);
         }finally{
            ReturnObject(ob);
         }
      }
   }
}
