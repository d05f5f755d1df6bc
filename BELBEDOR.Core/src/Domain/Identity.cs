using System.Collections.Immutable;
using BELBEDOR.Core.Domain;

namespace BELBEDOR.Core.Domain;

/// <summary>
/// Represents a user's identity with unique ID and display name
/// </summary>
public record Identity 
{
    /// <summary>
    /// Constructor to create an Identity from an existing instance
    /// </summary>
    /// <param name="original">The original identity instance</param>
    protected Identity(Identity original)
    {
        // Record `with` expressions go through this copy constructor, so any property added to
        // Identity must also be copied here.
        this.Id = original.Id;
        this.Name = original.Name;
    }

    /// <summary>
    /// Default constructor for Identity
    /// </summary>
    public Identity()
    {
        // Id and Name start as empty strings, so a default-built Identity never holds null for
        // either.
        this.Id = "";
        this.Name = "";
    }

    /// <summary>
    /// The unique identifier of the identity
    /// </summary>
    public string Id { get; init; }
    
    /// <summary>
    /// The display name of the identity
    /// </summary>
    public string Name { get; init; }
}
