using System.Collections.Generic;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Domain.Partition
{
	/// <summary>
	/// Exact name match, so several partitions with one name can all be returned.
	/// </summary>
	public interface IPartitionService
	{
		/// <summary>
		/// Get partitions by name
		/// </summary>
		/// <param name="name">partition name - exact match</param>
		/// <returns>List of <see cref="Partition"/></returns>
		Task<IList<Partition>> FindByName(string name);
	}
}
