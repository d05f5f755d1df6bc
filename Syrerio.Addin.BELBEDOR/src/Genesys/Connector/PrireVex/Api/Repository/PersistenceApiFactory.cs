/*
 * Creates one in-memory store per item type and caches it, so every createAPI<T> call with the
 * same T returns the same instance. truncate empties all cached stores.
 */
using System;
using System.Collections.Generic;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;

namespace Syrerio.Genesys.Connector.PrireVex.Api.Repository
{
   public class PersistenceApiFactory : IApiFactory
   {
      private readonly ProjectProvider _projectProvider;
      private readonly Dictionary<Type, object> cache = new Dictionary<Type, object>();

      public PersistenceApiFactory(ProjectProvider project)
      {
         _projectProvider = project;
      }

      public IApi<T> createAPI<T>() where T : IWithIdentity
      {
         Type key = typeof(T);
         if (!cache.ContainsKey(key))
         {
            // Stored as object because stores for different item types share this dictionary; the
            // cast below restores the type.
            cache.Add(key, new PersistenceApi<T>());
         }

         return (IApi<T>)cache[key];
      }

      public void truncate()
      {
         // Each cached store is truncated through its own runtime type, whatever its item type.
         foreach (var api in cache.Values)
         {
            api.GetType().GetMethod("Truncate", Type.EmptyTypes).Invoke(api, null);
         }
      }
   }
}
