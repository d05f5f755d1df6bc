/*
 * Reports a not-ready state as an SdkException with code NOT_READY and keeps the ReadyResponse;
 * the message is its Remarks, or the Status name when Remarks is null or empty.
 */
using BELBEDOR.Core.Exceptions;

namespace BELBEDOR.Core.Transport;

public class NotReadyException : SdkException
{
    public NotReadyException(ReadyResponse response) : base(SdkError.NOT_READY, AsMessage(response))
    {
        Response = response;
    }

    public ReadyResponse Response { get; }

    private static string AsMessage(ReadyResponse response)
    {
        if (string.IsNullOrEmpty(response.Remarks))
            return response.Status.ToString();
        return response.Remarks;
    }
}
