/*
 * Turns a ChannelLinks holding URL templates into concrete links. Create builds one LinksReplacer
 * from the channel, data source type and properties. It renders the attach link with
 * RenderWithProps and the other fixed links with Render. For the pipeline link it stores the
 * function from RenderWithTrackingId, so that link is filled in later for each tracking id.
 * GetAttachUiLink renders only the attach template, against Channel.Empty. Equality and hashing go
 * by the wrapped templates.
 */
using System.Collections.Generic;

namespace BELBEDOR.Core {
    public class ChannelTemplateLinks {
        internal ChannelLinks Templates { get; }
        public ChannelTemplateLinks(ChannelLinks templates = null) {
            // A null argument yields a ChannelLinks with every template empty, so each render call
            // receives an empty template.
            Templates = templates ?? new ChannelLinks();
        }
        public string GetAttachUiLink(string dataSourceType, IDictionary<string, string> channelProps) {
            var replacer
                = new LinksReplacer(Channel.Empty,
                    dataSourceType,
                    channelProps);
            return replacer.RenderWithProps(Templates.AttachUiLink);
        }

        public ChannelLinks Create(string dataSourceType, IDictionary<string, string> props, Channel channel) {
            var replacer
                = new LinksReplacer(channel,
                    dataSourceType,
                    props);
            return new ChannelLinks() {
                AttachUiLink = replacer.RenderWithProps(Templates.AttachUiLink),
                CreateSubscriptionUiLink = replacer.Render(Templates.CreateSubscriptionUiLink),
                EditSubscriptionUiLink = replacer.Render(Templates.EditSubscriptionUiLink),
                SubscriptionMergeUiLink = replacer.Render(Templates.SubscriptionMergeUiLink),
                AuthoritativeMergeUiLink = replacer.Render(Templates.AuthoritativeMergeUiLink),
                AdminUiLink = replacer.Render(Templates.AdminUiLink),
                TrackingCenterLink = replacer.Render(Templates.TrackingCenterLink),
                TrackingCenterPipelineLinkFunc = replacer.RenderWithTrackingId(Templates.TrackingCenterPipelineLinkTemplate)
            };
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            // The exact type check keeps an instance of a subclass from equalling a base instance,
            // even when both hold the same templates.
            return obj.GetType() == GetType() && Equals((ChannelTemplateLinks)obj);
        }

        public override int GetHashCode() {
            // Uses the record's value-based hash, so two wrappers over equal templates hash alike,
            // matching Equals.
            return Templates.GetHashCode();
        }

        protected bool Equals(ChannelTemplateLinks other) {
            return Templates.Equals(other.Templates);
        }

        public static bool operator ==(ChannelTemplateLinks left, ChannelTemplateLinks right) {
            // The static object.Equals handles nulls first, so two null operands are equal and a
            // single null is not.
            return Equals(left, right);
        }

        public static bool operator !=(ChannelTemplateLinks left, ChannelTemplateLinks right) {
            return !Equals(left, right);
        }

        public override string ToString() {
            return $"{nameof(Templates)}: {Templates}";
        }
    }
}
