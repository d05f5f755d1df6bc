namespace BELBEDOR.Core.Exceptions
{
    /// <summary>
    /// SDK error codes (0 to 999); SdkException prefixes them with "72". 100, 101 and 104 are
    /// taken by UnexpectedStatusException, TicketFailedStatusException and
    /// ItemDefinitionNotFoundException.
    /// </summary>
    public static class SdkError
    {
        public const int AuditFailedStatusException = 102;

        public const int AuditTimeoutException = 103;

        public const int NOT_READY = 109;
    }
}
