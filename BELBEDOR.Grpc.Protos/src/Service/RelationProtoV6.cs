using System;
using System.IO;
using System.Linq;
using pbc = global::Google.Protobuf.Collections;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = System.Collections.Generic;
namespace BELBEDOR.Grpc.Service {
  /// <summary>
  /// Relational model from Source to Target Resource
  /// </summary>
  public sealed class RelationProtoV6 : pb::IMessage<RelationProtoV6>
      , pb::IBufferMessage
  {
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// One parser is shared by all callers; its factory builds a fresh RelationProtoV6 for each
    /// parse, so parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<RelationProtoV6> _parser = new pb::MessageParser<RelationProtoV6>(() => new RelationProtoV6());
    /// <summary>
    /// Describes the relation between source and target resource
    /// </summary>
    public const int RelationNameFieldNumber = 10;
    /// <summary>
    /// Target resource address
    /// </summary>
    public const int TargetAddressFieldNumber = 20;
    /// <summary>
    /// Null means the target address is absent. Such a message writes no field 20 and adds nothing
    /// to size or hash.
    /// </summary>
    private AddressProtoV6 targetAddress_;
    /// <summary>
    /// <para>
    /// Optional locator which provides the address of class of resource provider that has the capability to realize
    /// the concept of target resource
    /// </para>
    /// <para>
    /// For example: In case of HAS_LINK relation, provider can be OneDrive, Share point etc.
    /// </para>
    /// </summary>
    public const int LinkLocatorFieldNumber = 30;
    /// <summary>
    /// <para>
    /// <see cref="_map_linkLocator_codec" /> codec to serialize and deserialize map "linkLocator_"
    /// </para>
    /// </summary>
    private static readonly pbc::MapField<string, string>.Codec _map_linkLocator_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForString(18), 242);
    /// <summary>
    /// Read-only with no setter, so callers edit entries in place. Codec tags: key 10 = (1 &lt;&lt;
    /// 3) | 2 and value 18 = (2 &lt;&lt; 3) | 2, both length-delimited strings inside each entry.
    /// Entry tag 242 = (30 &lt;&lt; 3) | 2.
    /// </summary>
    private readonly pbc::MapField<string, string> linkLocator_ = new pbc::MapField<string, string>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<RelationProtoV6> Parser {
      get { return _parser; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 6 is this message's position among the messages declared in the proto file.
      // Reordering the declarations there shifts this index.
      get { return ExternalItemReflection.Descriptor.MessageTypes[6]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// <para>
    /// <see cref="RelationProtoV6"/> message constructor.
    /// </para>
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public RelationProtoV6() {
    }

    /// <summary>
    /// <para>
    /// Copy constructor of <see cref="RelationProtoV6"/> message type.
    /// </para>
    /// </summary>
    /// <param name="other">Other instance of <see cref="RelationProtoV6"/> message type.</param>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public RelationProtoV6(RelationProtoV6 other) : this() {
      relationName_ = other.relationName_;
      // The address and the map are deep-copied so a clone can be mutated without touching the
      // source. Strings are immutable and are shared as is.
      targetAddress_ = other.targetAddress_ != null ? other.targetAddress_.Clone() : null;
      linkLocator_ = other.linkLocator_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    
    /// <summary>
    /// <para>
    /// <see cref="Clone" /> cloning Method of <see cref="RelationProtoV6"/> message type.
    /// </para>
    /// </summary>
    /// <returns>New Cloned Instance of <see cref="RelationProtoV6" /> message type.</returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public RelationProtoV6 Clone() {
      return new RelationProtoV6(this);
    }

    /// <summary>
    /// <para>
    /// <see cref="relationName_" relationname="" /> stores the value of relation_name field.
    /// </para>
    /// <para>
    /// <see cref="RelationName" /> Property to access the field of message.
    /// </para>
    /// </summary>
    private string relationName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string RelationName {
      get { return relationName_; }
      set {
        // Null throws; an empty string stands for "not set" and is never written to the wire.
        relationName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddressProtoV6 TargetAddress {
      get { return targetAddress_; }
      set {
        // Unlike the string setters, null is accepted here and clears the field.
        targetAddress_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> LinkLocator {
      get { return linkLocator_; }
    }
    
    /// <summary>
    /// <para>
    /// <see cref="Equals(object)" /> method to verify that passed object is of type <see cref="RelationProtoV6" /> message
    /// implemented <see cref="Google.Protobuf.IMessage.Equals(object)" />.
    /// </para>
    /// </summary>
    /// <param name="other">Other object instance.</param>
    /// <returns><c>true</c> when object is of type <see cref="RelationProtoV6" /> otherwise false.</returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // A different type or null becomes null through "as", so the typed Equals returns false.
      return Equals(other as RelationProtoV6);
    }

    /// <summary>
    /// <para>
    /// <see cref="Equals(RelationProtoV6)" /> method for verifying that passed <see cref="RelationProtoV6"/> message
    /// instance is equals or not.
    /// </para>
    /// </summary>
    /// <param name="other">Other instance of <see cref="RelationProtoV6" />.</param>
    /// <returns><c>true</c> if both other and current message instance are equals otherwise false.</returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(RelationProtoV6 other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (RelationName != other.RelationName) return false;
      // object.Equals treats two absent addresses as equal and one absent address as unequal.
      if (!object.Equals(TargetAddress, other.TargetAddress)) return false;
      if (!LinkLocator.Equals(other.LinkLocator)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// <para>
    /// <see cref="GetHashCode" /> returns hash value for current message instance.
    /// </para>
    /// </summary>
    /// <returns>hash value of current message.</returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Empty strings are skipped, matching the writer, which omits them.
      if (RelationName.Length != 0) hash ^= RelationName.GetHashCode();
      if (targetAddress_ != null) hash ^= TargetAddress.GetHashCode();
      hash ^= LinkLocator.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// <para>
    /// <see cref="ToString" /> returns string representation of current message instance.
    /// </para>
    /// </summary>
    /// <returns>String representation of current message instance.</returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// <para>
    /// <see cref="WriteTo(pb::CodedOutputStream)" /> method writes current message instance to passed
    /// <see cref="pb::CodedOutputStream" /> instance.
    /// </para>
    /// </summary>
    /// <param name="output">Output Stream.</param>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes through IBufferMessage.InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    /// <summary>
    /// <para>
    /// <see cref="CalculateSize" /> method will give serialized size of current message instance.
    /// </para>
    /// </summary>
    /// <returns>Serialized size of current message instance.</returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (RelationName.Length != 0) {
        // The tag for field 10 (82) fits in one varint byte. For example, "HAS_LINK" costs 1 tag +
        // 1 length + 8 = 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RelationName);
      }
      if (targetAddress_ != null) {
        // Tag 162 exceeds 127, so its varint takes two bytes. The message size adds its own length
        // prefix.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TargetAddress);
      }
      // Counts every entry with its 242 tag and entry length. An empty map adds 0.
      size += linkLocator_.CalculateSize(_map_linkLocator_codec);
      if (_unknownFields != null) {
        // Must agree with InternalWriteTo field by field, or the length prefix written by an
        // enclosing message will be wrong.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// <para>
    /// <see cref="MergeFrom(RelationProtoV6 )" /> method to merge the value from passed
    /// <see cref="RelationProtoV6" /> message instance into current instance.
    /// </para>
    /// </summary>
    /// <param name="other">Other object instance.</param>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(RelationProtoV6 other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // An empty source value cannot clear a set name; only non-empty values overwrite.
      if (other.RelationName.Length != 0) {
        RelationName = other.RelationName;
      }
      if (other.targetAddress_ != null) {
        // The address is merged field by field into the existing one, not replaced. A new instance
        // is created so the source's address is never aliased.
        if (targetAddress_ == null) {
          TargetAddress = new AddressProtoV6();
        }
        TargetAddress.MergeFrom(other.TargetAddress);
      }
      linkLocator_.MergeFrom(other.linkLocator_);
      // Unknown fields from both sides are kept together.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
    
    /// <summary>
    /// <para>
    /// <see cref="MergeFrom(pb::CodedInputStream)" /> method to merge the value from passed
    /// <see cref="pb::CodedInputStream" /> instance into current instance.
    /// </para>
    /// </summary>
    /// <param name="input">Input Stream</param>
    /// <exception cref="InvalidProtocolBufferException">In Case of when passed tag is not valid.</exception>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (RelationName.Length != 0) {
        // 82 = (10 << 3) | 2, field 10 with wire type length-delimited.
        output.WriteRawTag(82);
        output.WriteString(RelationName);
      }
      if (targetAddress_ != null) {
        // 162 = (20 << 3) | 2. As a varint it is the two bytes 0xA2 0x01.
        output.WriteRawTag(162, 1);
        output.WriteMessage(TargetAddress);
      }
      // Fields are written in ascending number order: 10, 20, then the map entries for 30.
      linkLocator_.WriteTo(ref output, _map_linkLocator_codec);
      if (_unknownFields != null) {
        // Fields this schema does not know are written back after the known ones, so a message
        // passing through here keeps them.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the message or stream, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any other tag, including a known field number with an unexpected wire type, is
            // stored rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 82: {
            // If field 10 appears more than once, the last value wins.
            RelationName = input.ReadString();
            break;
          }
          case 162: {
            // Repeated occurrences of field 20 merge into one address instead of replacing it.
            if (targetAddress_ == null) {
              TargetAddress = new AddressProtoV6();
            }
            input.ReadMessage(TargetAddress);
            break;
          }
          case 242: {
            // Each 242 tag carries one key/value entry, so a map arrives as many separate entries.
            linkLocator_.AddEntriesFrom(ref input, _map_linkLocator_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Resource address sent with relations and link locator sent with addresses of relations.
  /// </summary>
  public sealed class AddressProtoV6 : pb::IMessage<AddressProtoV6>
      , pb::IBufferMessage
  {
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Shared parser; each parse starts from a new AddressProtoV6.
    /// </summary>
    private static readonly pb::MessageParser<AddressProtoV6> _parser = new pb::MessageParser<AddressProtoV6>(() => new AddressProtoV6());
    /// <summary>
    /// Identifies unique resource type of external items.
    /// </summary>
    public const int ObjectTypeFieldNumber = 10;
    /// <summary>
    /// <para>
    /// Link locator to identify external resource providers including http locator etc.
    /// </para>
    /// <para>
    /// Example of key-value:
    /// - type-> https
    /// - url->url link to SharePoint
    /// - welcomeURL-> relative path
    /// </para>
    /// </summary>
    public const int ExternalLocatorFieldNumber = 20;
    /// <summary>
    /// <para>
    /// <see cref="_map_externalLocator_codec" /> codec to serialize and deserialize map "externalLocator_"
    /// </para>
    /// </summary>
    private static readonly pbc::MapField<string, string>.Codec _map_externalLocator_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForString(18), 162);
    /// <summary>
    /// Read-only with no setter; entries are edited in place. The codec uses entry tag 162 = (20
    /// &lt;&lt; 3) | 2 with the same key 10 and value 18 tags as in RelationProtoV6.
    /// </summary>
    private readonly pbc::MapField<string, string> externalLocator_ = new pbc::MapField<string, string>();
    /// <summary>
    /// This can be set incase of external link providers.
    /// For example: SharePoint file name.
    /// </summary>
    public const int ExternalNameFieldNumber = 30;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<AddressProtoV6> Parser {
      get { return _parser; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 7 follows this message's declaration order in the proto file, right after
      // RelationProtoV6.
      get { return ExternalItemReflection.Descriptor.MessageTypes[7]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// <para>
    /// <see cref="AddressProtoV6"/> message constructor.
    /// </para>
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddressProtoV6() {
    }

    /// <summary>
    /// <para>
    /// Copy constructor of <see cref="AddressProtoV6" /> message type.
    /// </para>
    /// </summary>
    /// <param name="other">Other instance of <see cref="AddressProtoV6"/> message type.</param>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddressProtoV6(AddressProtoV6 other) : this() {
      objectType_ = other.objectType_;
      // The map is cloned so the copy's entries can change independently of the source.
      externalLocator_ = other.externalLocator_.Clone();
      externalName_ = other.externalName_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    
    /// <summary>
    /// <para>
    /// <see cref="Clone" /> cloning Method of <see cref="AddressProtoV6" /> message type.
    /// </para>
    /// </summary>
    /// <returns>New Cloned Instance of <see cref="AddressProtoV6" /> message type.</returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddressProtoV6 Clone() {
      return new AddressProtoV6(this);
    }

    /// <summary>
    /// <para>
    /// <see cref="objectType_" objecttype="" /> stores the value of object_type field.
    /// </para>
    /// <para>
    /// <see cref="ObjectType" /> Property to access the field of message.
    /// </para>
    /// </summary>
    private string objectType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ObjectType {
      get { return objectType_; }
      set {
        // Null throws; empty means unset and is not serialized.
        objectType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> ExternalLocator {
      get { return externalLocator_; }
    }

    /// <summary>
    /// <para>
    /// <see cref="externalName_" externalname="" /> stores the value of external_name field.
    /// </para>
    /// <para>
    /// <see cref="ExternalName" /> Property to access the field of message.
    /// </para>
    /// </summary>
    private string externalName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ExternalName {
      get { return externalName_; }
      set {
        // Null throws; empty means unset and is not serialized.
        externalName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    
    /// <summary>
    /// <para>
    /// <see cref="Equals(object)" /> method to verify that passed object is of type <see cref="AddressProtoV6" /> message
    /// implemented <see cref="Google.Protobuf.IMessage.Equals(object)" />.
    /// </para>
    /// </summary>
    /// <param name="other">Other object instance.</param>
    /// <returns><c>true</c> when object is of type <see cref="AddressProtoV6" /> otherwise false.</returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as AddressProtoV6);
    }

    /// <summary>
    /// <para>
    /// <see cref="Equals(AddressProtoV6)" /> method for verifying that passed <see cref="AddressProtoV6"/> message
    /// instance is equals or not.
    /// </para>
    /// </summary>
    /// <param name="other">Other instance of <see cref="AddressProtoV6" />.</param>
    /// <returns><c>true</c> if both other and current message instance are equals otherwise false.</returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(AddressProtoV6 other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ObjectType != other.ObjectType) return false;
      // Map equality compares entries, so two instances with the same pairs are equal.
      if (!ExternalLocator.Equals(other.ExternalLocator)) return false;
      if (ExternalName != other.ExternalName) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// <para>
    /// <see cref="GetHashCode" /> returns hash value for current message instance.
    /// </para>
    /// </summary>
    /// <returns>hash value of current message.</returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Empty strings contribute nothing, matching Equals and the writer.
      if (ObjectType.Length != 0) hash ^= ObjectType.GetHashCode();
      hash ^= ExternalLocator.GetHashCode();
      if (ExternalName.Length != 0) hash ^= ExternalName.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// <para>
    /// <see cref="ToString" /> returns string representation of current message instance.
    /// </para>
    /// </summary>
    /// <returns>String representation of current message instance.</returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// <para>
    /// <see cref="WriteTo(pb::CodedOutputStream)" /> method writes current message instance to passed
    /// <see cref="pb::CodedOutputStream" /> instance.
    /// </para>
    /// </summary>
    /// <param name="output">Output Stream.</param>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    /// <summary>
    /// <para>
    /// <see cref="CalculateSize" /> method will give serialized size of current message instance.
    /// </para>
    /// </summary>
    /// <returns>Serialized size of current message instance.</returns>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (ObjectType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ObjectType);
      }
      // The map (field 20) sits between fields 10 and 30 here and in the writer, keeping ascending
      // field order.
      size += externalLocator_.CalculateSize(_map_externalLocator_codec);
      if (ExternalName.Length != 0) {
        // Tag 242 needs two varint bytes. For example, a 5-character name costs 2 + 1 + 5 = 8
        // bytes.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ExternalName);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// <para>
    /// <see cref="MergeFrom(AddressProtoV6 )" /> method to merge the value from passed
    /// <see cref="AddressProtoV6" /> message instance into current instance.
    /// </para>
    /// </summary>
    /// <param name="other">Other object instance.</param>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(AddressProtoV6 other) {
      if (other == null) {
        return;
      }
      // An empty source value leaves the current type in place.
      if (other.ObjectType.Length != 0) {
        ObjectType = other.ObjectType;
      }
      externalLocator_.MergeFrom(other.externalLocator_);
      // An empty source value leaves the current name in place.
      if (other.ExternalName.Length != 0) {
        ExternalName = other.ExternalName;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
    
    /// <summary>
    /// <para>
    /// <see cref="MergeFrom(pb::CodedInputStream)" /> method to merge the value from passed
    /// <see cref="pb::CodedInputStream" /> instance into current instance.
    /// </para>
    /// </summary>
    /// <param name="input">Input Stream</param>
    /// <exception cref="InvalidProtocolBufferException">In Case of when passed tag is not valid.</exception>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (ObjectType.Length != 0) {
        // 82 = (10 << 3) | 2, field 10 as a length-delimited string.
        output.WriteRawTag(82);
        output.WriteString(ObjectType);
      }
      externalLocator_.WriteTo(ref output, _map_externalLocator_codec);
      if (ExternalName.Length != 0) {
        // 242 = (30 << 3) | 2, written as the varint bytes 0xF2 0x01.
        output.WriteRawTag(242, 1);
        output.WriteString(ExternalName);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // A tag of 0 marks the end of input.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags are preserved for round-tripping.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 82: {
            ObjectType = input.ReadString();
            break;
          }
          case 162: {
            // Each tag 162 holds a single entry, so entries accumulate across occurrences.
            externalLocator_.AddEntriesFrom(ref input, _map_externalLocator_codec);
            break;
          }
          case 242: {
            // If field 30 repeats, the last value wins.
            ExternalName = input.ReadString();
            break;
          }
        }
      }
    }
  }

}
