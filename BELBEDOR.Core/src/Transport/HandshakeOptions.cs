namespace BELBEDOR.Core.Transport;

/// <summary>
/// Options for a handshake: the commit the client holds and the operation it is about to run.
/// </summary>
public record HandshakeOptions : BasicOptions<HandshakeOptions>
{
    public enum SubjectType
    {
        Publish,
        Refresh
    }

    public string CommitId { get; init; }

    public SubjectType Subject { get; init; }
}
