namespace BELBEDOR.Core.Dto;

/// <summary>
/// class representing table name and item target address
/// </summary>
public record Address
{
    private readonly BelbedorItemType _type;

    /// <summary>
    /// Indicate the type of addressing used
    /// </summary>
    public BelbedorItemType Type
    {
        get => _type;
        init => _type = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    private readonly Locator.ItemLocator _itemLocator;

    /// <summary>
    /// Item locator, a data representation that is used to locate BELBEDOR item on remote/local owner.
    /// </summary>
    public Locator.ItemLocator Locator
    {
        get => _itemLocator;
        init => _itemLocator = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    private readonly string _name;

    /// <summary>
    /// This is target item name, item like Table/Item are identified by name.
    /// They can't have spaces and max character limit is 128.  
    /// </summary>
    public string Name
    {
        get => _name;
        init => _name = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    public virtual bool Equals(Address? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Equality covers exactly the three fields that GetHashCode mixes, so equal addresses hash
        // alike.
        return _type == other._type && _itemLocator.Equals(other._itemLocator) && _name == other._name;
    }

    public override int GetHashCode()
    {
        return ((int) _type * 397 ^ _itemLocator.GetHashCode()) * 397 ^ _name.GetHashCode();
    }

    public override string ToString()
    {
        return $$"""
                 Address{
                   {{nameof(Type)}}: {{Type}},
                   {{nameof(Locator)}}: {{Locator}},
                   Name: {{Name}},
                 }
                 """;
    }

    /// <summary>
    /// Used by `with` expressions. Fields are copied directly, so the null checks in the init
    /// setters are not run again.
    /// </summary>
    protected Address(Address original)
    {
        _type = original._type;
        _itemLocator = original._itemLocator;
        _name = original._name;
    }

    /// <summary>
    /// Name and Locator start as non-null values so Equals, GetHashCode and ToString never
    /// dereference null. Type keeps its default.
    /// </summary>
    public Address()
    {
        _itemLocator = BELBEDOR.Core.Locator.ItemLocator.Builder().Build();
        _name = "";
    }
}
