/*
 * A value record made of a format, a type and plain text, plus an action that defaults to ADD when
 * an initializer leaves it unset. Equality and hashing use only the format, type and text, so
 * values that differ only in action compare equal. The using alias makes Action refer to the Dto
 * type instead of System.Action.
 */
using Action = BELBEDOR.Core.Dto.Action;

namespace BELBEDOR.Core.Dto;

public record Value
{
    private readonly ValueFormat _format;
    private readonly Action _action = Action.ADD;
    private readonly string _type = "";
    private readonly string _value = "";

    public Action Action
    {
        get => _action;
        init => _action = value;
    }

    public ValueFormat Format
    {
        get => _format;
        init => _format = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    public string Type
    {
        get => _type;
        init => _type = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    public string Plain
    {
        get => _value;
        init => _value = Preconditions.CheckNotNull(value, "Argument can't be null");
    }

    public virtual bool Equals(Value? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        return _format == other._format &&
               _type == other._type &&
               _value == other._value;
    }

    public override int GetHashCode()
    {
        // The format's integer value seeds the hash, and then each string is mixed in by
        // multiplying by 397 and XOR-ing, over the same three fields that Equals compares.
        int hash = (int)_format;
        hash = hash * 397 ^ _type.GetHashCode();
        hash = hash * 397 ^ _value.GetHashCode();
        return hash;
    }

    public override string ToString()
    {
        // Doubled braces emit literal braces around the field list, and the text field is labelled
        // Value even though the property is named Plain.
        return $"Value{{{nameof(Action)}: {Action}, {nameof(Format)}: {Format}, {nameof(Type)}: {Type}, Value: {Plain}}}";
    }
}
