/*
 * Builds the protobuf FileDescriptor for ClazzBodyProto and nine other message classes of this
 * namespace, and exposes it so that descriptor-driven code in Google.Protobuf can inspect those
 * messages. The static constructor decodes an embedded serialized descriptor and links it against
 * eight descriptors it depends on. It then binds each described message to its C# class, its
 * parser and its property names. Descriptor hands out that one shared instance. Reading a
 * dependency's Descriptor first runs that dependency's own initializer, so the chain of
 * descriptors is built from the leaves up before this one. Warnings 1591, 612 and 3021 are
 * silenced for the whole file.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BELBEDOR.Grpc.Lifecycle.Clazz {

  /// <summary>Holder for reflection information generated from com/prirevex/clazz/grpc/clazz_body.proto</summary>
  public static class ClazzBodyReflection {
    #region Descriptor
    /// <summary>
    /// Set by the static constructor. If that constructor throws, the field stays unset, and every
    /// later use of this class throws TypeInitializationException instead of returning null.
    /// </summary>
    static pbr::FileDescriptor descriptor;
    /// <summary>
    /// Every read returns the same FileDescriptor instance. The runtime runs the static constructor
    /// before the first access, so readers on any thread see a fully built descriptor and never
    /// start a second build.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      // This is a plain read with no locking or lazy check, because the type initializer alone
      // handles ordering and one-time construction.
      get { return descriptor; }
    }
    /// <summary>
    /// Runs once, on first use of the class. The build must succeed as a whole. A malformed
    /// embedded payload, or a dependency list that does not line up with the imports recorded in
    /// that payload, throws here. The exception then surfaces as TypeInitializationException at
    /// whatever code first touched Descriptor, and the class stays unusable for the rest of the
    /// application domain.
    /// </summary>
    static ClazzBodyReflection() {
          // The chunks are joined and Base64-decoded into the bytes of a serialized
          // FileDescriptorProto, so editing any chunk breaks either decoding (FormatException) or
          // parsing. The dependency array must match the imports recorded in those bytes, in count
          // and in order, because cross-file type references are resolved only against it. The ten
          // message entries follow the order of the messages in the payload. Each name array lists
          // C# property names in field order, so ClazzBodyProto's 17 names pair one to one with
          // its fields. AnnotationProto also registers its nested Type enum, and its two null
          // nested entries mark nested messages that have no C# class.
          descriptor = pbr::FileDescriptor.FromGeneratedCode(
            System.Convert.FromBase64String(string.Concat(
            "Ciljb20vc2JldmlzaW9uL2NsYXp6L2dycGMvY2xhenpfYm9keS5wcm90bxIY",
            "Y29tLnNiZXZpc2lvbi5jbGF6ei5ncnBjGi1jb20vc2JldmlzaW9uL2NvbW1v",
            "bi9ncnBjL3JlbGF0aW9uX3R5cGUucHJvdG8aNGNvbS9zYmV2aXNpb24vY29t",
            "bW9uL2dycGMvc3BlY2lmaWNhdGlvbl9zb3VyY2UucHJvdG8aK2NvbS9zYmV2",
            "aXNpb24vY29tbW9uL2dycGMvY2FyZGluYWxpdHkucHJvdG8aM2NvbS9zYmV2",
            "aXNpb24vY29tbW9uL2dycGMvbGlmZWN5Y2xlX3JlZmVyZW5jZS5wcm90bxoz",
            "Y29tL3NiZXZpc2lvbi9jb21tb24vZ3JwYy92YWxpZGF0aW9uX3NldmVyaXR5",
            "LnByb3RvGiVjb20vc2JldmlzaW9uL2NvbW1vbi9ncnBjL3ZhbHVlLnByb3Rv",
            "Gihjb20vc2JldmlzaW9uL2NvbW1vbi9ncnBjL3Byb3BlcnR5LnByb3RvGh9n",
            "b29nbGUvcHJvdG9idWYvdGltZXN0YW1wLnByb3RvIvMHCg5DbGF6ekJvZHlQ",
            "cm90bxIOCgJpZBgBIAEoCVICaWQSIAoLZGVzY3JpcHRpb24YAiABKAlSC2Rl",
            "c2NyaXB0aW9uEhkKCGlzX2ZpbmFsGAQgASgIUgdpc0ZpbmFsEh8KC2lzX2Fi",
            "c3RyYWN0GAUgASgIUgppc0Fic3RyYWN0Eh8KC3JlY192ZXJzaW9uGAYgASgD",
            "UgpyZWNWZXJzaW9uEj0KDGNyZWF0ZWRfdGltZRgHIAEoCzIaLmdvb2dsZS5w",
            "cm90b2J1Zi5UaW1lc3RhbXBSC2NyZWF0ZWRUaW1lEj8KDW1vZGlmaWVkX3Rp",
            "bWUYCCABKAsyGi5nb29nbGUucHJvdG9idWYuVGltZXN0YW1wUgxtb2RpZmll",
            "ZFRpbWUSHwoLbW9kaWZpZWRfYnkYCSABKAlSCm1vZGlmaWVkQnkSHQoKY3Jl",
            "YXRlZF9ieRgKIAEoCVIJY3JlYXRlZEJ5EmEKEmFuY2VzdG9yX3JlZmVyZW5j",
            "ZRgLIAEoCzIyLmNvbS5zYmV2aXNpb24uY29tbW9uLmdycGMuTGlmZWN5Y2xl",
            "UmVmZXJlbmNlUHJvdG9SEWFuY2VzdG9yUmVmZXJlbmNlElIKDnJlbGF0aW9u",
            "X3NwZWNzGAwgAygLMisuY29tLnNiZXZpc2lvbi5jbGF6ei5ncnBjLlJlbGF0",
            "aW9uU3BlY1Byb3RvUg1yZWxhdGlvblNwZWNzElIKDnByb3BlcnR5X3NwZWNz",
            "GA0gAygLMisuY29tLnNiZXZpc2lvbi5jbGF6ei5ncnBjLlByb3BlcnR5U3Bl",
            "Y1Byb3RvUg1wcm9wZXJ0eVNwZWNzEh8KC2FwaV92ZXJzaW9uGA4gASgJUgph",
            "cGlWZXJzaW9uEl0KEGFuY2VzdG9yX2xpbmVhZ2UYDyADKAsyMi5jb20uc2Jl",
            "dmlzaW9uLmNvbW1vbi5ncnBjLkxpZmVjeWNsZVJlZmVyZW5jZVByb3RvUg9h",
            "bmNlc3RvckxpbmVhZ2USXwoTaW5kZXhpbmdJbmZvcm1hdGlvbhgQIAEoCzIt",
            "LmNvbS5zYmV2aXNpb24uY2xhenouZ3JwYy5JbmRleGluZ0NvbmZpZ1Byb3Rv",
            "UhNpbmRleGluZ0luZm9ybWF0aW9uElkKDnNlbGZfcmVmZXJlbmNlGBEgASgL",
            "MjIuY29tLnNiZXZpc2lvbi5jb21tb24uZ3JwYy5MaWZlY3ljbGVSZWZlcmVu",
            "Y2VQcm90b1INc2VsZlJlZmVyZW5jZRJLCgthbm5vdGF0aW9ucxgSIAMoCzIp",
            "LmNvbS5zYmV2aXNpb24uY2xhenouZ3JwYy5Bbm5vdGF0aW9uUHJvdG9SC2Fu",
            "bm90YXRpb25zImIKDkNsYXp6U2F2ZVByb3RvEj4KBWNsYXp6GAEgASgLMigu",
            "Y29tLnNiZXZpc2lvbi5jbGF6ei5ncnBjLkNsYXp6Qm9keVByb3RvUgVjbGF6",
            "ehIQCgNmcW4YAiABKAlSA2ZxbiL6AwoPQW5ub3RhdGlvblByb3RvEkIKBHR5",
            "cGUYASABKA4yLi5jb20uc2JldmlzaW9uLmNsYXp6LmdycGMuQW5ub3RhdGlv",
            "blByb3RvLlR5cGVSBHR5cGUSFAoFdmFsdWUYAiABKAlSBXZhbHVlEnUKFGlk",
            "ZW50aWZ5aW5nX21ldGFkYXRhGAMgAygLMkIuY29tLnNiZXZpc2lvbi5jbGF6",
            "ei5ncnBjLkFubm90YXRpb25Qcm90by5JZGVudGlmeWluZ01ldGFkYXRhRW50",
            "cnlSE2lkZW50aWZ5aW5nTWV0YWRhdGESYwoOb3RoZXJfbWV0YWRhdGEYBCAD",
            "KAsyPC5jb20uc2JldmlzaW9uLmNsYXp6LmdycGMuQW5ub3RhdGlvblByb3Rv",
            "Lk90aGVyTWV0YWRhdGFFbnRyeVINb3RoZXJNZXRhZGF0YRpGChhJZGVudGlm",
            "eWluZ01ldGFkYXRhRW50cnkSEAoDa2V5GAEgASgJUgNrZXkSFAoFdmFsdWUY",
            "AiABKAlSBXZhbHVlOgI4ARpAChJPdGhlck1ldGFkYXRhRW50cnkSEAoDa2V5",
            "GAEgASgJUgNrZXkSFAoFdmFsdWUYAiABKAlSBXZhbHVlOgI4ASInCgRUeXBl",
            "EgsKB0NPTU1FTlQQABIJCgVMQUJFTBABEgcKA1RBRxACItIEChFSZWxhdGlv",
            "blNwZWNQcm90bxJQCgxyZWxhdGlvblR5cGUYASABKA4yLC5jb20uc2Jldmlz",
            "aW9uLmNvbW1vbi5ncnBjLlJlbGF0aW9uVHlwZVByb3RvUgxyZWxhdGlvblR5",
            "cGUSTQoLY2FyZGluYWxpdHkYAiABKA4yKy5jb20uc2JldmlzaW9uLmNvbW1v",
            "bi5ncnBjLkNhcmRpbmFsaXR5UHJvdG9SC2NhcmRpbmFsaXR5EhIKBG5hbWUY",
            "AyABKAlSBG5hbWUSIQoMZGlzcGxheV9uYW1lGAQgASgJUgtkaXNwbGF5TmFt",
            "ZRJoChZ2YWxpZF9jbGF6el9yZWZlcmVuY2VzGAUgAygLMjIuY29tLnNiZXZp",
            "c2lvbi5jb21tb24uZ3JwYy5MaWZlY3ljbGVSZWZlcmVuY2VQcm90b1IUdmFs",
            "aWRDbGF6elJlZmVyZW5jZXMSSwoGc291cmNlGAYgASgOMjMuY29tLnNiZXZp",
            "c2lvbi5jb21tb24uZ3JwYy5TcGVjaWZpY2F0aW9uU291cmNlUHJvdG9SBnNv",
            "dXJjZRIjCg1vdXRib3VuZF9uYW1lGAcgASgJUgxvdXRib3VuZE5hbWUSIQoM",
            "aW5ib3VuZF9uYW1lGAggASgJUgtpbmJvdW5kTmFtZRISCgRvd25zGAkgASgI",
            "UgRvd25zElIKCnByb3ZlbmFuY2UYCiABKAsyMi5jb20uc2JldmlzaW9uLmNv",
            "bW1vbi5ncnBjLkxpZmVjeWNsZVJlZmVyZW5jZVByb3RvUgpwcm92ZW5hbmNl",
            "IvoBChFQcm9wZXJ0eVNwZWNQcm90bxJECghwcm9wZXJ0eRgBIAEoCzIoLmNv",
            "bS5zYmV2aXNpb24uY29tbW9uLmdycGMuUHJvcGVydHlQcm90b1IIcHJvcGVy",
            "dHkSSwoGc291cmNlGAIgASgOMjMuY29tLnNiZXZpc2lvbi5jb21tb24uZ3Jw",
            "Yy5TcGVjaWZpY2F0aW9uU291cmNlUHJvdG9SBnNvdXJjZRJSCgpwcm92ZW5h",
            "bmNlGAMgASgLMjIuY29tLnNiZXZpc2lvbi5jb21tb24uZ3JwYy5MaWZlY3lj",
            "bGVSZWZlcmVuY2VQcm90b1IKcHJvdmVuYW5jZSIjChFDbGF6elJlcXVlc3RQ",
            "cm90bxIOCgJpZBgBIAEoCVICaWQiLQoXQ2xhenpSZXF1ZXN0QnlOYW1lUHJv",
            "dG8SEgoEbmFtZRgBIAEoCVIEbmFtZSKDAQoVQ2xhenpDb3B5UmVxdWVzdFBy",
            "b3RvEg4KAmlkGAEgASgJUgJpZBISCgR1c2VyGAIgASgJUgR1c2VyEh0KCnNv",
            "dXJjZV9mcW4YAyABKAlSCXNvdXJjZUZxbhInCg9kZXN0aW5hdGlvbl9mcW4Y",
            "BCABKAlSDmRlc3RpbmF0aW9uRnFuIi8KE0FjdGlvblJlc3BvbnNlUHJvdG8S",
            "GAoHc3VjY2VzcxgBIAEoCFIHc3VjY2VzcyJ1ChNJbmRleGluZ0NvbmZpZ1By",
            "b3RvEjAKFGNsYXp6X3NwZWNpZmljX2luZGV4GAEgASgIUhJjbGF6elNwZWNp",
            "ZmljSW5kZXgSLAoSaW5kZXhfYWxsX3ZlcnNpb25zGAIgASgIUhBpbmRleEFs",
            "bFZlcnNpb25zQh1QAaoCGFNCRS5HcnBjLkxpZmVjeWNsZS5DbGF6emIGcHJv",
            "dG8z")),
          new pbr::FileDescriptor[] { global::BELBEDOR.Grpc.Lifecycle.Common.RelationTypeReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Common.SpecificationSourceReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Common.CardinalityReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Common.ValidationSeverityReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Common.ValueReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Common.PropertyReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Clazz.ClazzBodyProto), global::BELBEDOR.Grpc.Lifecycle.Clazz.ClazzBodyProto.Parser, new[]{ "Id", "Description", "IsFinal", "IsAbstract", "RecVersion", "CreatedTime", "ModifiedTime", "ModifiedBy", "CreatedBy", "AncestorReference", "RelationSpecs", "PropertySpecs", "ApiVersion", "AncestorLineage", "IndexingInformation", "SelfReference", "Annotations" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Clazz.ClazzSaveProto), global::BELBEDOR.Grpc.Lifecycle.Clazz.ClazzSaveProto.Parser, new[]{ "Clazz", "Fqn" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Clazz.AnnotationProto), global::BELBEDOR.Grpc.Lifecycle.Clazz.AnnotationProto.Parser, new[]{ "Type", "Value", "IdentifyingMetadata", "OtherMetadata" }, null, new[]{ typeof(global::BELBEDOR.Grpc.Lifecycle.Clazz.AnnotationProto.Types.Type) }, null, new pbr::GeneratedClrTypeInfo[] { null, null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Clazz.RelationSpecProto), global::BELBEDOR.Grpc.Lifecycle.Clazz.RelationSpecProto.Parser, new[]{ "RelationType", "Cardinality", "Name", "DisplayName", "ValidClazzReferences", "Source", "OutboundName", "InboundName", "Owns", "Provenance" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Clazz.PropertySpecProto), global::BELBEDOR.Grpc.Lifecycle.Clazz.PropertySpecProto.Parser, new[]{ "Property", "Source", "Provenance" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Clazz.ClazzRequestProto), global::BELBEDOR.Grpc.Lifecycle.Clazz.ClazzRequestProto.Parser, new[]{ "Id" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Clazz.ClazzRequestByNameProto), global::BELBEDOR.Grpc.Lifecycle.Clazz.ClazzRequestByNameProto.Parser, new[]{ "Name" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Clazz.ClazzCopyRequestProto), global::BELBEDOR.Grpc.Lifecycle.Clazz.ClazzCopyRequestProto.Parser, new[]{ "Id", "User", "SourceFqn", "DestinationFqn" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Clazz.ActionResponseProto), global::BELBEDOR.Grpc.Lifecycle.Clazz.ActionResponseProto.Parser, new[]{ "Success" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Clazz.IndexingConfigProto), global::BELBEDOR.Grpc.Lifecycle.Clazz.IndexingConfigProto.Parser, new[]{ "ClazzSpecificIndex", "IndexAllVersions" }, null, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
