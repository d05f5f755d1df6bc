/*
 * Lets stores key any item by its Identity.
 */
using BELBEDOR.Core.Dto;

namespace Syrerio.Genesys.Connector.PrireVex.Api.Domain
{
   public interface IWithIdentity
   {
      Identity Identity { get; }
   }
}
