/*
 * Defines two protocol-buffer message classes for clazz design: RelationSpecProto describes a
 * relation to another clazz, and PropertySpecProto wraps a property with its source and
 * provenance. Both classes follow the same cycle. Parsing goes through Parser or
 * MergeFrom(CodedInputStream) into InternalMergeFrom, which reads tags until the input ends.
 * Writing goes through WriteTo into InternalWriteTo, and CalculateSize must test exactly the same
 * conditions. A field holding its default value is skipped when writing, hashing and merging, and
 * unrecognised tags are kept in _unknownFields so they survive a parse-and-write round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BELBEDOR.Grpc.Lifecycle.Clazz {

#region Messages
/// <summary>
/// A specification declares a relation to another clazz as part of collaboration design.
/// Cardinality describes whether the link maps one target to exactly one instance,
/// zero-or-one, or many instances of the referenced clazz.
/// </summary>
public sealed class RelationSpecProto : pb::IMessage<RelationSpecProto>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared parser whose factory lambda hands each parse a fresh empty message, so parsed instances
  /// never share state.
  /// </summary>
  private static readonly pb::MessageParser<RelationSpecProto> _parser = new pb::MessageParser<RelationSpecProto>(() => new RelationSpecProto());
  /// <summary>
  /// Stays null until an unrecognised tag is read or merged in. Every user null-checks it, and it
  /// is written after the known fields so unknown data is carried through.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<RelationSpecProto> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Finds this message's descriptor by position in the file descriptor's message list; index 3
    // is the fourth message type declared there.
    get { return global::BELBEDOR.Grpc.Lifecycle.Clazz.ClazzBodyReflection.Descriptor.MessageTypes[3]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public RelationSpecProto() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public RelationSpecProto(RelationSpecProto other) : this() {
    relationType_ = other.relationType_;
    cardinality_ = other.cardinality_;
    name_ = other.name_;
    displayName_ = other.displayName_;
    // Cloning gives the copy its own list, so later adds or removes on either message do not show
    // in the other.
    validClazzReferences_ = other.validClazzReferences_.Clone();
    source_ = other.source_;
    outboundName_ = other.outboundName_;
    inboundName_ = other.inboundName_;
    owns_ = other.owns_;
    // Null stays null, so an absent provenance does not become an empty but present one that would
    // then be written with tag 82.
    provenance_ = other.provenance_ != null ? other.provenance_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public RelationSpecProto Clone() {
    return new RelationSpecProto(this);
  }

  /// <summary> Field number for the "relation_type" field. </summary>
  public const int RelationTypeFieldNumber = 1;
  /// <summary>
  /// The default Association counts as "not set": it is never written, never hashed and never
  /// copied over by MergeFrom.
  /// </summary>
  private global::BELBEDOR.Grpc.Lifecycle.Common.RelationTypeProto relationType_ = global::BELBEDOR.Grpc.Lifecycle.Common.RelationTypeProto.Association;
  /// <summary>
  /// Structural link style used when modelling references between clazzes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::BELBEDOR.Grpc.Lifecycle.Common.RelationTypeProto RelationType {
    get { return relationType_; }
    set {
      relationType_ = value;
    }
  }

  /// <summary> Field number for the "cardinality" field. </summary>
  public const int CardinalityFieldNumber = 2;
  private global::BELBEDOR.Grpc.Lifecycle.Common.CardinalityProto cardinality_ = global::BELBEDOR.Grpc.Lifecycle.Common.CardinalityProto.Unspecified;
  /// <summary>
  /// How many target instances this relation may reference.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::BELBEDOR.Grpc.Lifecycle.Common.CardinalityProto Cardinality {
    get { return cardinality_; }
    set {
      cardinality_ = value;
    }
  }

  /// <summary> Field number for the "name" field. </summary>
  public const int NameFieldNumber = 3;
  /// <summary>
  /// Strings start empty, not null, and an empty string counts as absent on the wire.
  /// </summary>
  private string name_ = "";
  /// <summary>
  /// Functional relation name surfaced to API consumers.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string Name {
    get { return name_; }
    set {
      // Null is rejected with ArgumentNullException; to clear the field, assign an empty string.
      name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary> Field number for the "display_name" field. </summary>
  public const int DisplayNameFieldNumber = 4;
  private string displayName_ = "";
  /// <summary>
  /// Optional human-readable label for the relation.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string DisplayName {
    get { return displayName_; }
    set {
      displayName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary> Field number for the "valid_clazz_references" field. </summary>
  public const int ValidClazzReferencesFieldNumber = 5;
  /// <summary>
  /// 42 is the wire tag for field 5 as length-delimited: (5 &lt;&lt; 3) | 2 = 42. It must equal the
  /// case label used in InternalMergeFrom.
  /// </summary>
  private static readonly pb::FieldCodec<global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceProto> _repeated_validClazzReferences_codec
      = pb::FieldCodec.ForMessage(42, global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceProto.Parser);
  /// <summary>
  /// Readonly and exposed only through a getter, so callers edit entries in place and cannot
  /// replace the list itself.
  /// </summary>
  private readonly pbc::RepeatedField<global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceProto> validClazzReferences_ = new pbc::RepeatedField<global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceProto>();
  /// <summary>
  /// Optional whitelist of clazz references permitted as relation targets.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public pbc::RepeatedField<global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceProto> ValidClazzReferences {
    get { return validClazzReferences_; }
  }

  /// <summary> Field number for the "source" field. </summary>
  public const int SourceFieldNumber = 6;
  /// <summary>
  /// Local is the default and is treated as unset on the wire, in the hash and in merges.
  /// </summary>
  private global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto source_ = global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto.Local;
  /// <summary>
  /// Indicates whether the relation was templated in or added as an extension.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto Source {
    get { return source_; }
    set {
      source_ = value;
    }
  }

  /// <summary> Field number for the "outbound_name" field. </summary>
  public const int OutboundNameFieldNumber = 7;
  private string outboundName_ = "";
  /// <summary>
  /// Name from the declaring clazz to the target.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string OutboundName {
    get { return outboundName_; }
    set {
      outboundName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary> Field number for the "inbound_name" field. </summary>
  public const int InboundNameFieldNumber = 8;
  private string inboundName_ = "";
  /// <summary>
  /// Name from the target back to the declaring clazz when inverse access exists.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string InboundName {
    get { return inboundName_; }
    set {
      inboundName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary> Field number for the "owns" field. </summary>
  public const int OwnsFieldNumber = 9;
  /// <summary>
  /// Defaults to false, and only true is ever written.
  /// </summary>
  private bool owns_;
  /// <summary>
  /// True when the declaring clazz owns lifecycle of the related clazz instances.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Owns {
    get { return owns_; }
    set {
      owns_ = value;
    }
  }

  /// <summary> Field number for the "provenance" field. </summary>
  public const int ProvenanceFieldNumber = 10;
  /// <summary>
  /// Null means absent. Unlike the string setters, the setter accepts null, which removes the
  /// field.
  /// </summary>
  private global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceProto provenance_;
  /// <summary>
  /// Optional diagram, interaction, or design artefact that introduced this relation.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceProto Provenance {
    get { return provenance_; }
    set {
      provenance_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    // The as-cast yields null for any other type, and the typed overload treats null as unequal.
    return Equals(other as RelationSpecProto);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(RelationSpecProto other) {
    // A null argument is unequal and the same instance is equal; both are settled before any field
    // is compared.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (RelationType != other.RelationType) return false;
    if (Cardinality != other.Cardinality) return false;
    if (Name != other.Name) return false;
    if (DisplayName != other.DisplayName) return false;
    // RepeatedField equality compares elements in order, so the same references in a different
    // order make the messages unequal.
    if(!validClazzReferences_.Equals(other.validClazzReferences_)) return false;
    if (Source != other.Source) return false;
    if (OutboundName != other.OutboundName) return false;
    if (InboundName != other.InboundName) return false;
    if (Owns != other.Owns) return false;
    // object.Equals treats two nulls as equal and one null as unequal before it calls the
    // submessage's own Equals.
    if (!object.Equals(Provenance, other.Provenance)) return false;
    // Unknown fields take part too, so two messages that differ only in unrecognised data are
    // unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each non-default field, using the same skip rules as
    // writing, so messages that are Equal hash alike.
    int hash = 1;
    if (RelationType != global::BELBEDOR.Grpc.Lifecycle.Common.RelationTypeProto.Association) hash ^= RelationType.GetHashCode();
    if (Cardinality != global::BELBEDOR.Grpc.Lifecycle.Common.CardinalityProto.Unspecified) hash ^= Cardinality.GetHashCode();
    if (Name.Length != 0) hash ^= Name.GetHashCode();
    if (DisplayName.Length != 0) hash ^= DisplayName.GetHashCode();
    // The list is hashed even when it is empty, unlike the singular fields, which are skipped at
    // their defaults.
    hash ^= validClazzReferences_.GetHashCode();
    if (Source != global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto.Local) hash ^= Source.GetHashCode();
    if (OutboundName.Length != 0) hash ^= OutboundName.GetHashCode();
    if (InboundName.Length != 0) hash ^= InboundName.GetHashCode();
    if (Owns != false) hash ^= Owns.GetHashCode();
    if (provenance_ != null) hash ^= Provenance.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    // Returns a JSON-style rendering meant for logs and debugging.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage routes through the IBufferMessage interface to InternalWriteTo below.
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Fields are written in ascending field number, each behind the same default test used in
    // CalculateSize. A tag byte is (field number << 3) | wire type, so 8 is field 1 as a varint.
    if (RelationType != global::BELBEDOR.Grpc.Lifecycle.Common.RelationTypeProto.Association) {
      output.WriteRawTag(8);
      output.WriteEnum((int) RelationType);
    }
    if (Cardinality != global::BELBEDOR.Grpc.Lifecycle.Common.CardinalityProto.Unspecified) {
      output.WriteRawTag(16);
      output.WriteEnum((int) Cardinality);
    }
    if (Name.Length != 0) {
      // 26 = (3 << 3) | 2, meaning field 3, length-delimited; WriteString puts the byte length
      // before the UTF-8 bytes.
      output.WriteRawTag(26);
      output.WriteString(Name);
    }
    if (DisplayName.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(DisplayName);
    }
    // Writes one tag-42 record per element, and nothing at all for an empty list.
    validClazzReferences_.WriteTo(ref output, _repeated_validClazzReferences_codec);
    if (Source != global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto.Local) {
      output.WriteRawTag(48);
      output.WriteEnum((int) Source);
    }
    if (OutboundName.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(OutboundName);
    }
    if (InboundName.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(InboundName);
    }
    if (Owns != false) {
      // 72 = (9 << 3) | 0, field 9 as a varint.
      output.WriteRawTag(72);
      output.WriteBool(Owns);
    }
    if (provenance_ != null) {
      // 82 = (10 << 3) | 2; WriteMessage writes the submessage's length and then its bytes.
      output.WriteRawTag(82);
      output.WriteMessage(Provenance);
    }
    if (_unknownFields != null) {
      // Unknown fields always follow the known ones, so their original position among known fields
      // is not preserved.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // Must match InternalWriteTo exactly, because a serialiser that sizes its buffer from this
    // value breaks on any difference. Every field number here is at most 15, so each tag takes one
    // byte, hence the "1 +" terms. For example, Name "ab" adds 1 tag byte, 1 length byte and 2
    // data bytes, which is 4.
    int size = 0;
    if (RelationType != global::BELBEDOR.Grpc.Lifecycle.Common.RelationTypeProto.Association) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) RelationType);
    }
    if (Cardinality != global::BELBEDOR.Grpc.Lifecycle.Common.CardinalityProto.Unspecified) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Cardinality);
    }
    if (Name.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
    }
    if (DisplayName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DisplayName);
    }
    // The codec counts one tag byte plus a length-prefixed size for every element.
    size += validClazzReferences_.CalculateSize(_repeated_validClazzReferences_codec);
    if (Source != global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto.Local) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Source);
    }
    if (OutboundName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(OutboundName);
    }
    if (InboundName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(InboundName);
    }
    if (Owns != false) {
      // One tag byte plus one byte for the varint encoding of true.
      size += 1 + 1;
    }
    if (provenance_ != null) {
      // ComputeMessageSize already includes the submessage's length prefix.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Provenance);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(RelationSpecProto other) {
    // Merging a null message does nothing.
    if (other == null) {
      return;
    }
    if (other.RelationType != global::BELBEDOR.Grpc.Lifecycle.Common.RelationTypeProto.Association) {
      RelationType = other.RelationType;
    }
    if (other.Cardinality != global::BELBEDOR.Grpc.Lifecycle.Common.CardinalityProto.Unspecified) {
      Cardinality = other.Cardinality;
    }
    if (other.Name.Length != 0) {
      Name = other.Name;
    }
    if (other.DisplayName.Length != 0) {
      DisplayName = other.DisplayName;
    }
    // Appends and keeps duplicates; for example, 2 entries here and 3 in other give 5.
    validClazzReferences_.Add(other.validClazzReferences_);
    if (other.Source != global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto.Local) {
      Source = other.Source;
    }
    if (other.OutboundName.Length != 0) {
      OutboundName = other.OutboundName;
    }
    if (other.InboundName.Length != 0) {
      InboundName = other.InboundName;
    }
    if (other.Owns != false) {
      Owns = other.Owns;
    }
    if (other.provenance_ != null) {
      // An empty target is created first so that other's fields are merged into this message's own
      // instance and other's object is not shared.
      if (provenance_ == null) {
        Provenance = new global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceProto();
      }
      Provenance.MergeFrom(other.Provenance);
    }
    // Unknown fields from other are added to this message's set, creating it if needed.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage routes to InternalMergeFrom. Parsing into a non-empty message merges into it
    // rather than clearing it.
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not listed is kept as an unknown field rather than rejected, including a known
          // field number arriving with another wire type (for example 10 for field 1).
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          // Numbers outside the enum's named values are cast unchanged and kept.
          RelationType = (global::BELBEDOR.Grpc.Lifecycle.Common.RelationTypeProto) input.ReadEnum();
          break;
        }
        case 16: {
          Cardinality = (global::BELBEDOR.Grpc.Lifecycle.Common.CardinalityProto) input.ReadEnum();
          break;
        }
        case 26: {
          // Goes through the setter; if the tag repeats, the last value read wins.
          Name = input.ReadString();
          break;
        }
        case 34: {
          DisplayName = input.ReadString();
          break;
        }
        case 42: {
          // Each tag-42 record appends one element, so repeated records accumulate.
          validClazzReferences_.AddEntriesFrom(ref input, _repeated_validClazzReferences_codec);
          break;
        }
        case 48: {
          Source = (global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto) input.ReadEnum();
          break;
        }
        case 58: {
          OutboundName = input.ReadString();
          break;
        }
        case 66: {
          InboundName = input.ReadString();
          break;
        }
        case 72: {
          Owns = input.ReadBool();
          break;
        }
        case 82: {
          // If tag 82 appears twice, the second occurrence is merged into the first rather than
          // replacing it.
          if (provenance_ == null) {
            Provenance = new global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceProto();
          }
          input.ReadMessage(Provenance);
          break;
        }
      }
    }
  }
}

/// <summary>
/// A specification declares a property to be part of the definition of an instance of a clazz
/// as part of colloboration design. The relation is made explicit in snapshot models.
/// </summary>
public sealed class PropertySpecProto : pb::IMessage<PropertySpecProto>
    , pb::IBufferMessage
{
  /// <summary>
  /// Same parser pattern as RelationSpecProto: every parse starts from a new empty instance.
  /// </summary>
  private static readonly pb::MessageParser<PropertySpecProto> _parser = new pb::MessageParser<PropertySpecProto>(() => new PropertySpecProto());
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<PropertySpecProto> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Index 4 is the fifth message type declared in the file descriptor.
    get { return global::BELBEDOR.Grpc.Lifecycle.Clazz.ClazzBodyReflection.Descriptor.MessageTypes[4]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public PropertySpecProto() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public PropertySpecProto(PropertySpecProto other) : this() {
    // Both submessages are deep-cloned, so editing the copy's Property leaves the original
    // untouched.
    property_ = other.property_ != null ? other.property_.Clone() : null;
    source_ = other.source_;
    provenance_ = other.provenance_ != null ? other.provenance_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public PropertySpecProto Clone() {
    return new PropertySpecProto(this);
  }

  /// <summary> Field number for the "property" field. </summary>
  public const int PropertyFieldNumber = 1;
  /// <summary>
  /// Null means absent, and the getter returns null rather than an empty instance, so callers must
  /// check before reading its fields.
  /// </summary>
  private global::BELBEDOR.Grpc.Lifecycle.Common.PropertyProto property_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::BELBEDOR.Grpc.Lifecycle.Common.PropertyProto Property {
    get { return property_; }
    set {
      property_ = value;
    }
  }

  /// <summary> Field number for the "source" field. </summary>
  public const int SourceFieldNumber = 2;
  /// <summary>
  /// Local is the default and counts as unset when writing, hashing and merging.
  /// </summary>
  private global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto source_ = global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto.Local;
  /// <summary>
  /// Indicates whether the property was part of the template or extension properties described.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto Source {
    get { return source_; }
    set {
      source_ = value;
    }
  }

  /// <summary> Field number for the "provenance" field. </summary>
  public const int ProvenanceFieldNumber = 3;
  private global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceProto provenance_;
  /// <summary>
  /// Optional diagram, interaction, or other artefact that introduced this property.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceProto Provenance {
    get { return provenance_; }
    set {
      provenance_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as PropertySpecProto);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(PropertySpecProto other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Two absent properties compare equal; one absent and one present compare unequal.
    if (!object.Equals(Property, other.Property)) return false;
    if (Source != other.Source) return false;
    if (!object.Equals(Provenance, other.Provenance)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    // Only present submessages and a non-Local source contribute to the hash.
    if (property_ != null) hash ^= Property.GetHashCode();
    if (Source != global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto.Local) hash ^= Source.GetHashCode();
    if (provenance_ != null) hash ^= Provenance.GetHashCode();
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
    // 10 = (1 << 3) | 2, field 1, length-delimited.
    if (property_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(Property);
    }
    if (Source != global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto.Local) {
      // 16 = (2 << 3) | 0, field 2 as a varint.
      output.WriteRawTag(16);
      output.WriteEnum((int) Source);
    }
    if (provenance_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(Provenance);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    // Each conditional term mirrors one guard in InternalWriteTo; the submessage terms include
    // their length prefixes.
    if (property_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Property);
    }
    if (Source != global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto.Local) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Source);
    }
    if (provenance_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Provenance);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(PropertySpecProto other) {
    // Merging a null message does nothing.
    if (other == null) {
      return;
    }
    // other's Property is merged field by field into the existing one, so fields left at their
    // defaults in other keep their current values here.
    if (other.property_ != null) {
      if (property_ == null) {
        Property = new global::BELBEDOR.Grpc.Lifecycle.Common.PropertyProto();
      }
      Property.MergeFrom(other.Property);
    }
    // A Local source in the other message never overwrites a value set here.
    if (other.Source != global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto.Local) {
      Source = other.Source;
    }
    if (other.provenance_ != null) {
      if (provenance_ == null) {
        Provenance = new global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceProto();
      }
      Provenance.MergeFrom(other.Provenance);
    }
    // Unknown fields from both messages are combined.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // The loop ends when ReadTag returns 0 at the end of the input.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unlisted tags, including a known field number with an unexpected wire type, are
          // preserved as unknown fields.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // A repeated tag 10 merges into the Property already read instead of replacing it.
          if (property_ == null) {
            Property = new global::BELBEDOR.Grpc.Lifecycle.Common.PropertyProto();
          }
          input.ReadMessage(Property);
          break;
        }
        case 16: {
          // An explicit Local read from the wire is still assigned here, unlike
          // MergeFrom(PropertySpecProto), which ignores Local.
          Source = (global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceProto) input.ReadEnum();
          break;
        }
        case 26: {
          // Same lazy creation as Property, so several tag-26 records merge into one provenance.
          if (provenance_ == null) {
            Provenance = new global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceProto();
          }
          input.ReadMessage(Provenance);
          break;
        }
      }
    }
  }
}

#endregion

}

#endregion Designer generated code
