/*
 * Builds the protobuf file descriptor for the link message types, once per process, and exposes it
 * through Descriptor. The static constructor decodes serialized descriptor bytes embedded as
 * base64 text. It passes them to FromGeneratedCode along with the descriptor of
 * LifecycleReferenceReflection, which this file depends on, and a table that binds seven generated
 * CLR message classes to their parsers and property names. Reading that dependency's Descriptor
 * here runs its own static initialization first, so it is built before this one.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BELBEDOR.Grpc.Lifecycle.Link {

  /// <summary>Holder for reflection information generated from com/prirevex/link/grpc/link.proto</summary>
  public static class LinkReflection {
    #region Descriptor
    /// <summary>File descriptor for com/prirevex/link/grpc/link.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the field set by the static constructor; the CLR finishes that constructor before
      // this getter runs, so callers never see it unassigned.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only once, inside the static constructor, and not changed afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The CLR runs this at most once, on first use of the class, and guards it against concurrent
    /// first use; if it throws, later uses of the class raise TypeInitializationException.
    /// </summary>
    static LinkReflection() {
      // The pieces are joined into a single base64 string before decoding, because the serialized
      // descriptor only exists as one contiguous byte array.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiJjb20vc2JldmlzaW9uL2xpbmsvZ3JwYy9saW5rLnByb3RvEhdjb20uc2Jl",
            "dmlzaW9uLmxpbmsuZ3JwYxozY29tL3NiZXZpc2lvbi9jb21tb24vZ3JwYy9s",
            "aWZlY3ljbGVfcmVmZXJlbmNlLnByb3RvIrAFCglMaW5rUHJvdG8SDgoCaWQY",
            "ASABKAlSAmlkEisKEXJlbGF0aW9uc2hpcF9uYW1lGAIgASgJUhByZWxhdGlv",
            "bnNoaXBOYW1lEjgKGHJlbGF0aW9uc2hpcF9zb3VyY2VfbmFtZRgLIAEoCVIW",
            "cmVsYXRpb25zaGlwU291cmNlTmFtZRJCCh1yZWxhdGlvbnNoaXBfZGVzdGlu",
            "YXRpb25fbmFtZRgMIAEoCVIbcmVsYXRpb25zaGlwRGVzdGluYXRpb25OYW1l",
            "Eh0KCmlzX3N1c3BlY3QYECABKAhSCWlzU3VzcGVjdBIiCg1pc19pbl9jb250",
            "ZXh0GBEgASgIUgtpc0luQ29udGV4dBIbCglpc19vd25pbmcYHCABKAhSCGlz",
            "T3duaW5nEhsKCWlzX2xhdGVzdBgdIAEoCFIIaXNMYXRlc3QSGwoJaXNfYWN0",
            "aXZlGB4gASgIUghpc0FjdGl2ZRIqChFzb3VyY2VfdmFyaWFudF9pZBgGIAEo",
            "CVIPc291cmNlVmFyaWFudElkEnAKGnNvdXJjZV9saWZlY3ljbGVfcmVmZXJl",
            "bmNlGAUgASgLMjIuY29tLnNiZXZpc2lvbi5jb21tb24uZ3JwYy5MaWZlY3lj",
            "bGVSZWZlcmVuY2VQcm90b1IYc291cmNlTGlmZWN5Y2xlUmVmZXJlbmNlEjQK",
            "FmRlc3RpbmF0aW9uX3ZhcmlhbnRfaWQYCCABKAlSFGRlc3RpbmF0aW9uVmFy",
            "aWFudElkEnoKH2Rlc3RpbmF0aW9uX2xpZmVjeWNsZV9yZWZlcmVuY2UYByAB",
            "KAsyMi5jb20uc2JldmlzaW9uLmNvbW1vbi5ncnBjLkxpZmVjeWNsZVJlZmVy",
            "ZW5jZVByb3RvUh1kZXN0aW5hdGlvbkxpZmVjeWNsZVJlZmVyZW5jZSIdCgtM",
            "aW5rSWRQcm90bxIOCgJpZBgBIAEoCVICaWQiXAoVTGlua0xhdGVzdFN0YXR1",
            "c1Byb3RvEhAKA2ZxbhgBIAEoCVIDZnFuEhsKCWlzX2xhdGVzdBgCIAEoCFII",
            "aXNMYXRlc3QSFAoFc2NvcGUYAyABKAlSBXNjb3BlIiEKD0xpbmtJZExpc3RQ",
            "cm90bxIOCgJpZBgBIAMoCVICaWQigAEKFExpbmtGaW5kUmVxdWVzdFByb3Rv",
            "EhAKA2ZxbhgBIAEoCVIDZnFuEioKEW9ubHlfbGF0ZXN0X2xpbmtzGAIgASgI",
            "Ug9vbmx5TGF0ZXN0TGlua3MSKgoRb25seV9hY3RpdmVfbGlua3MYAyABKAhS",
            "D29ubHlBY3RpdmVMaW5rcyJNChxMaW5rQWN0aXZlU3RhdHVzUmVxdWVzdFBy",
            "b3RvEhAKA2ZxbhgBIAEoCVIDZnFuEhsKCWlzX2FjdGl2ZRgCIAEoCFIIaXNB",
            "Y3RpdmUiggEKG0xpbmtEZWxldGVCeUZxblJlcXVlc3RQcm90bxJjChNsaWZl",
            "Y3ljbGVfcmVmZXJlbmNlGAogASgLMjIuY29tLnNiZXZpc2lvbi5jb21tb24u",
            "Z3JwYy5MaWZlY3ljbGVSZWZlcmVuY2VQcm90b1ISbGlmZWN5Y2xlUmVmZXJl",
            "bmNlQhxQAaoCF1NCRS5HcnBjLkxpZmVjeWNsZS5MaW5rYgZwcm90bzM="));
      // The protobuf runtime pairs each GeneratedClrTypeInfo with the file's message types by
      // position, so these seven entries must stay in declaration order. Each name list must
      // follow field order; LinkProto, for example, lists 13 properties. The nulls mean no
      // top-level enums or extensions, and no oneofs, nested enums or nested messages for any
      // message.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Link.LinkProto), global::BELBEDOR.Grpc.Lifecycle.Link.LinkProto.Parser, new[]{ "Id", "RelationshipName", "RelationshipSourceName", "RelationshipDestinationName", "IsSuspect", "IsInContext", "IsOwning", "IsLatest", "IsActive", "SourceVariantId", "SourceLifecycleReference", "DestinationVariantId", "DestinationLifecycleReference" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Link.LinkIdProto), global::BELBEDOR.Grpc.Lifecycle.Link.LinkIdProto.Parser, new[]{ "Id" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Link.LinkLatestStatusProto), global::BELBEDOR.Grpc.Lifecycle.Link.LinkLatestStatusProto.Parser, new[]{ "Fqn", "IsLatest", "Scope" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Link.LinkIdListProto), global::BELBEDOR.Grpc.Lifecycle.Link.LinkIdListProto.Parser, new[]{ "Id" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Link.LinkFindRequestProto), global::BELBEDOR.Grpc.Lifecycle.Link.LinkFindRequestProto.Parser, new[]{ "Fqn", "OnlyLatestLinks", "OnlyActiveLinks" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Link.LinkActiveStatusRequestProto), global::BELBEDOR.Grpc.Lifecycle.Link.LinkActiveStatusRequestProto.Parser, new[]{ "Fqn", "IsActive" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.Link.LinkDeleteByFqnRequestProto), global::BELBEDOR.Grpc.Lifecycle.Link.LinkDeleteByFqnRequestProto.Parser, new[]{ "LifecycleReference" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
