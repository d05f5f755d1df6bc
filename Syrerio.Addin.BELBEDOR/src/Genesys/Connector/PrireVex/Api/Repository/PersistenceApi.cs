/*
 * In-memory store keyed by Identity.Key. Find returns default(E) when nothing matches or the id is
 * null or empty, and both MustFind overloads always throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;

namespace Syrerio.Genesys.Connector.PrireVex.Api.Repository
{
   public class PersistenceApi<E> : IApi<E> where E : IWithIdentity
   {
      private readonly Dictionary<string, E> _itemsById = new Dictionary<string, E>();

      public List<E> FindAll()
      {
         return _itemsById.Values.ToList();
      }

      public E Find(Identity identity)
      {
         return Find(identity.Key);
      }

      public E Find(string id)
      {
         if (!string.IsNullOrEmpty(id))
         {
            if (_itemsById.ContainsKey(id))
            {
               return _itemsById[id];
            }

            // The fallback scan finds an item whose Identity.Key has changed since it was saved,
            // because its dictionary key no longer matches that Identity.Key.
            var item = _itemsById.Where(i => id.Equals(i.Value.Identity.Key)).FirstOrDefault();
            if (item.Value != null)
            {
               return item.Value;
            }
         }

         return default(E);
      }

      public void Save(E item)
      {
         // Removing first means saving an existing key replaces the item instead of making Add
         // throw.
         _itemsById.Remove(item.Identity.Key);
         _itemsById.Add(item.Identity.Key, item);
      }

      public void Remove(E item)
      {
         _itemsById.Remove(GetId(item));
      }

      public void Truncate()
      {
         _itemsById.Clear();
      }

      public E MustFind(Identity identity)
      {
         throw new NotSupportedException();
      }

      public E MustFind(string id)
      {
         throw new NotSupportedException();
      }

      public string GetId(E identifiable)
      {
         return identifiable.Identity.Key;
      }

      public bool Exists(string id)
      {
         return _itemsById.ContainsKey(id);
      }
   }
}
