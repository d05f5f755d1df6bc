/*
 * Defines two protobuf message classes: an item holding an object type, a string-to-string locator
 * map, a name, a list of shapes and a subscription name, and a shape holding an order number, an
 * id, a type, a list of PropertyMessage attributes and a list of RelationProtoV6 relations. Bytes
 * come in through MergeFrom(CodedInputStream), which reaches the tag switch in InternalMergeFrom,
 * and go out through WriteTo, which reaches InternalWriteTo. CalculateSize must give exactly the
 * byte count InternalWriteTo emits. Fields at their default (empty string or zero) are not
 * written, counted or hashed, and unrecognised tags are kept and written back after the known
 * fields.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace BELBEDOR.Grpc.Service {

    /// <summary>
    /// Item message with fields 10, 30, 50, 70 and 90; any other field number found on the wire,
    /// such as 20, ends up in _unknownFields instead of raising an error.
    /// </summary>
    public sealed class ExternalItemProtoV6 : pb::IMessage<ExternalItemProtoV6>, pb::IBufferMessage {
        /// <summary>
        /// Parser whose factory yields a fresh empty message for each parse; the wire data is then
        /// merged into that instance through InternalMergeFrom.
        /// </summary>
        private static readonly pb::MessageParser<ExternalItemProtoV6> _parser = new pb::MessageParser<ExternalItemProtoV6>(() => new ExternalItemProtoV6());
        /// <summary>
        /// Stays null until an unrecognised tag is read or merged in, which is why each use below
        /// checks for null first.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<ExternalItemProtoV6> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
            // The descriptor is looked up by position 4 in the file's message list, so this index
            // must match the order the messages are declared in that descriptor.
            get { return global::BELBEDOR.Grpc.Service.ExternalItemReflection.Descriptor.MessageTypes[4]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ExternalItemProtoV6() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ExternalItemProtoV6(ExternalItemProtoV6 other) : this() {
          objectType_ = other.objectType_;
          externalLocator_ = other.externalLocator_.Clone();
          externalName_ = other.externalName_;
          shapes_ = other.shapes_.Clone();
          subscriptionName_ = other.subscriptionName_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ExternalItemProtoV6 Clone() {
          return new ExternalItemProtoV6(this);
        }

        /// <summary>Field number for the "objectType" field.</summary>
        public const int ObjectTypeFieldNumber = 10;
        /// <summary>
        /// Starts as the proto3 default of empty instead of null, so the Length checks in hashing,
        /// writing and merging never meet null.
        /// </summary>
        private string objectType_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string ObjectType {
          get { return objectType_; }
          set {
            // CheckNotNull throws ArgumentNullException for null, so a field can be cleared only
            // by assigning the empty string.
            objectType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "external_locator" field.</summary>
        public const int ExternalLocatorFieldNumber = 30;
        /// <summary>
        /// Each map entry is a nested record whose key uses tag 10 (field 1, length-delimited) and
        /// whose value uses tag 18 (field 2); the entry itself uses tag 242, which is 30 &lt;&lt; 3
        /// | 2.
        /// </summary>
        private static readonly pbc::MapField<string, string>.Codec _map_externalLocator_codec
            = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForString(18), 242);
        /// <summary>
        /// Readonly with a getter only: callers change the contents, never the instance, so the
        /// codecs and Clone always work on this one map.
        /// </summary>
        private readonly pbc::MapField<string, string> externalLocator_ = new pbc::MapField<string, string>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::MapField<string, string> ExternalLocator {
          get { return externalLocator_; }
        }

        /// <summary>Field number for the "external_name" field.</summary>
        public const int ExternalNameFieldNumber = 50;
        private string externalName_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string ExternalName {
          get { return externalName_; }
          set {
            externalName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "shapes" field.</summary>
        public const int ShapesFieldNumber = 70;
        /// <summary>
        /// Tag 562 is 70 &lt;&lt; 3 | 2, wire type 2 because every shape is written as a
        /// length-prefixed nested message parsed by ShapeProtoV6.Parser.
        /// </summary>
        private static readonly pb::FieldCodec<global::BELBEDOR.Grpc.Service.ShapeProtoV6> _repeated_shapes_codec
            = pb::FieldCodec.ForMessage(562, global::BELBEDOR.Grpc.Service.ShapeProtoV6.Parser);
        private readonly pbc::RepeatedField<global::BELBEDOR.Grpc.Service.ShapeProtoV6> shapes_ = new pbc::RepeatedField<global::BELBEDOR.Grpc.Service.ShapeProtoV6>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<global::BELBEDOR.Grpc.Service.ShapeProtoV6> Shapes {
          get { return shapes_; }
        }

        /// <summary>Field number for the "subscriptionName" field.</summary>
        public const int SubscriptionNameFieldNumber = 90;
        private string subscriptionName_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string SubscriptionName {
          get { return subscriptionName_; }
          set {
            subscriptionName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as ExternalItemProtoV6);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(ExternalItemProtoV6 other) {
          // A null argument is never equal, and a reference to itself always is, so the field
          // checks below are skipped in both cases.
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Strings are compared by ordinal value; the map compares by key and value contents, and
          // the shape list compares element by element in order.
          if (ObjectType != other.ObjectType) return false;
          if (!ExternalLocator.Equals(other.ExternalLocator)) return false;
          if (ExternalName != other.ExternalName) return false;
          if(!shapes_.Equals(other.shapes_)) return false;
          if (SubscriptionName != other.SubscriptionName) return false;
          // The static two-argument Equals treats two null unknown-field sets as equal and one
          // null as unequal.
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          // Default fields are skipped, so two messages that are equal field by field produce the
          // same hash, including the case where both fields hold the default.
          int hash = 1;
          if (ObjectType.Length != 0) hash ^= ObjectType.GetHashCode();
          hash ^= ExternalLocator.GetHashCode();
          if (ExternalName.Length != 0) hash ^= ExternalName.GetHashCode();
          hash ^= shapes_.GetHashCode();
          if (SubscriptionName.Length != 0) hash ^= SubscriptionName.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          // Returns the message as diagnostic JSON text, for logging and not for the wire format.
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
          // WriteRawMessage drives InternalWriteTo, so all encoding changes belong there.
          output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          // Fields go out in ascending field-number order with unknown fields last; empty strings
          // are left out, and a reader restores them as the default.
          if (ObjectType.Length != 0) {
            // 82 is 10 << 3 | 2: field 10, length-delimited, small enough to fit in one varint
            // byte.
            output.WriteRawTag(82);
            output.WriteString(ObjectType);
          }
          externalLocator_.WriteTo(ref output, _map_externalLocator_codec);
          if (ExternalName.Length != 0) {
            // Tag 402 (50 << 3 | 2) needs two varint bytes: 402 = 3 * 128 + 18, so the low byte is
            // 128 + 18 = 146, followed by 3.
            output.WriteRawTag(146, 3);
            output.WriteString(ExternalName);
          }
          shapes_.WriteTo(ref output, _repeated_shapes_codec);
          if (SubscriptionName.Length != 0) {
            // Tag 722 (90 << 3 | 2) is 5 * 128 + 82, giving bytes 210 (128 + 82) and 5.
            output.WriteRawTag(210, 5);
            output.WriteString(SubscriptionName);
          }
          // Re-emitting kept unknown fields lets data from a newer schema pass through this class
          // without loss.
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          // Outer messages use this total as the length prefix for a nested item, so it must match
          // InternalWriteTo exactly. For example, ObjectType "abc" adds 1 tag byte plus 1 length
          // byte plus 3 = 5, and ExternalName "abc" adds 2 + 1 + 3 = 6.
          int size = 0;
          if (ObjectType.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(ObjectType);
          }
          size += externalLocator_.CalculateSize(_map_externalLocator_codec);
          if (ExternalName.Length != 0) {
            size += 2 + pb::CodedOutputStream.ComputeStringSize(ExternalName);
          }
          size += shapes_.CalculateSize(_repeated_shapes_codec);
          if (SubscriptionName.Length != 0) {
            size += 2 + pb::CodedOutputStream.ComputeStringSize(SubscriptionName);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(ExternalItemProtoV6 other) {
          // Merging null changes nothing.
          if (other == null) {
            return;
          }
          // Only non-empty values overwrite, so a merge can never reset a string field to empty.
          if (other.ObjectType.Length != 0) {
            ObjectType = other.ObjectType;
          }
          // Entries from other are added, and a key already present takes other's value.
          externalLocator_.MergeFrom(other.externalLocator_);
          if (other.ExternalName.Length != 0) {
            ExternalName = other.ExternalName;
          }
          // The other message's shapes are appended after the existing ones in their original
          // order; duplicates are not removed.
          shapes_.Add(other.shapes_);
          if (other.SubscriptionName.Length != 0) {
            SubscriptionName = other.SubscriptionName;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
          // ReadRawMessage drives InternalMergeFrom, so parsing merges into the current contents
          // instead of replacing them.
          input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          // ReadTag returns 0 at the end of the input, which ends the loop. Fields may arrive in
          // any order, and a repeated string field lets the last value win.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                // Any tag not listed is stored, including a known field number sent with a
                // different wire type; field 10 sent as a varint (tag 80) is one example.
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 82: {
                ObjectType = input.ReadString();
                break;
              }
              case 242: {
                // Each entry read under tag 242 is stored by key, so if a key appears twice on the
                // wire the later value wins.
                externalLocator_.AddEntriesFrom(ref input, _map_externalLocator_codec);
                break;
              }
              case 402: {
                ExternalName = input.ReadString();
                break;
              }
              case 562: {
                // Entries are appended one message per tag-562 record, and the existing list is
                // kept.
                shapes_.AddEntriesFrom(ref input, _repeated_shapes_codec);
                break;
              }
              case 722: {
                SubscriptionName = input.ReadString();
                break;
              }
            }
          }
        }
    }

    /// <summary>
    /// Shape message with fields 10, 20, 30, 40 and 50; it is parsed and written as one element of
    /// the item's shape list.
    /// </summary>
    public sealed class ShapeProtoV6 : pb::IMessage<ShapeProtoV6>, pb::IBufferMessage {
        private static readonly pb::MessageParser<ShapeProtoV6> _parser = new pb::MessageParser<ShapeProtoV6>(() => new ShapeProtoV6());
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<ShapeProtoV6> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
            // Position 5 in the same file descriptor's message list, following the item at
            // position 4.
            get { return global::BELBEDOR.Grpc.Service.ExternalItemReflection.Descriptor.MessageTypes[5]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ShapeProtoV6() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ShapeProtoV6(ShapeProtoV6 other) : this() {
          // The attribute and relation lists are cloned so that the copy can be changed without
          // touching the original.
          order_ = other.order_;
          shapeId_ = other.shapeId_;
          shapeType_ = other.shapeType_;
          attributes_ = other.attributes_.Clone();
          relations_ = other.relations_.Clone();
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ShapeProtoV6 Clone() {
          return new ShapeProtoV6(this);
        }

        /// <summary>Field number for the "order" field.</summary>
        public const int OrderFieldNumber = 10;
        /// <summary>
        /// Zero is the default, so an order of 0 is neither written nor hashed, and on the wire it
        /// looks the same as an unset order.
        /// </summary>
        private int order_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int Order {
          get { return order_; }
          set {
            order_ = value;
          }
        }

        /// <summary>Field number for the "shapeId" field.</summary>
        public const int ShapeIdFieldNumber = 20;
        private string shapeId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string ShapeId {
          get { return shapeId_; }
          set {
            // Rejects null with ArgumentNullException; use the empty string for "no id".
            shapeId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "shapeType" field.</summary>
        public const int ShapeTypeFieldNumber = 30;
        private string shapeType_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string ShapeType {
          get { return shapeType_; }
          set {
            shapeType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "attributes" field.</summary>
        public const int AttributesFieldNumber = 40;
        /// <summary>
        /// Tag 322 is 40 &lt;&lt; 3 | 2: each PropertyMessage becomes its own length-delimited
        /// record under field 40.
        /// </summary>
        private static readonly pb::FieldCodec<global::BELBEDOR.Grpc.Service.PropertyMessage> _repeated_attributes_codec
            = pb::FieldCodec.ForMessage(322, global::BELBEDOR.Grpc.Service.PropertyMessage.Parser);
        private readonly pbc::RepeatedField<global::BELBEDOR.Grpc.Service.PropertyMessage> attributes_ = new pbc::RepeatedField<global::BELBEDOR.Grpc.Service.PropertyMessage>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<global::BELBEDOR.Grpc.Service.PropertyMessage> Attributes {
          get { return attributes_; }
        }

        /// <summary>Field number for the "relations" field.</summary>
        public const int RelationsFieldNumber = 50;
        /// <summary>
        /// Tag 402 is 50 &lt;&lt; 3 | 2. The same number means ExternalName in the item; each class
        /// has its own switch, so the two do not clash.
        /// </summary>
        private static readonly pb::FieldCodec<global::BELBEDOR.Grpc.Service.RelationProtoV6> _repeated_relations_codec
            = pb::FieldCodec.ForMessage(402, global::BELBEDOR.Grpc.Service.RelationProtoV6.Parser);
        private readonly pbc::RepeatedField<global::BELBEDOR.Grpc.Service.RelationProtoV6> relations_ = new pbc::RepeatedField<global::BELBEDOR.Grpc.Service.RelationProtoV6>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<global::BELBEDOR.Grpc.Service.RelationProtoV6> Relations {
          get { return relations_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as ShapeProtoV6);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(ShapeProtoV6 other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Attributes and relations must match in both content and order for the shapes to be
          // equal.
          if (Order != other.Order) return false;
          if (ShapeId != other.ShapeId) return false;
          if (ShapeType != other.ShapeType) return false;
          if(!attributes_.Equals(other.attributes_)) return false;
          if(!relations_.Equals(other.relations_)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          int hash = 1;
          // Order 0 is skipped, just as empty strings are, which keeps the hash consistent with
          // Equals for default messages.
          if (Order != 0) hash ^= Order.GetHashCode();
          if (ShapeId.Length != 0) hash ^= ShapeId.GetHashCode();
          if (ShapeType.Length != 0) hash ^= ShapeType.GetHashCode();
          hash ^= attributes_.GetHashCode();
          hash ^= relations_.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
          output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          // 80 is 10 << 3 | 0: wire type 0 means the int32 is written as a varint with no length
          // prefix.
          if (Order != 0) {
            output.WriteRawTag(80);
            // A negative order is sign-extended to 64 bits and takes 10 varint bytes.
            output.WriteInt32(Order);
          }
          if (ShapeId.Length != 0) {
            // Tag 162 (20 << 3 | 2) is 128 + 34, giving bytes 162 and 1.
            output.WriteRawTag(162, 1);
            output.WriteString(ShapeId);
          }
          if (ShapeType.Length != 0) {
            // Tag 242 (30 << 3 | 2) is 128 + 114, giving bytes 242 and 1.
            output.WriteRawTag(242, 1);
            output.WriteString(ShapeType);
          }
          attributes_.WriteTo(ref output, _repeated_attributes_codec);
          relations_.WriteTo(ref output, _repeated_relations_codec);
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          int size = 0;
          if (Order != 0) {
            // Order 5 costs 1 + 1 = 2 bytes, while Order -1 costs 1 + 10 = 11 because of sign
            // extension.
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Order);
          }
          if (ShapeId.Length != 0) {
            size += 2 + pb::CodedOutputStream.ComputeStringSize(ShapeId);
          }
          if (ShapeType.Length != 0) {
            size += 2 + pb::CodedOutputStream.ComputeStringSize(ShapeType);
          }
          size += attributes_.CalculateSize(_repeated_attributes_codec);
          size += relations_.CalculateSize(_repeated_relations_codec);
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(ShapeProtoV6 other) {
          if (other == null) {
            return;
          }
          // A merge cannot reset Order to zero; only non-zero values are copied.
          if (other.Order != 0) {
            Order = other.Order;
          }
          if (other.ShapeId.Length != 0) {
            ShapeId = other.ShapeId;
          }
          if (other.ShapeType.Length != 0) {
            ShapeType = other.ShapeType;
          }
          // Both lists are appended in order, so merging the same shape twice doubles its
          // attributes and relations.
          attributes_.Add(other.attributes_);
          relations_.Add(other.relations_);
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
          input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                // Unrecognised tags are kept here, and InternalWriteTo writes them back after the
                // relations.
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 80: {
                // ReadInt32 reads a varint and keeps its low 32 bits, so the 10-byte form of a
                // negative order decodes back to the same value.
                Order = input.ReadInt32();
                break;
              }
              case 162: {
                ShapeId = input.ReadString();
                break;
              }
              case 242: {
                ShapeType = input.ReadString();
                break;
              }
              case 322: {
                // Each tag-322 record is parsed by PropertyMessage.Parser and appended.
                attributes_.AddEntriesFrom(ref input, _repeated_attributes_codec);
                break;
              }
              case 402: {
                // Each tag-402 record is parsed by RelationProtoV6.Parser and appended after any
                // relations already present.
                relations_.AddEntriesFrom(ref input, _repeated_relations_codec);
                break;
              }
            }
          }
        }
    }

}

#endregion Messages
