using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using BELBEDOR.Core.Extensions;
using BELBEDOR.Core.Types;
using BELBEDOR.Grpc.Service;


namespace BELBEDOR.Core
{
    /// <summary>
    /// Ticket encapsulates all metadata information about an issued API request. Tickets get issued for each
    /// api operation at the entry point into a service instance as well as propagated to all requests service
    /// internal messages derived from this request.
    /// All outgoing API responses share the same ticket as was issued initially.
    /// Tickets are uniquely identified by their TrackingId while also holding a bunch of associated information
    /// accumulated over time with this particular API operation.
    ///
    /// Tickets have an immutable key-value map for metadata which is required for processing a request at a particular
    /// service instance as well as a hints metadata map which is by design user and client facing. Depending on
    /// the use case a certain piece of information can be stored into hints or metadata.
    /// </summary>
    public record Ticket
    {
        private readonly string _trackingId;
        private readonly string _waypoint;
        private readonly string _remarks;
        private readonly string _channel;
        private readonly string _commitId;
        private readonly string _subject;
        private readonly string _intent;
        private readonly Operation.Status _status;
        private readonly ImmutableDictionary<string, string> _metadata;
        private readonly ImmutableDictionary<string, string> _hints;

        /// <summary>
        /// Every string starts as "" and both maps start empty, so a Ticket built without an
        /// initializer holds no null in those members.
        /// </summary>
        public Ticket()
        {
            _trackingId = "";
            _waypoint = "";
            _remarks = "";
            _channel = "";
            _commitId = "";
            _subject = "";
            _intent = "";
            _metadata = ImmutableDictionary<string, string>.Empty;
            _hints = ImmutableDictionary<string, string>.Empty;
        }

        public string TrackingId
        {
            get => _trackingId;
            // The init setters reject null, so an object initializer or a with-expression cannot
            // store null.
            init => _trackingId = Preconditions.CheckNotNull(value);
        }

        public Operation.Status Status
        {
            get => _status;
            init => _status = Preconditions.CheckNotNull(value);
        }

               
        /// <summary>
        /// StatusCode is read from the "status-code" metadata entry, not from Status, so the two
        /// can disagree; a missing entry is parsed as "".
        /// </summary>
        public Operation.StatusCode StatusCode => Operation.ParseStatusCode(
            _metadata.GetValueOrDefault("status-code", "")
        );

        public bool StatusCodeIs(Operation.StatusCode code)
        {
            // Only the Code values are compared, so any other parts of the two status codes play
            // no role.
            return this.StatusCode.Code.Equals(code.Code);    
        }

        public string Waypoint
        {
            get => _waypoint;
            init => _waypoint = Preconditions.CheckNotNull(value);
        }

        public string Remarks
        {
            get => _remarks;
            init => _remarks = Preconditions.CheckNotNull(value);
        }

        public string Channel
        {
            get => _channel;
            init => _channel = Preconditions.CheckNotNull(value);
        }

        public ImmutableDictionary<string, string> Metadata
        {
            get => _metadata;
            init => _metadata = Preconditions.CheckNotNull(value);
        }

        public ImmutableDictionary<string, string> Hints
        {
            get => _hints;
            init => _hints = Preconditions.CheckNotNull(value);
        }

        public E GetHintValue<E>(Hint<E> hint)
        {
            // A missing key yields the hint's default; a present key, even with an empty value, is
            // always handed to the hint's parser.
            if (!Hints.ContainsKey(hint.Key))
            {
                return hint.DefaultValue;
            }

            return hint.parseValue(Hints[hint.Key]);
        }

        public string CommitId
        {
            get => _commitId;
            init => _commitId = Preconditions.CheckNotNull(value);
        }

        public string Subject
        {
            get => _subject;
            init => _subject = Preconditions.CheckNotNull(value);
        }

        public string Intent
        {
            get => _intent;
            init => _intent = Preconditions.CheckNotNull(value);
        }

        public TicketMessage AsProto()
        {
            return new TicketMessage()
            {
                TrackingId = TrackingId,
                CommitId = CommitId,
                Status = Status.ToEnumMemberAttrValue(),
                Remarks = Remarks,
                Waypoint = Waypoint,
                Channel = Channel,
                Subject = Subject,
                Intent = Intent,
                Info = { Metadata },
                Hints = { Hints }
            };
        }

        public static Ticket Of(TicketMessage proto)
        {
            var meta = ImmutableDictionary.CreateRange(proto.Info);
            // An empty Channel on the message falls back to the "channel" metadata entry, then to
            // "".
            string channel = MoreObjects.FirstNonEmptyOrDefault(proto.Channel, meta.GetValueOrDefault("channel", ""));
            // An empty CommitId falls back to the "superprint" metadata entry, then to "".
            string commitID = MoreObjects.FirstNonEmptyOrDefault(proto.CommitId, meta.GetValueOrDefault("superprint", ""));
            // Hint values that are null become "", so a hint read through GetHintValue is never
            // null.
            var hints = ImmutableDictionary.CreateRange(CopyWithEmptyOnNull(proto.Hints));

            return new Ticket()
            {
                TrackingId = Preconditions.CheckNotNull(proto.TrackingId),
                Status = Operation.ParseStatus(proto.Status),
                Remarks = MoreObjects.FirstNonNull(proto.Remarks, ""),
                Channel = channel,
                Waypoint = Preconditions.CheckNotNull(proto.Waypoint),
                Metadata = meta,
                Hints = hints,
                CommitId = commitID,
                Subject = proto.Subject,
                Intent = proto.Intent
            };
        }

        private static Dictionary<string, string> CopyWithEmptyOnNull(IDictionary<string, string> source)
        {
            var result = new Dictionary<string, string>();
            foreach (var entry in source)
            {
                result[entry.Key] = entry.Value ?? "";
            }

            return result;
        }

    }
}
