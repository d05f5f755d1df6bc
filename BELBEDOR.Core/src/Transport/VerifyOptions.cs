using System.Text;

namespace BELBEDOR.Core.Transport;

/// <summary>
/// Verify options add no members of their own; equality, hashing and printing all come from
/// BasicOptions.
/// </summary>
public record VerifyOptions : BasicOptions<VerifyOptions>
{
    public static readonly VerifyOptions Default = new();

    /*
     * public record has a Public method Equals added automatically. We do not need access to the current definition of this method
     * thus we are allowed to bypass the prohibination to override the Equals method.
     */
#pragma warning disable BELBEDOR_S3875
    public override string ToString()
    {
        var builder = new StringBuilder();

        builder.Append(nameof(VerifyOptions));
        builder.Append(" { ");

        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');

        return builder.ToString();
    }

    protected override bool PrintMembers(StringBuilder builder)
    {
        return base.PrintMembers(builder);
    }


    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>
    /// Equality depends only on the base members, so two instances with the same base settings are
    /// equal.
    /// </summary>
    public virtual bool Equals(VerifyOptions? other)
    {
        return (object)this == other || base.Equals(other);
    }

    /// <summary>
    /// Copy constructor used by "with"; there are no fields of its own to copy.
    /// </summary>
    protected VerifyOptions(VerifyOptions original) : base(original)
    {
    }

    public VerifyOptions()
    {
    }
#pragma warning restore BELBEDOR_S3875
}
