namespace BELBEDOR.Core.Dto;

using Locator;

/// <summary>
/// Data representation of relationship (Relationship).
/// The connection item with another item is represented as Relation. In terms of Master/Detail relationship, $LINK
/// mechanism in old VMQS had relationship.
/// Relationship is BELBEDOR linking mechanism for items.
/// Relationship can be also be used as navigation property, which is similar to navigation properties as that of OData.
/// Relationship can never have _shapes as they just provide connection between items.
/// Like navigation property in OData, Relation has name which can be used to traverse other items.
/// Relation can be used to designate separate backing services and can help provide direct connection to handle
/// composite type items(Item items) in BELBEDOR.
/// Relation helps to implement relational database features like relational algebra, tuple relational calculus, views,
/// SQL like aggregates, transitive closures among others.
/// </summary>
public record Relation
{
    private readonly string _name;
    private readonly Address _address;
    private readonly LinkLocator _linkLocator;
    /// <summary>
    /// Action is a plain value with no null check. It is left out of Equals and GetHashCode.
    /// </summary>
    private readonly Action _action;

    /// <summary>
    /// Indicate the type of update performed on the item
    /// </summary>
    public Action Action { get => _action; init => _action = value; }
    
    /// <summary>
    /// Relationship name is similar to navigation property in OData.
    /// This helps BELBEDOR server including detail/master connections and applicable authorization filters.
    /// Multiple relationship can be same name.
    /// This is used to uniquely identify relationship.
    /// </summary>
    public string Name
    {
        get => _name;
        init => _name = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    /// <summary>
    /// Represents table name and target address. Only one can present in the structure. As simple table name or Address
    /// (Multi Mode).
    /// </summary>
    public Address TargetAddress
    {
        get => _address;
        init => _address = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    /// <summary>
    /// Set of key/val pair that may be checked (mutual Links).
    /// Can be empty if you want to implement one to many Relation (example item in colder with many entries).
    /// </summary>
    public LinkLocator LinkLocator
    {
        get => _linkLocator;
        init => _linkLocator = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    public virtual bool Equals(Relation? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Relations differing only in Action compare equal.
        return _name == other._name && _address.Equals(other._address) && _linkLocator.Equals(other._linkLocator);
    }

    public override int GetHashCode()
    {
        // Hashes the same three fields that Equals compares, keeping equal relations in the same
        // bucket.
        return ((_name.GetHashCode() * 397) ^ _address.GetHashCode()) * 397 ^ _linkLocator.GetHashCode();
    }

    public override string ToString()
    {
        return $$"""
                 Relation{
                   {{nameof(Action)}}: {{Action}},
                   Name: {{Name}},
                   {{nameof(TargetAddress)}}: {{TargetAddress}},
                   {{nameof(LinkLocator)}}: {{LinkLocator}},
                 }
                 """;
    }

    protected virtual bool PrintMembers(System.Text.StringBuilder builder)

    {
        // Throws InsufficientExecutionStackException when the printed graph nests too deep,
        // instead of overflowing the stack.
        System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();

        builder.Append("Action = ");
        builder.Append(Action.ToString());

        builder.Append(", Name = ");
        builder.Append(Name);

        builder.Append(", TargetAddress = ");
        builder.Append(TargetAddress);

        builder.Append(", LinkLocator = ");
        builder.Append(LinkLocator);

        return true;
    }

    /// <summary>
    /// Used by `with` expressions. Fields are copied directly, so the init-setter null checks are
    /// skipped.
    /// </summary>
    protected Relation(Relation original)

    {
        _name = original._name;
        _address = original._address;
        _linkLocator = original._linkLocator;
        _action = original._action;
    }

    public Relation()
    {
        // Every reference field starts non-null, so Equals, GetHashCode and printing are safe on a
        // default instance. Action stays at its default.
        _name = "";
        _address = new();
        _linkLocator = LinkLocator.Empty;
    }
}
