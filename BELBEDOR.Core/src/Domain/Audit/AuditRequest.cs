using System;
using System.Collections.Generic;
using BELBEDOR.Core.Types;

namespace BELBEDOR.Core.Domain.Audit
{
    /// <summary>
    /// Builds a request to send to the audit service
    /// </summary>
    public record AuditRequest
    {
        readonly string _id;
        readonly AuditLevel _level;
        readonly Operation.Status _status;
        readonly long _timeStamp;
        readonly AuditOperation _operation;
        readonly Intent _intent;
        readonly string _channel;
        readonly string _fullyQualifiedName;
        readonly string _locator;
        readonly string _correlationId;
        readonly string _remarks;
        readonly string _cause;
        readonly string _code;
        /// <summary>
        /// Public field that hands out the same dictionary as Metadata, so entries can be changed
        /// after construction.
        /// </summary>
        public readonly IDictionary<string, string> _metadata;

        /// <summary>
        /// Creates the AuditRequest
        /// </summary>
        public AuditRequest()
        {
            // A new id is drawn per construction; a with-expression copies fields, so the copy
            // keeps the same Id and timestamp.
            this._id = UniqueId.Get();
            // Uses local time, and the cast drops any fractional part of the epoch value.
            this._timeStamp = (long)EpochConverter.ToEpoch(System.DateTime.Now);
            // Text fields start empty rather than null, so getters never return null even when the
            // caller sets nothing; the init setters also refuse null.
            this._channel = "";
            this._fullyQualifiedName = "";
            this._locator = "";
            this._correlationId = "";
            this._remarks = "";
            this._cause = "";
            this._code = "";
            // Metadata always starts as an empty dictionary, and its init setter replaces null
            // with a new empty one.
            this._metadata = new Dictionary<string, string>();
        }

        /// <summary>
        /// The ID of the audit event
        /// </summary>
        public string Id {get {return this._id;}}

        /// <summary>
        /// The time when the event was generated
        /// </summary>
        public long TimeStamp { get { return this._timeStamp; } init { this._timeStamp = Preconditions.CheckNotNull(value, "Argument can't be null"); } }

        /// <summary>
        /// The level of the operation
        /// </summary>
        public AuditLevel Level { get { return this._level; } init { this._level = Preconditions.CheckNotNull(value, "Argument can't be null"); } }

        /// <summary>
        /// The status of the operation that the application is packaging it as an audit event
        /// </summary>
        public Operation.Status Status { get { return this._status; } init { this._status = Preconditions.CheckNotNull(value, "Argument can't be null"); } }

        /// <summary>
        /// An action performed on a resource
        /// </summary>
        public AuditOperation Operation {get {return this._operation;} init { this._operation = Preconditions.CheckNotNull(value, "Argument can't be null"); } }

        /// <summary>
        /// The verb (represented as a resource intention) behind Operation field. 
        /// </summary>
        public Intent Intent {
            get {
                // When no intent was stored, this falls back to the intent derived from the
                // current Operation, recomputed on every read.
                return MoreObjects.FirstNonNull(
                    _intent,
                    this.Operation.AsIntent()
                );
            }
            init {
                // The fallback reads Operation at the moment this setter runs, so it only sees an
                // Operation assigned earlier in the same object initializer.
                this._intent = MoreObjects.FirstNonNull(
                    value,
                    this.Operation.AsIntent()
                );
            }
        }


        /// <summary>
        /// The channel through which the providers are calling the resources
        /// </summary>
        public string Channel { get { return this._channel; } init { this._channel = Preconditions.CheckNotNull(value, "Argument can't be null"); } }
        
        /// <summary>
        /// The aggregate root involved in the operation.
        /// </summary>
        public string FullyQualifiedName { get { return this._fullyQualifiedName; } init { this._fullyQualifiedName = Preconditions.CheckNotNull(value, "Argument can't be null"); } }
        
        /// <summary>
        /// The identifier of the resource involved in the call
        /// </summary>
        public string Locator { get { return this._locator; } init { this._locator = Preconditions.CheckNotNull(value, "Argument can't be null"); } }

        /// <summary>
        /// A unique code that identifies the API operation invocation
        /// </summary>
        public string CorrelationId { get { return this._correlationId; } init { this._correlationId = Preconditions.CheckNotNull(value, "Argument can't be null"); } }
        
        /// <summary>
        /// A user-friendly description of the outcome of an event (Examples: 'User not Found' / 'There was an error updating the ... because'). Contrary to Cause, it should be textual.
        /// </summary>
        public string Remarks { get { return this._remarks; } init { this._remarks = Preconditions.CheckNotNull(value, "Argument can't be null"); } }

        /// <summary>
        /// A cause field that represents the description of why something were the way they were.
        /// </summary>
        public string Cause { get { return this._cause; } init { this._cause = Preconditions.CheckNotNull(value, "Argument can't be null"); } }

        /// <summary>
        /// A business code that the providers could use to better understand issues.
        /// </summary>
        public string Code { get { return this._code; } init { this._code = Preconditions.CheckNotNull(value, "Argument can't be null"); } }
        
        /// <summary>
        /// A property storing any other business information. Think of it as an extension.
        /// </summary>
        public IDictionary<string, string> Metadata { get { return this._metadata; } init { this._metadata = MoreObjects.FirstNonNull( value, new Dictionary<string, string>()); } }
    }
}
