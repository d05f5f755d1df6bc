using System.Collections.Generic;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Domain.EntitySet
{
    /// <summary>
    /// The summary mentions only the partition, but name narrows the search as well.
    /// </summary>
    public interface IEntitySetService
    {
		/// <summary>
		/// Get entitySets by partition id
		/// </summary>
		/// <param name="partitionId">partition id to search entitySet by</param>
		/// <returns>List of <see cref="EntitySet"/></returns>
        Task<IList<EntitySet>> FindByName(string partitionId, string name);
	}
}
