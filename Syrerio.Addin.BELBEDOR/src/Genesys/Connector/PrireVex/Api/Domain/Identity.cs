using System;

namespace Syrerio.Genesys.Connector.PrireVex.Api.Domain
{
   /// <summary>
   /// Identity of an exchanged item: its name, the key it is stored and published under, its time
   /// stamps and the id of the host entity it currently maps to.
   /// </summary>
   public class Identity
   {
      public string Name { get; set; }
      public string Key { get; set; }
      public DateTime Created { get; set; }
      public DateTime Modified { get; set; }
      public Guid CurrentGENESYSId { get; set; }

      /// <summary>
      /// Returns an identity with a fresh unique key.
      /// </summary>
      public static Identity CreateNew()
      {
         return new Identity { Key = Guid.NewGuid().ToString() };
      }
   }
}
