using System.Linq;

namespace BELBEDOR.Core
{
    /// <summary>
    /// Tells whether an item is authored here, subscribed from another author, or a reflection
    /// paired with a subscribed one.
    /// </summary>
    public enum BelbedorItemType
    {
        /// <summary>
        /// The real item
        /// </summary>
        REAL,
        /// <summary>
        /// subscribed item from other author
        /// </summary>
        SUBSCRIBED,
        /// <summary>
        /// reflected item, paired with subscribed one
        /// </summary>
        REFLECTED
    }
}
