/*
 * Defines two protocol buffer message types, EntitySetCopyRequestProto and CopyRequestProto, each
 * carrying four strings, a list of strings and a flag under the same field numbers 10 to 60 and
 * the same wire layout. Each type serializes through Google.Protobuf: WriteTo hands the message to
 * the library, which calls back into InternalWriteTo, and MergeFrom of a stream calls back into
 * InternalMergeFrom. CalculateSize must predict exactly the bytes InternalWriteTo emits. Fields
 * holding proto3 defaults (empty string, false, empty list) are neither written nor hashed, and a
 * merge treats them as absent. Tags the code does not recognize are kept in an unknown-field set
 * so they survive a parse and a rewrite.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BELBEDOR.Grpc.Lifecycle {
  #region Messages
  /// <summary>
  /// Entity Set Copy
  /// </summary>
  public sealed partial class EntitySetCopyRequestProto : pb::IMessage<EntitySetCopyRequestProto>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory yields a fresh, empty message for each parse; callers get
    /// messages from bytes through Parser rather than constructing and merging by hand.
    /// </summary>
    private static readonly pb::MessageParser<EntitySetCopyRequestProto> _parser = new pb::MessageParser<EntitySetCopyRequestProto>(() => new EntitySetCopyRequestProto());
    /// <summary>
    /// Stays null until a parse meets a tag that no case in InternalMergeFrom handles, or a merge
    /// or clone brings unknown fields in; every use here checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<EntitySetCopyRequestProto> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the message up by position 18 in the message list of the descriptor exposed by
      // LifecycleReflection, so this index has to match where the message sits in that descriptor.
      get { return global::BELBEDOR.Grpc.Lifecycle.LifecycleReflection.Descriptor.MessageTypes[18]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface member, so reflection code that only holds an IMessage reaches the same
      // static descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EntitySetCopyRequestProto() {
      // Partial hook: if no other part of the class implements OnConstruction, the compiler
      // removes the call; both constructors pass through here, the copy constructor via this().
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EntitySetCopyRequestProto(EntitySetCopyRequestProto other) : this() {
      // Strings are immutable, so the references can be shared, but the list is cloned so that
      // adding to the copy's LifecycleNames leaves the source unchanged; unknown fields are cloned
      // for the same reason.
      originPartition_ = other.originPartition_;
      originEntitySet_ = other.originEntitySet_;
      clonePartition_ = other.clonePartition_;
      cloneEntitySet_ = other.cloneEntitySet_;
      lifecycleNames_ = other.lifecycleNames_.Clone();
      ownedIncluded_ = other.ownedIncluded_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EntitySetCopyRequestProto Clone() {
      // The result equals this message under Equals but shares no mutable list with it.
      return new EntitySetCopyRequestProto(this);
    }

    /// <summary>Field number for the "origin_partition" field.</summary>
    public const int OriginPartitionFieldNumber = 10;
    private string originPartition_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string OriginPartition {
      get { return originPartition_; }
      set {
        // Null is rejected with an ArgumentNullException, which keeps every string field non-null
        // and lets the Length checks elsewhere run without null tests; clear a field by assigning
        // the empty string.
        originPartition_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "origin_entity_set" field.</summary>
    public const int OriginEntitySetFieldNumber = 20;
    private string originEntitySet_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string OriginEntitySet {
      get { return originEntitySet_; }
      set {
        // Same non-null rule as OriginPartition; the empty string means unset and is left off the
        // wire.
        originEntitySet_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "clone_partition" field.</summary>
    public const int ClonePartitionFieldNumber = 30;
    private string clonePartition_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ClonePartition {
      get { return clonePartition_; }
      set {
        clonePartition_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "clone_entity_set" field.</summary>
    public const int CloneEntitySetFieldNumber = 40;
    private string cloneEntitySet_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string CloneEntitySet {
      get { return cloneEntitySet_; }
      set {
        cloneEntitySet_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "lifecycle_names" field.</summary>
    public const int LifecycleNamesFieldNumber = 50;
    /// <summary>
    /// Codec tag 402 is field 50 shifted left three bits (400) plus wire type 2 for
    /// length-delimited data; each list entry is written under its own tag, and the same value
    /// selects the list's case in InternalMergeFrom.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_lifecycleNames_codec
        = pb::FieldCodec.ForString(402);
    /// <summary>
    /// Readonly and exposed only through a getter, so callers change the contents in place but can
    /// never replace the list or set it to null.
    /// </summary>
    private readonly pbc::RepeatedField<string> lifecycleNames_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> LifecycleNames {
      get { return lifecycleNames_; }
    }

    /// <summary>Field number for the "owned_included" field.</summary>
    public const int OwnedIncludedFieldNumber = 60;
    /// <summary>
    /// Defaults to false, which is also the value that is never written, so a parsed message that
    /// lacked field 60 and one that carried false read back alike.
    /// </summary>
    private bool ownedIncluded_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool OwnedIncluded {
      get { return ownedIncluded_; }
      set {
        ownedIncluded_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // A null or a message of another type becomes null through the as cast, and the typed
      // overload then returns false.
      return Equals(other as EntitySetCopyRequestProto);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(EntitySetCopyRequestProto other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Operator != on strings compares contents ordinally, so two separately built messages with
      // the same text are equal.
      if (OriginPartition != other.OriginPartition) return false;
      if (OriginEntitySet != other.OriginEntitySet) return false;
      if (ClonePartition != other.ClonePartition) return false;
      if (CloneEntitySet != other.CloneEntitySet) return false;
      // RepeatedField equality compares the count and then each element in order, so the same
      // names in a different order make the messages unequal.
      if(!lifecycleNames_.Equals(other.lifecycleNames_)) return false;
      if (OwnedIncluded != other.OwnedIncluded) return false;
      // Unknown fields take part, so two messages whose known fields match but whose inputs
      // carried different extra tags are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Default values are skipped, so a field left unset adds nothing to the hash; XOR makes the
      // result independent of the order in which fields are folded in.
      int hash = 1;
      if (OriginPartition.Length != 0) hash ^= OriginPartition.GetHashCode();
      if (OriginEntitySet.Length != 0) hash ^= OriginEntitySet.GetHashCode();
      if (ClonePartition.Length != 0) hash ^= ClonePartition.GetHashCode();
      if (CloneEntitySet.Length != 0) hash ^= CloneEntitySet.GetHashCode();
      hash ^= lifecycleNames_.GetHashCode();
      if (OwnedIncluded != false) hash ^= OwnedIncluded.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces JSON text through the library's diagnostic formatter, meant for logs and
      // debugging rather than as a wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // The library sets up a write context and calls back into InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (OriginPartition.Length != 0) {
        // 82 is field 10 shifted left three bits (80) plus wire type 2; it fits in one varint
        // byte, which is why CalculateSize counts 1 for this tag.
        output.WriteRawTag(82);
        output.WriteString(OriginPartition);
      }
      if (OriginEntitySet.Length != 0) {
        // Field 20 gives tag 162, which needs two varint bytes: the low seven bits are 34, and
        // setting the continuation bit makes 162; 162 shifted right seven bits gives the second
        // byte, 1.
        output.WriteRawTag(162, 1);
        output.WriteString(OriginEntitySet);
      }
      if (ClonePartition.Length != 0) {
        output.WriteRawTag(242, 1);
        output.WriteString(ClonePartition);
      }
      if (CloneEntitySet.Length != 0) {
        // Field 40 gives tag 322: the low seven bits are 66, plus the continuation bit make 194,
        // and 322 shifted right seven bits gives 2.
        output.WriteRawTag(194, 2);
        output.WriteString(CloneEntitySet);
      }
      // Writes nothing for an empty list; otherwise one tag-402 record per entry, including
      // entries that are empty strings.
      lifecycleNames_.WriteTo(ref output, _repeated_lifecycleNames_codec);
      if (OwnedIncluded != false) {
        // Field 60 with wire type 0 gives tag 480, encoded as 224 (96 plus the continuation bit)
        // and then 3; the bool itself takes one varint byte.
        output.WriteRawTag(224, 3);
        output.WriteBool(OwnedIncluded);
      }
      if (_unknownFields != null) {
        // Written after all known fields, so bytes that were not understood on input are passed
        // on.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must equal the byte count InternalWriteTo produces, because serialization sizes its buffer
      // from this value; any change to one method needs the matching change in the other.
      int size = 0;
      if (OriginPartition.Length != 0) {
        // ComputeStringSize covers the length prefix plus the UTF-8 bytes; a three-character ASCII
        // value costs 1 for the prefix and 3 for the text, so the field totals 1 + 4 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OriginPartition);
      }
      if (OriginEntitySet.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(OriginEntitySet);
      }
      if (ClonePartition.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ClonePartition);
      }
      if (CloneEntitySet.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(CloneEntitySet);
      }
      size += lifecycleNames_.CalculateSize(_repeated_lifecycleNames_codec);
      if (OwnedIncluded != false) {
        // Two tag bytes for 480 plus one byte for the encoded true.
        size += 2 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(EntitySetCopyRequestProto other) {
      // A null source is treated as an empty message, so the call changes nothing.
      if (other == null) {
        return;
      }
      // Proto3 merge rule: only non-default values overwrite, so an empty string in the source
      // never clears a value already held here.
      if (other.OriginPartition.Length != 0) {
        OriginPartition = other.OriginPartition;
      }
      if (other.OriginEntitySet.Length != 0) {
        OriginEntitySet = other.OriginEntitySet;
      }
      if (other.ClonePartition.Length != 0) {
        ClonePartition = other.ClonePartition;
      }
      if (other.CloneEntitySet.Length != 0) {
        CloneEntitySet = other.CloneEntitySet;
      }
      // Lists are concatenated, not replaced: merging a source holding ["b"] into a target holding
      // ["a"] leaves ["a", "b"].
      lifecycleNames_.Add(other.lifecycleNames_);
      // A false in the source never resets a true here; only assigning the property directly
      // clears it.
      if (other.OwnedIncluded != false) {
        OwnedIncluded = other.OwnedIncluded;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // The library wraps the stream in a parse context and calls back into InternalMergeFrom;
      // fields already set on this instance are overwritten or appended to, not reset first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 once the input or the current message limit is exhausted, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not matched below, including a known field number that arrives with another
            // wire type, is stored rather than rejected, so inputs carrying extra fields still
            // parse.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 82: {
            // If the same field appears more than once, each read overwrites the last, so the
            // final value wins.
            OriginPartition = input.ReadString();
            break;
          }
          case 162: {
            OriginEntitySet = input.ReadString();
            break;
          }
          case 242: {
            ClonePartition = input.ReadString();
            break;
          }
          case 322: {
            CloneEntitySet = input.ReadString();
            break;
          }
          case 402: {
            // Each tag-402 occurrence appends one string, so entries accumulate in wire order
            // after whatever the list already held.
            lifecycleNames_.AddEntriesFrom(ref input, _repeated_lifecycleNames_codec);
            break;
          }
          case 480: {
            // Case 480 matches only the varint form of field 60.
            OwnedIncluded = input.ReadBool();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Copy
  /// </summary>
  public sealed partial class CopyRequestProto : pb::IMessage<CopyRequestProto>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Built the same way as the parser for EntitySetCopyRequestProto; the two types share field
    /// numbers but are distinct messages with their own descriptors.
    /// </summary>
    private static readonly pb::MessageParser<CopyRequestProto> _parser = new pb::MessageParser<CopyRequestProto>(() => new CopyRequestProto());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<CopyRequestProto> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Position 19 in the same descriptor's message list; it must match where this message sits
      // there, just as index 18 must for EntitySetCopyRequestProto.
      get { return global::BELBEDOR.Grpc.Lifecycle.LifecycleReflection.Descriptor.MessageTypes[19]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CopyRequestProto() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CopyRequestProto(CopyRequestProto other) : this() {
      originPartitionId_ = other.originPartitionId_;
      originEntitySetId_ = other.originEntitySetId_;
      clonePartitionId_ = other.clonePartitionId_;
      cloneEntitySetId_ = other.cloneEntitySetId_;
      // The id list is cloned so the copy and the source can be changed independently; the strings
      // and the flag are simply assigned.
      lifecycleIds_ = other.lifecycleIds_.Clone();
      ownedIncluded_ = other.ownedIncluded_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CopyRequestProto Clone() {
      return new CopyRequestProto(this);
    }

    /// <summary>Field number for the "origin_partition_id" field.</summary>
    public const int OriginPartitionIdFieldNumber = 10;
    private string originPartitionId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string OriginPartitionId {
      get { return originPartitionId_; }
      set {
        // Rejects null like the other string setters; an empty string stands for an unset id and
        // is omitted when writing.
        originPartitionId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "origin_entity_set_id" field.</summary>
    public const int OriginEntitySetIdFieldNumber = 20;
    private string originEntitySetId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string OriginEntitySetId {
      get { return originEntitySetId_; }
      set {
        originEntitySetId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "clone_partition_id" field.</summary>
    public const int ClonePartitionIdFieldNumber = 30;
    private string clonePartitionId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ClonePartitionId {
      get { return clonePartitionId_; }
      set {
        clonePartitionId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "clone_entity_set_id" field.</summary>
    public const int CloneEntitySetIdFieldNumber = 40;
    private string cloneEntitySetId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string CloneEntitySetId {
      get { return cloneEntitySetId_; }
      set {
        cloneEntitySetId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "lifecycle_ids" field.</summary>
    public const int LifecycleIdsFieldNumber = 50;
    /// <summary>
    /// Same tag arithmetic as the list in EntitySetCopyRequestProto: field 50 and wire type 2 give
    /// 402, so both types put their lists on the wire identically.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_lifecycleIds_codec
        = pb::FieldCodec.ForString(402);
    private readonly pbc::RepeatedField<string> lifecycleIds_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> LifecycleIds {
      get { return lifecycleIds_; }
    }

    /// <summary>Field number for the "owned_included" field.</summary>
    public const int OwnedIncludedFieldNumber = 60;
    /// <summary>
    /// Same default-false rule as in EntitySetCopyRequestProto: false is never written, so absence
    /// and false read back alike.
    /// </summary>
    private bool ownedIncluded_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool OwnedIncluded {
      get { return ownedIncluded_; }
      set {
        ownedIncluded_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as CopyRequestProto);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(CopyRequestProto other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (OriginPartitionId != other.OriginPartitionId) return false;
      if (OriginEntitySetId != other.OriginEntitySetId) return false;
      if (ClonePartitionId != other.ClonePartitionId) return false;
      if (CloneEntitySetId != other.CloneEntitySetId) return false;
      // Element-by-element, order-sensitive comparison of the id lists.
      if(!lifecycleIds_.Equals(other.lifecycleIds_)) return false;
      if (OwnedIncluded != other.OwnedIncluded) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields; for a message with every field at its
      // default, the result is 1 XOR the empty list's hash.
      int hash = 1;
      if (OriginPartitionId.Length != 0) hash ^= OriginPartitionId.GetHashCode();
      if (OriginEntitySetId.Length != 0) hash ^= OriginEntitySetId.GetHashCode();
      if (ClonePartitionId.Length != 0) hash ^= ClonePartitionId.GetHashCode();
      if (CloneEntitySetId.Length != 0) hash ^= CloneEntitySetId.GetHashCode();
      hash ^= lifecycleIds_.GetHashCode();
      if (OwnedIncluded != false) hash ^= OwnedIncluded.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (OriginPartitionId.Length != 0) {
        // Tags and their order match EntitySetCopyRequestProto exactly: 82, then 162 1, 242 1 and
        // 194 2 for the strings, list entries under 402, then 224 3 for the flag.
        output.WriteRawTag(82);
        output.WriteString(OriginPartitionId);
      }
      if (OriginEntitySetId.Length != 0) {
        output.WriteRawTag(162, 1);
        output.WriteString(OriginEntitySetId);
      }
      if (ClonePartitionId.Length != 0) {
        output.WriteRawTag(242, 1);
        output.WriteString(ClonePartitionId);
      }
      if (CloneEntitySetId.Length != 0) {
        output.WriteRawTag(194, 2);
        output.WriteString(CloneEntitySetId);
      }
      lifecycleIds_.WriteTo(ref output, _repeated_lifecycleIds_codec);
      if (OwnedIncluded != false) {
        output.WriteRawTag(224, 3);
        output.WriteBool(OwnedIncluded);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Byte-for-byte mirror of InternalWriteTo: one tag byte for field 10, two for fields 20 to
      // 60, plus each value's encoded length.
      int size = 0;
      if (OriginPartitionId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OriginPartitionId);
      }
      if (OriginEntitySetId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(OriginEntitySetId);
      }
      if (ClonePartitionId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ClonePartitionId);
      }
      if (CloneEntitySetId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(CloneEntitySetId);
      }
      size += lifecycleIds_.CalculateSize(_repeated_lifecycleIds_codec);
      if (OwnedIncluded != false) {
        // Two tag bytes plus one byte for true.
        size += 2 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(CopyRequestProto other) {
      // A null source is a no-op.
      if (other == null) {
        return;
      }
      // Only non-empty ids from the source replace ids here; empty ones leave the current values
      // in place.
      if (other.OriginPartitionId.Length != 0) {
        OriginPartitionId = other.OriginPartitionId;
      }
      if (other.OriginEntitySetId.Length != 0) {
        OriginEntitySetId = other.OriginEntitySetId;
      }
      if (other.ClonePartitionId.Length != 0) {
        ClonePartitionId = other.ClonePartitionId;
      }
      if (other.CloneEntitySetId.Length != 0) {
        CloneEntitySetId = other.CloneEntitySetId;
      }
      // Appends the source's ids after this message's own, keeping any duplicates.
      lifecycleIds_.Add(other.lifecycleIds_);
      if (other.OwnedIncluded != false) {
        OwnedIncluded = other.OwnedIncluded;
      }
      // Folds the source's unknown fields into this message's set, so they are written out again
      // later.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads until the input ends, merging into the current contents rather than clearing them
      // first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // A zero tag marks the end of input, so the loop stops there.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are kept for round-tripping rather than causing an error.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 82: {
            OriginPartitionId = input.ReadString();
            break;
          }
          case 162: {
            OriginEntitySetId = input.ReadString();
            break;
          }
          case 242: {
            ClonePartitionId = input.ReadString();
            break;
          }
          case 322: {
            // Tag 322 is the two-byte 194 2 that InternalWriteTo emits for field 40.
            CloneEntitySetId = input.ReadString();
            break;
          }
          case 402: {
            // Appends one id per tag occurrence.
            lifecycleIds_.AddEntriesFrom(ref input, _repeated_lifecycleIds_codec);
            break;
          }
          case 480: {
            // Only the varint encoding of field 60 reaches this case.
            OwnedIncluded = input.ReadBool();
            break;
          }
        }
      }
    }
  }

  #endregion
}
#endregion Designer generated code
