/*
 * Holds a channel's UI and tracking link strings as a record, with every string defaulting to
 * empty. The pipeline link is not stored as a string: TrackingCenterPipelineLink calls a stored
 * function with a tracking id, and by default that function returns an empty string for any input.
 */
using System;

namespace BELBEDOR.Core {
    public record ChannelLinks {
        public string AttachUiLink { get; internal init; } = "";
        public string CreateSubscriptionUiLink { get; internal init; } = "";
        public string EditSubscriptionUiLink { get; internal init; } = "";
        public string SubscriptionMergeUiLink { get; internal init; } = "";
        public string AuthoritativeMergeUiLink { get; internal init; } = "";
        public string AdminUiLink { get; internal init; } = "";
        public string TrackingCenterLink { get; internal init; } = "";
        public string TrackingCenterPipelineLinkTemplate { get; internal init; } = "";
        /// <summary>
        /// Internal and init-only, so only code in this assembly can supply the renderer.
        /// </summary>
        internal Func<string, string> TrackingCenterPipelineLinkFunc { get; init; } = _ => "";

        public string TrackingCenterPipelineLink(string trackingId) {
            return TrackingCenterPipelineLinkFunc(trackingId);
        }

        /// <summary>
        /// Replaces the record's generated text; the pipeline template is printed but the function
        /// behind TrackingCenterPipelineLink is not.
        /// </summary>
        public override string ToString() {
            return $"{nameof(AttachUiLink)}: {AttachUiLink}, {nameof(CreateSubscriptionUiLink)}: {CreateSubscriptionUiLink}, {nameof(EditSubscriptionUiLink)}: {EditSubscriptionUiLink}, {nameof(SubscriptionMergeUiLink)}: {SubscriptionMergeUiLink}, {nameof(AuthoritativeMergeUiLink)}: {AuthoritativeMergeUiLink}, {nameof(AdminUiLink)}: {AdminUiLink}, {nameof(TrackingCenterLink)}: {TrackingCenterLink}, {nameof(TrackingCenterPipelineLinkTemplate)}: {TrackingCenterPipelineLinkTemplate}";
        }
    }
}
