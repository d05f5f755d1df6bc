#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BELBEDOR.Grpc.Lifecycle {

  /// <summary>Holder for reflection information generated from lifecycle_service_event.proto</summary>
  public static class LifecycleServiceEventReflection {
    #region Descriptor
    /// <summary>
    /// Assigned only by the static constructor; the runtime runs that constructor before the first
    /// read of Descriptor, so callers see the built value.
    /// </summary>
    private static pbr::FileDescriptor descriptor;
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    #endregion

    #region Constructor
    /// <summary>
    /// If any step here throws, the type fails to initialize, and every later access to this class
    /// throws TypeInitializationException.
    /// </summary>
    static LifecycleServiceEventReflection() {
      // The text is a serialized file descriptor split across literals; FromBase64String throws
      // FormatException on malformed input.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cjpjb20vc2JldmlzaW9uL2xpZmVjeWNsZS9ncnBjL2xpZmVjeWNsZV9zZXJ2",
            "aWNlX2V2ZW50LnByb3RvEhxjb20uc2JldmlzaW9uLmxpZmVjeWNsZS5ncnBj",
            "Gixjb20vc2JldmlzaW9uL2xpZmVjeWNsZS9ncnBjL2xpZmVjeWNsZS5wcm90",
            "bxowY29tL3NiZXZpc2lvbi9jb21tb24vZ3JwYy9ldmVudC9ldmVudF90eXBl",
            "LnByb3RvGh9nb29nbGUvcHJvdG9idWYvdGltZXN0YW1wLnByb3RvIqgEChpM",
            "aWZlY3ljbGVTZXJ2aWNlRXZlbnRQcm90bxIcCglzdWJqZWN0SWQYASABKAlS",
            "CXN1YmplY3RJZBJNCglldmVudFR5cGUYAiABKA4yLy5jb20uc2JldmlzaW9u",
            "LmNvbW1vbi5ncnBjLmV2ZW50LkV2ZW50VHlwZVByb3RvUglldmVudFR5cGUS",
            "OAoJZXZlbnRUaW1lGAMgASgLMhouZ29vZ2xlLnByb3RvYnVmLlRpbWVzdGFt",
            "cFIJZXZlbnRUaW1lEkwKCWVudGl0eVNldBgFIAEoCzIsLmNvbS5zYmV2aXNp",
            "b24ubGlmZWN5Y2xlLmdycGMuRW50aXR5U2V0UHJvdG9IAFIJZW50aXR5U2V0",
            "EkwKCWxpZmVjeWNsZRgGIAEoCzIsLmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xl",
            "LmdycGMuTGlmZWN5Y2xlUHJvdG9IAFIJbGlmZWN5Y2xlEkwKCXBhcnRpdGlv",
            "bhgHIAEoCzIsLmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xlLmdycGMuUGFydGl0",
            "aW9uUHJvdG9IAFIJcGFydGl0aW9uEm4KFWNvbmZpZ3VyYXRpb25fY29udGV4",
            "dBgIIAEoCzI3LmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xlLmdycGMuQ29uZmln",
            "dXJhdGlvbkNvbnRleHRQcm90b0gAUhRjb25maWd1cmF0aW9uQ29udGV4dEIJ",
            "CgdzdWJqZWN0QhdQAaoCElNCRS5HcnBjLkxpZmVjeWNsZWIGcHJvdG8z"));
      // Reading each dependency's Descriptor triggers that class's own static constructor first.
      // The outer nulls mean no top-level enums or extensions. The property names bind to message
      // fields in declaration order, and "Subject" names the message's oneof.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::BELBEDOR.Grpc.Lifecycle.LifecycleReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Common.EventTypeReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.LifecycleServiceEventProto), global::BELBEDOR.Grpc.Lifecycle.LifecycleServiceEventProto.Parser, new[]{ "SubjectId", "EventType", "EventTime", "EntitySet", "Lifecycle", "Partition", "ConfigurationContext" }, new[]{ "Subject" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
