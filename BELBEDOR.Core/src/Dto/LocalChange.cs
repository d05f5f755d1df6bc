namespace BELBEDOR.Core.Dto
{
    /// <summary>
    /// A local override: the item as merged with the server's version, and the item as it was
    /// changed locally.
    /// </summary>
    public record LocalChange(Item Merged, Item Local);
}
