/*
 * Immutable settings for a publish run: whether it is a delta or full publish, how an item locator
 * maps to a correlation id, and callbacks for the stages of a publish. Every callback defaults to
 * a no-op except the exception handler, which rethrows, so an instance works without any hooks
 * set. Variants are built with `with` or AsDeltaPublish, both of which go through the protected
 * copy constructor and carry every hook and flag across. BeforePublish, BeforePublishWithItemCount
 * and AfterPublish are thin wrappers that invoke the stored hooks.
 */
using System;
using System.Text;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Types;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Transport
{
    public record PublishOptions : OperationOptions<PublishOptions>
    {
        /// <summary>
        /// Shared instance with every hook at its default and DeltaPublish false, so it describes a
        /// full publish.
        /// </summary>
        public static readonly PublishOptions Default = new PublishOptions();

        /// <summary>
        ///     Determines whether or not we should do a full publish of the whole tree, or just publish the locator contents.
        /// </summary>
        public bool DeltaPublish { get; init; }

        /// <summary>
        /// Derived from DeltaPublish and has no storage of its own, which is why the hash and
        /// equality members leave it out.
        /// </summary>
        public bool FullPublish => !DeltaPublish;

        /// <summary>
        ///     Marks whether or not we should publish the whole tree, or just publish the locator contents.
        /// </summary>
        /// <param name="deltaPublish">Whether it is a delta (true) or full publish (false).</param>
        /// <returns>A copy of the options with the adjusted publish result.</returns>
        public PublishOptions AsDeltaPublish(bool deltaPublish)
        {
            // Returning this when nothing changes avoids a copy. Only DeltaPublish changes here;
            // the Intent property keeps its current value.
            if (DeltaPublish == deltaPublish) return this;

            return this with { DeltaPublish = deltaPublish };
        }

        /// <summary>
        /// The default mapping yields null for every locator, which GetCorrelationId turns into an
        /// empty string.
        /// </summary>
        private readonly Func<ItemLocator, string> _locatorToCorrelationId = _ => null;
        public Func<ItemLocator, string> LocatorToCorrelationId
        {
            get => _locatorToCorrelationId;
            // Each hook's init accessor passes the value through Preconditions.CheckNotNull before
            // storing it in the readonly backing field. The copy constructor writes these fields
            // directly instead.
            init =>
                _locatorToCorrelationId = Preconditions.CheckNotNull(value, "Argument can't be null");
        }

        /// <summary>
        /// Example: with the default mapping any locator gives "", while a mapping that returns
        /// "abc" gives "abc".
        /// </summary>
        public string GetCorrelationId(ItemLocator locator)
            => _locatorToCorrelationId(locator) ?? "";

        private readonly Action<ExternalItemClientEnvelope> _prePublishHook = _ => { };
        public Action<ExternalItemClientEnvelope> PrePublishHook
        {
            get => _prePublishHook;
            init =>
                _prePublishHook = Preconditions.CheckNotNull(value, "Argument can't be null");
        }

        private readonly Action _beforePublishHook = () => { };
        public Action BeforePublishHook
        {
            get => _beforePublishHook;
            init =>
                _beforePublishHook = Preconditions.CheckNotNull(value, "Argument can't be null");
        }

        private readonly Action<long> _beforePublishWithItemCount = _ => { };
        public Action<long> BeforePublishWithItemCountHook
        {
            get => _beforePublishWithItemCount;
            init =>
                _beforePublishWithItemCount = Preconditions.CheckNotNull(value, "Argument can't be null");
        }

        private readonly Action<Ticket> _afterPublishHook = _ => { };
        public Action<Ticket> AfterPublishHook
        {
            get => _afterPublishHook;
            init =>
                _afterPublishHook = Preconditions.CheckNotNull(value, "Argument can't be null");
        }

        /// <summary>
        /// The default handler rethrows the exception it is given, so failures propagate unless a
        /// different handler is supplied.
        /// </summary>
        private readonly Action<Exception> _handleException = exception => { throw exception; };

        public Action<Exception> HandleException
        {
            get => _handleException;
            init =>
                _handleException = Preconditions.CheckNotNull(value, "Argument can't be null");
        }

        /// <summary>
        /// Chosen from DeltaPublish alone, not from the Intent property: true gives PARTIAL_PUBLISH
        /// and false gives FULL_PUBLISH.
        /// </summary>
        public Intent GetPublishIntent()
        {
            return DeltaPublish ? Intent.PARTIAL_PUBLISH : Intent.FULL_PUBLISH;
        }

        /// <summary>
        /// The base constructor first sets Intent to UNKNOWN; this replaces it with FULL_PUBLISH,
        /// which matches the default DeltaPublish of false.
        /// </summary>
        public PublishOptions()
        {
            Intent = Intent.FULL_PUBLISH;
        }

        public void BeforePublish()
        {
            _beforePublishHook();
        }

        /// <summary>
        /// This overload runs the per-envelope PrePublishHook, while the parameterless overload
        /// runs BeforePublishHook.
        /// </summary>
        public void BeforePublish(ExternalItemClientEnvelope envelope)
        {
            _prePublishHook(envelope);
        }

        public void BeforePublishWithItemCount(long count)
        {
            _beforePublishWithItemCount(count);
        }

        /// <summary>
        /// Runs the after-publish hook and then returns the same ticket, so the call can wrap an
        /// expression that produces a ticket.
        /// </summary>
        public Ticket AfterPublish(Ticket ticket)
        {
            _afterPublishHook(ticket);

            return ticket;
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append("PublishOptions");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        /// <summary>
        /// Delegates are appended as objects, so they print as their delegate type name and say
        /// nothing about their behaviour. FullPublish is printed even though it is derived.
        /// </summary>
        protected override bool PrintMembers(StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }
            builder.Append("LocatorToCorrelationId = ");
            builder.Append(LocatorToCorrelationId);
            builder.Append(", PrePublishHook = ");
            builder.Append(PrePublishHook);
            builder.Append(", BeforePublishHook = ");
            builder.Append(BeforePublishHook);
            builder.Append(", BeforePublishWithItemCountHook = ");
            builder.Append(BeforePublishWithItemCountHook);
            builder.Append(", AfterPublishHook = ");
            builder.Append(AfterPublishHook);
            builder.Append(", HandleException = ");
            builder.Append(HandleException);
            builder.Append(", DeltaPublish = ");
            builder.Append(DeltaPublish.ToString());
            builder.Append(", FullPublish = ");
            builder.Append(FullPublish.ToString());
            return true;
        }

        /// <summary>
        /// Delegate fields are hashed and compared by delegate equality (same method and target).
        /// Two options built from separately written but identical lambdas can therefore hash and
        /// compare as different.
        /// </summary>
        public override int GetHashCode()
        => ((((((base.GetHashCode() * -1521134295 + System.Collections.Generic.EqualityComparer<Func<ItemLocator, string>>.Default.GetHashCode(_locatorToCorrelationId)) * -1521134295 + System.Collections.Generic.EqualityComparer<Action<ExternalItemClientEnvelope>>.Default.GetHashCode(_prePublishHook)) * -1521134295 + System.Collections.Generic.EqualityComparer<Action>.Default.GetHashCode(_beforePublishHook)) * -1521134295 + System.Collections.Generic.EqualityComparer<Action<long>>.Default.GetHashCode(_beforePublishWithItemCount)) * -1521134295 + System.Collections.Generic.EqualityComparer<Action<Ticket>>.Default.GetHashCode(_afterPublishHook)) * -1521134295 + System.Collections.Generic.EqualityComparer<Action<Exception>>.Default.GetHashCode(_handleException)) * -1521134295 + System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(DeltaPublish);

        public virtual bool Equals(PublishOptions other)
            => (object)this == other || base.Equals(other) && System.Collections.Generic.EqualityComparer<Func<ItemLocator, string>>.Default.Equals(_locatorToCorrelationId, other._locatorToCorrelationId) && System.Collections.Generic.EqualityComparer<Action<ExternalItemClientEnvelope>>.Default.Equals(_prePublishHook, other._prePublishHook) && System.Collections.Generic.EqualityComparer<Action>.Default.Equals(_beforePublishHook, other._beforePublishHook) && System.Collections.Generic.EqualityComparer<Action<long>>.Default.Equals(_beforePublishWithItemCount, other._beforePublishWithItemCount) && System.Collections.Generic.EqualityComparer<Action<Ticket>>.Default.Equals(_afterPublishHook, other._afterPublishHook) && System.Collections.Generic.EqualityComparer<Action<Exception>>.Default.Equals(_handleException, other._handleException) && System.Collections.Generic.EqualityComparer<bool>.Default.Equals(DeltaPublish, other.DeltaPublish);

        /// <summary>
        /// Runs for `with` expressions. It shares the same delegate instances and writes the
        /// backing fields directly, skipping the init accessors.
        /// </summary>
        protected PublishOptions(PublishOptions original) : base(original)
        {
            _locatorToCorrelationId = original._locatorToCorrelationId;
            _prePublishHook = original._prePublishHook;
            _beforePublishHook = original._beforePublishHook;
            _beforePublishWithItemCount = original._beforePublishWithItemCount;
            _afterPublishHook = original._afterPublishHook;
            _handleException = original._handleException;
            DeltaPublish = original.DeltaPublish;
        }
    }
}
