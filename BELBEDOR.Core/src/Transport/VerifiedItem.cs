/*
 * Holds per-item verification flags, each defaulting to true, plus a free-text memo.
 */
namespace BELBEDOR.Core.Transport
{
    public record VerifiedItem
    {
        public bool MetadataOk { get; init; } = true;
        public bool FieldsOk { get; init; } = true;
        public bool RelationsOk { get; init; } = true;

        public string Memo { get; init; } = "";

        /// <summary>
        /// Passes only when all three checks pass.
        /// </summary>
        public bool IsAllOk()
            => MetadataOk && FieldsOk && RelationsOk;
    }
}
