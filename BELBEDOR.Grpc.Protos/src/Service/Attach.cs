/*
 * Defines two message types, each holding string fields and string-to-string maps, that convert to
 * and from the protocol buffers binary wire format through Google.Protobuf's buffer interfaces.
 * AttachProto carries nine strings and one map; AttachRequestProto carries one string and two
 * maps. Writing goes from WriteTo through WriteRawMessage into InternalWriteTo, and CalculateSize
 * must report exactly the byte count that method emits. Parsing goes from the static Parser or
 * MergeFrom(CodedInputStream) into InternalMergeFrom, which dispatches on each wire tag. Fields
 * whose tag neither type recognizes are kept per instance in _unknownFields, so they survive a
 * parse-then-write round trip.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BELBEDOR.Grpc.Service {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed partial class AttachProto : pb::IMessage<AttachProto>
      , pb::IBufferMessage  {
    /// <summary>
    /// Shared by all callers. The factory lambda gives each parse a fresh empty AttachProto, and
    /// the input is then merged into that instance.
    /// </summary>
    private static readonly pb::MessageParser<AttachProto> _parser = new pb::MessageParser<AttachProto>(() => new AttachProto());
    /// <summary>
    /// Stays null until InternalMergeFrom meets a tag it does not match or a merge brings such
    /// fields in. Equals, GetHashCode, CalculateSize and InternalWriteTo all treat null as "no
    /// unknown fields".
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<AttachProto> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 ties this class to the first message type listed in AttachReflection's file
      // descriptor, which reflection and JsonFormatter rely on.
      get { return global::BELBEDOR.Grpc.Service.AttachReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>Field number for the "data_source_type" field.</summary>
    public const int DataSourceTypeFieldNumber = 1;
    /// <summary>
    /// Every string field starts as "", the proto3 default, and the setters refuse null. Later code
    /// can therefore call .Length without a null check.
    /// </summary>
    private string dataSourceType_ = "";

    /// <summary>Field number for the "data_source_id" field.</summary>
    public const int DataSourceIdFieldNumber = 2;
    private string dataSourceId_ = "";

    /// <summary>Field number for the "channel" field.</summary>
    public const int ChannelFieldNumber = 3;
    private string channel_ = "";

    /// <summary>Field number for the "attach_ui_link" field.</summary>
    public const int AttachUiLinkFieldNumber = 4;
    private string attachUiLink_ = "";

    /// <summary>Field number for the "create_subscription_ui_link" field.</summary>
    public const int CreateSubscriptionUiLinkFieldNumber = 5;
    private string createSubscriptionUiLink_ = "";

    /// <summary>Field number for the "subscription_merge_ui_link" field.</summary>
    public const int SubscriptionMergeUiLinkFieldNumber = 6;
    private string subscriptionMergeUiLink_ = "";

    /// <summary>Field number for the "authoritative_merge_ui_link" field.</summary>
    public const int AuthoritativeMergeUiLinkFieldNumber = 7;
    private string authoritativeMergeUiLink_ = "";

    /// <summary>Field number for the "channel_properties" field.</summary>
    public const int ChannelPropertiesFieldNumber = 8;
    /// <summary>
    /// Tag 66 is (8 &lt;&lt; 3) | 2, field 8 with the length-delimited wire type, and each map
    /// entry is written under it as its own nested message. Inside an entry, the key uses tag 10
    /// (field 1) and the value uses tag 18 (field 2), both of them strings.
    /// </summary>
    private static readonly pbc::MapField<string, string>.Codec _map_channelProperties_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForString(18), 66);
    /// <summary>
    /// Readonly and exposed only through a getter. Callers change its entries in place rather than
    /// replacing the map.
    /// </summary>
    private readonly pbc::MapField<string, string> channelProperties_ = new pbc::MapField<string, string>();

    /// <summary>Field number for the "edit_subscription_ui_link" field.</summary>
    public const int EditSubscriptionUiLinkFieldNumber = 9;
    private string editSubscriptionUiLink_ = "";

    /// <summary>Field number for the "admin_ui_link" field.</summary>
    public const int AdminUiLinkFieldNumber = 10;
    private string adminUiLink_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AttachProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AttachProto(AttachProto other) : this() {
      // Strings are immutable, so copying the references is enough for these fields. Only the map
      // and the unknown fields need their own copies.
      dataSourceType_ = other.dataSourceType_;
      dataSourceId_ = other.dataSourceId_;
      channel_ = other.channel_;
      attachUiLink_ = other.attachUiLink_;
      createSubscriptionUiLink_ = other.createSubscriptionUiLink_;
      subscriptionMergeUiLink_ = other.subscriptionMergeUiLink_;
      authoritativeMergeUiLink_ = other.authoritativeMergeUiLink_;
      // Cloning the map means that adding or removing entries on the copy leaves the source
      // message's map untouched.
      channelProperties_ = other.channelProperties_.Clone();
      editSubscriptionUiLink_ = other.editSubscriptionUiLink_;
      adminUiLink_ = other.adminUiLink_;
      // UnknownFieldSet.Clone keeps a null set as null, so a copy of a message with no unknown
      // fields also has none.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AttachProto Clone() {
      // Goes through the copy constructor, so the clone shares no mutable map or unknown-field
      // state with this instance.
      return new AttachProto(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string DataSourceType {
      get { return dataSourceType_; }
      set {
        // CheckNotNull throws ArgumentNullException on null. This keeps the non-null invariant
        // that the Length checks elsewhere depend on, and every string setter below does the same.
        dataSourceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string DataSourceId {
      get { return dataSourceId_; }
      set {
        dataSourceId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Channel {
      get { return channel_; }
      set {
        channel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string AttachUiLink {
      get { return attachUiLink_; }
      set {
        attachUiLink_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string CreateSubscriptionUiLink {
      get { return createSubscriptionUiLink_; }
      set {
        createSubscriptionUiLink_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string SubscriptionMergeUiLink {
      get { return subscriptionMergeUiLink_; }
      set {
        subscriptionMergeUiLink_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string AuthoritativeMergeUiLink {
      get { return authoritativeMergeUiLink_; }
      set {
        authoritativeMergeUiLink_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> ChannelProperties {
      // There is no setter. Replacing all entries means calling Clear and then adding to this same
      // MapField.
      get { return channelProperties_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string EditSubscriptionUiLink {
      get { return editSubscriptionUiLink_; }
      set {
        editSubscriptionUiLink_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string AdminUiLink {
      get { return adminUiLink_; }
      set {
        adminUiLink_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // The `as` cast yields null for any object that is not an AttachProto, and the typed
      // overload then returns false.
      return Equals(other as AttachProto);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(AttachProto other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The fields are compared one by one with ordinal string equality, and the first mismatch
      // ends the check. An empty string and an unset field are the same state, because both hold
      // "".
      if (DataSourceType != other.DataSourceType) return false;
      if (DataSourceId != other.DataSourceId) return false;
      if (Channel != other.Channel) return false;
      if (AttachUiLink != other.AttachUiLink) return false;
      if (CreateSubscriptionUiLink != other.CreateSubscriptionUiLink) return false;
      if (SubscriptionMergeUiLink != other.SubscriptionMergeUiLink) return false;
      if (AuthoritativeMergeUiLink != other.AuthoritativeMergeUiLink) return false;
      // MapField.Equals compares the maps by their key and value content, not by reference.
      if (!ChannelProperties.Equals(other.ChannelProperties)) return false;
      if (EditSubscriptionUiLink != other.EditSubscriptionUiLink) return false;
      if (AdminUiLink != other.AdminUiLink) return false;
      // The static object.Equals treats two null unknown-field sets as equal. A message that kept
      // unknown fields is not equal to one that did not, even when every known field matches.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-empty string. All-default string fields add
      // nothing, which matches Equals treating them alike.
      int hash = 1;
      if (DataSourceType.Length != 0) hash ^= DataSourceType.GetHashCode();
      if (DataSourceId.Length != 0) hash ^= DataSourceId.GetHashCode();
      if (Channel.Length != 0) hash ^= Channel.GetHashCode();
      if (AttachUiLink.Length != 0) hash ^= AttachUiLink.GetHashCode();
      if (CreateSubscriptionUiLink.Length != 0) hash ^= CreateSubscriptionUiLink.GetHashCode();
      if (SubscriptionMergeUiLink.Length != 0) hash ^= SubscriptionMergeUiLink.GetHashCode();
      if (AuthoritativeMergeUiLink.Length != 0) hash ^= AuthoritativeMergeUiLink.GetHashCode();
      // The map's hash is always folded in, whether or not the map has entries.
      hash ^= ChannelProperties.GetHashCode();
      if (EditSubscriptionUiLink.Length != 0) hash ^= EditSubscriptionUiLink.GetHashCode();
      if (AdminUiLink.Length != 0) hash ^= AdminUiLink.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces JSON text meant for logs and debugging; it is not a format for exchanging data.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage calls back into InternalWriteTo below. Both paths produce the same bytes.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tag 10 is field 1 with wire type 2, and each later tag follows the same rule: 18, 26, 34,
      // 42, 50, 58, 74 and 82 are fields 2 through 10 minus field 8. An empty string writes
      // nothing, and a reader then sees "".
      if (DataSourceType.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(DataSourceType);
      }
      if (DataSourceId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(DataSourceId);
      }
      if (Channel.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Channel);
      }
      if (AttachUiLink.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(AttachUiLink);
      }
      if (CreateSubscriptionUiLink.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(CreateSubscriptionUiLink);
      }
      if (SubscriptionMergeUiLink.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(SubscriptionMergeUiLink);
      }
      if (AuthoritativeMergeUiLink.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(AuthoritativeMergeUiLink);
      }
      // Written between field 7 and field 9, so the output stays in field-number order. Each entry
      // goes out under tag 66, and an empty map adds no bytes.
      channelProperties_.WriteTo(ref output, _map_channelProperties_codec);
      if (EditSubscriptionUiLink.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(EditSubscriptionUiLink);
      }
      if (AdminUiLink.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(AdminUiLink);
      }
      // Unknown fields go last, so data from a newer sender passes through this message unchanged.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // The total must match InternalWriteTo byte for byte, because callers use it to size buffers
      // and length prefixes. Every skip condition here mirrors the write path.
      int size = 0;
      if (DataSourceType.Length != 0) {
        // The 1 counts the tag byte, since every tag in this message is below 128 and fits in one
        // varint byte. ComputeStringSize adds the length varint and the UTF-8 bytes, so "abc"
        // costs 1 + 1 + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DataSourceType);
      }
      if (DataSourceId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DataSourceId);
      }
      if (Channel.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Channel);
      }
      if (AttachUiLink.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AttachUiLink);
      }
      if (CreateSubscriptionUiLink.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CreateSubscriptionUiLink);
      }
      if (SubscriptionMergeUiLink.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SubscriptionMergeUiLink);
      }
      if (AuthoritativeMergeUiLink.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AuthoritativeMergeUiLink);
      }
      // Adds, for each entry, the tag 66 byte, the entry's length prefix and its encoded key and
      // value. An empty map adds 0.
      size += channelProperties_.CalculateSize(_map_channelProperties_codec);
      if (EditSubscriptionUiLink.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EditSubscriptionUiLink);
      }
      if (AdminUiLink.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AdminUiLink);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(AttachProto other) {
      // Merging from null changes nothing and does not throw.
      if (other == null) {
        return;
      }
      // Only non-empty strings overwrite, so merging a message whose DataSourceType is "" keeps
      // the current value. That follows proto3 rules, where "" means the field was not set.
      if (other.DataSourceType.Length != 0) {
        DataSourceType = other.DataSourceType;
      }
      if (other.DataSourceId.Length != 0) {
        DataSourceId = other.DataSourceId;
      }
      if (other.Channel.Length != 0) {
        Channel = other.Channel;
      }
      if (other.AttachUiLink.Length != 0) {
        AttachUiLink = other.AttachUiLink;
      }
      if (other.CreateSubscriptionUiLink.Length != 0) {
        CreateSubscriptionUiLink = other.CreateSubscriptionUiLink;
      }
      if (other.SubscriptionMergeUiLink.Length != 0) {
        SubscriptionMergeUiLink = other.SubscriptionMergeUiLink;
      }
      if (other.AuthoritativeMergeUiLink.Length != 0) {
        AuthoritativeMergeUiLink = other.AuthoritativeMergeUiLink;
      }
      // Entries from the other map are added, and a key present in both maps takes the other
      // message's value. Keys found only here stay.
      channelProperties_.MergeFrom(other.channelProperties_);
      if (other.EditSubscriptionUiLink.Length != 0) {
        EditSubscriptionUiLink = other.EditSubscriptionUiLink;
      }
      if (other.AdminUiLink.Length != 0) {
        AdminUiLink = other.AdminUiLink;
      }
      // Combines both unknown-field sets. The result stays null only when both sides are null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges into the current values rather than resetting them. Parse into a new instance, for
      // example through Parser, to get only what the input holds.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // This catches every tag not listed below. That includes a known field number arriving
            // with a different wire type, which is stored as an unknown field rather than decoded.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // If the same string field appears more than once, each ReadString replaces the earlier
          // value, so the last occurrence wins.
          case 10: {
            DataSourceType = input.ReadString();
            break;
          }
          case 18: {
            DataSourceId = input.ReadString();
            break;
          }
          case 26: {
            Channel = input.ReadString();
            break;
          }
          case 34: {
            AttachUiLink = input.ReadString();
            break;
          }
          case 42: {
            CreateSubscriptionUiLink = input.ReadString();
            break;
          }
          case 50: {
            SubscriptionMergeUiLink = input.ReadString();
            break;
          }
          case 58: {
            AuthoritativeMergeUiLink = input.ReadString();
            break;
          }
          case 66: {
            // Each occurrence of tag 66 carries one key/value entry. A key that appears again
            // replaces the value stored earlier.
            channelProperties_.AddEntriesFrom(ref input, _map_channelProperties_codec);
            break;
          }
          case 74: {
            EditSubscriptionUiLink = input.ReadString();
            break;
          }
          case 82: {
            AdminUiLink = input.ReadString();
            break;
          }
        }
      }
    }

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed partial class AttachRequestProto : pb::IMessage<AttachRequestProto>
      , pb::IBufferMessage  {
    /// <summary>
    /// A static parser like AttachProto's, producing fresh AttachRequestProto instances.
    /// </summary>
    private static readonly pb::MessageParser<AttachRequestProto> _parser = new pb::MessageParser<AttachRequestProto>(() => new AttachRequestProto());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<AttachRequestProto> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 points at the second message type in the same file descriptor that AttachProto
      // uses.
      get { return global::BELBEDOR.Grpc.Service.AttachReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>Field number for the "data_source_type" field.</summary>
    public const int DataSourceTypeFieldNumber = 1;
    private string dataSourceType_ = "";

    /// <summary>Field number for the "data_source_properties" field.</summary>
    public const int DataSourcePropertiesFieldNumber = 2;
    /// <summary>
    /// The entry tag 18 is (2 &lt;&lt; 3) | 2, field 2. Keys and values inside each entry use tags
    /// 10 and 18, the same layout as the other maps.
    /// </summary>
    private static readonly pbc::MapField<string, string>.Codec _map_dataSourceProperties_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForString(18), 18);
    private readonly pbc::MapField<string, string> dataSourceProperties_ = new pbc::MapField<string, string>();

    /// <summary>Field number for the "channel_properties" field.</summary>
    public const int ChannelPropertiesFieldNumber = 3;
    /// <summary>
    /// The entry tag 26 is (3 &lt;&lt; 3) | 2, field 3, so the two maps are told apart on the wire
    /// only by this outer tag.
    /// </summary>
    private static readonly pbc::MapField<string, string>.Codec _map_channelProperties_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForString(18), 26);
    private readonly pbc::MapField<string, string> channelProperties_ = new pbc::MapField<string, string>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AttachRequestProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AttachRequestProto(AttachRequestProto other) : this() {
      // Both maps are cloned, so the copy and the source can be edited independently. The string
      // is shared because strings are immutable.
      dataSourceType_ = other.dataSourceType_;
      dataSourceProperties_ = other.dataSourceProperties_.Clone();
      channelProperties_ = other.channelProperties_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AttachRequestProto Clone() {
      return new AttachRequestProto(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string DataSourceType {
      get { return dataSourceType_; }
      set {
        dataSourceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> DataSourceProperties {
      get { return dataSourceProperties_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> ChannelProperties {
      get { return channelProperties_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as AttachRequestProto);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(AttachRequestProto other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Checks the string first and then both maps by content. The unknown fields decide equality
      // last.
      if (DataSourceType != other.DataSourceType) return false;
      if (!DataSourceProperties.Equals(other.DataSourceProperties)) return false;
      if (!ChannelProperties.Equals(other.ChannelProperties)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // An empty DataSourceType adds nothing. Both map hashes are always included, whether or not
      // the maps have entries.
      if (DataSourceType.Length != 0) hash ^= DataSourceType.GetHashCode();
      hash ^= DataSourceProperties.GetHashCode();
      hash ^= ChannelProperties.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Field 1 uses tag 10 and is omitted when empty, so a default request writes only its map
      // entries and unknown fields.
      if (DataSourceType.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(DataSourceType);
      }
      // Data-source entries under tag 18 go before channel entries under tag 26, which keeps
      // field-number order. Empty maps write no bytes.
      dataSourceProperties_.WriteTo(ref output, _map_dataSourceProperties_codec);
      channelProperties_.WriteTo(ref output, _map_channelProperties_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      // Mirrors InternalWriteTo: 1 tag byte plus the string's encoded size, then each map's total
      // entry size.
      if (DataSourceType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DataSourceType);
      }
      size += dataSourceProperties_.CalculateSize(_map_dataSourceProperties_codec);
      size += channelProperties_.CalculateSize(_map_channelProperties_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(AttachRequestProto other) {
      if (other == null) {
        return;
      }
      // An empty incoming DataSourceType leaves the current one as it is. Both maps then take the
      // other message's entries, with its values winning on shared keys.
      if (other.DataSourceType.Length != 0) {
        DataSourceType = other.DataSourceType;
      }
      dataSourceProperties_.MergeFrom(other.dataSourceProperties_);
      channelProperties_.MergeFrom(other.channelProperties_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Same loop as AttachProto: it reads until ReadTag returns 0, and any tag not matched below
      // is kept as an unknown field.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            DataSourceType = input.ReadString();
            break;
          }
          case 18: {
            // Each tag-18 occurrence adds one data-source entry, and tag 26 below does the same
            // for the channel map. A repeated key keeps the value read last.
            dataSourceProperties_.AddEntriesFrom(ref input, _map_dataSourceProperties_codec);
            break;
          }
          case 26: {
            channelProperties_.AddEntriesFrom(ref input, _map_channelProperties_codec);
            break;
          }
        }
      }
    }

  }

}
#endregion Designer generated code
