/*
 * Contract for a store of identified items of one type, plus a factory that creates a store for a
 * given item type; GetId gives the key under which items are held.
 */
using System.Collections.Generic;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;

namespace Syrerio.Genesys.Connector.PrireVex.Api.Repository
{
   public interface IApiFactory
   {
      IApi<T> createAPI<T>() where T : IWithIdentity;
   }

   public interface IApi<E> where E : IWithIdentity
   {
      List<E> FindAll();
      E Find(Identity identity);
      E Find(string id);
      void Save(E item);
      void Remove(E item);
      void Truncate();
      E MustFind(Identity identity);
      E MustFind(string id);
      string GetId(E identifiable);
   }
}
