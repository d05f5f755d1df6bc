/*
 * Builds, once, the FileDescriptor for a protobuf file that binds no message, enum or extension
 * classes of its own, and exposes it through Descriptor. The static constructor decodes the
 * embedded descriptor bytes and links them against three dependencies: LinkReflection, the
 * well-known Empty type and LifecycleReferenceReflection.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BELBEDOR.Grpc.Lifecycle.Link {

  /// <summary>Holder for reflection information generated from com/prirevex/link/grpc/link_service.proto</summary>
  public static class LinkServiceReflection {
    #region Descriptor
    /// <summary>
    /// Assigned only by the static constructor. If the build fails, this field is never set, and
    /// any use of the class throws TypeInitializationException.
    /// </summary>
    static pbr::FileDescriptor descriptor;
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Runs once, before first access. Reading each dependency's Descriptor runs that dependency's
    /// initializer first, so this file is linked only after LinkReflection, EmptyReflection and
    /// LifecycleReferenceReflection are built.
    /// </summary>
    static LinkServiceReflection() {
          // The joined Base64 chunks decode to a serialized FileDescriptorProto, whose imports
          // must match the three descriptors here in count and in order.
          // GeneratedClrTypeInfo(null, null, null) binds no C# types, so anything this file
          // declares is reachable only by walking the returned descriptor.
          descriptor = pbr::FileDescriptor.FromGeneratedCode(
            System.Convert.FromBase64String(string.Concat(
            "Cipjb20vc2JldmlzaW9uL2xpbmsvZ3JwYy9saW5rX3NlcnZpY2UucHJvdG8S",
            "F2NvbS5zYmV2aXNpb24ubGluay5ncnBjGiJjb20vc2JldmlzaW9uL2xpbmsv",
            "Z3JwYy9saW5rLnByb3RvGhtnb29nbGUvcHJvdG9idWYvZW1wdHkucHJvdG8a",
            "M2NvbS9zYmV2aXNpb24vY29tbW9uL2dycGMvbGlmZWN5Y2xlX3JlZmVyZW5j",
            "ZS5wcm90bzKXBwoLTGlua1NlcnZpY2USTgoEc2F2ZRIiLmNvbS5zYmV2aXNp",
            "b24ubGluay5ncnBjLkxpbmtQcm90bxoiLmNvbS5zYmV2aXNpb24ubGluay5n",
            "cnBjLkxpbmtQcm90bxJVCgdzYXZlQWxsEiIuY29tLnNiZXZpc2lvbi5saW5r",
            "LmdycGMuTGlua1Byb3RvGiIuY29tLnNiZXZpc2lvbi5saW5rLmdycGMuTGlu",
            "a1Byb3RvKAEwARJXCgtnZXRMaW5rQnlJZBIkLmNvbS5zYmV2aXNpb24ubGlu",
            "ay5ncnBjLkxpbmtJZFByb3RvGiIuY29tLnNiZXZpc2lvbi5saW5rLmdycGMu",
            "TGlua1Byb3RvEmMKDGZpbmRBbGxCeUZxbhItLmNvbS5zYmV2aXNpb24ubGlu",
            "ay5ncnBjLkxpbmtGaW5kUmVxdWVzdFByb3RvGiIuY29tLnNiZXZpc2lvbi5s",
            "aW5rLmdycGMuTGlua1Byb3RvMAESYwoHZmluZEFsbBIyLmNvbS5zYmV2aXNp",
            "b24uY29tbW9uLmdycGMuTGlmZWN5Y2xlUmVmZXJlbmNlUHJvdG8aIi5jb20u",
            "c2JldmlzaW9uLmxpbmsuZ3JwYy5MaW5rUHJvdG8wARJgChR1cGRhdGVJc0xh",
            "dGVzdFN0YXR1cxIuLmNvbS5zYmV2aXNpb24ubGluay5ncnBjLkxpbmtMYXRl",
            "c3RTdGF0dXNQcm90bxoWLmdvb2dsZS5wcm90b2J1Zi5FbXB0eSgBEmUKEnVw",
            "ZGF0ZUFjdGl2ZVN0YXR1cxI1LmNvbS5zYmV2aXNpb24ubGluay5ncnBjLkxp",
            "bmtBY3RpdmVTdGF0dXNSZXF1ZXN0UHJvdG8aFi5nb29nbGUucHJvdG9idWYu",
            "RW1wdHkoARJGCgZkZWxldGUSJC5jb20uc2JldmlzaW9uLmxpbmsuZ3JwYy5M",
            "aW5rSWRQcm90bxoWLmdvb2dsZS5wcm90b2J1Zi5FbXB0eRJNCglkZWxldGVB",
            "bGwSKC5jb20uc2JldmlzaW9uLmxpbmsuZ3JwYy5MaW5rSWRMaXN0UHJvdG8a",
            "Fi5nb29nbGUucHJvdG9idWYuRW1wdHkSXgoOZGVsZXRlQWxsQnlGcW4SNC5j",
            "b20uc2JldmlzaW9uLmxpbmsuZ3JwYy5MaW5rRGVsZXRlQnlGcW5SZXF1ZXN0",
            "UHJvdG8aFi5nb29nbGUucHJvdG9idWYuRW1wdHlCGqoCF1NCRS5HcnBjLkxp",
            "ZmVjeWNsZS5MaW5rYgZwcm90bzM=")),
          new pbr::FileDescriptor[] { global::BELBEDOR.Grpc.Lifecycle.Link.LinkReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.EmptyReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, null));
    }
    #endregion
  }
}

#endregion Designer generated code
