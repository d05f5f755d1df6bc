namespace BELBEDOR.Core
{
    /// <summary>
    /// Reference is the container for a globally unique reference id and humanly friendly name. The name is usually
    /// sufficient if it is meant as pointer to a view of an entity.
    /// A Reference is uniquely identified by its Id.
    /// </summary>
    public record Reference(string Id, string Name) 
    {
    }
}
