#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BELBEDOR.Grpc.Lake.Audit {

  /// <summary>Holder for reflection information generated from the audit proto file</summary>
  public static class AuditReflection {

    #region Descriptor
    /// <summary>File descriptor for the audit proto file</summary>
    public static pbr::FileDescriptor Descriptor {
      // By the time this getter runs, the static constructor has already assigned the field, so
      // callers see the same descriptor instance on every access.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only inside the static constructor and never reassigned afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this once, before the first access to any static member. If it throws,
    /// every later access to the class fails with TypeInitializationException.
    /// </summary>
    static AuditReflection() {
      // The string pieces are joined first and then decoded as one Base64 value. A malformed piece
      // would make FromBase64String throw FormatException inside the type initializer.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Ch5jb20vc2JldmlzaW9uL2xha2UvYXVkaXQucHJvdG8SGGNvbS5zYmV2aXNp",
            "b24ubGFrZS5hdWRpdCLxBQoMQXVkaXRNZXNzYWdlEhkKCGF1ZGl0X2lkGAog",
            "ASgJUgdhdWRpdElkEh8KC2F1ZGl0X2xldmVsGBQgASgJUgphdWRpdExldmVs",
            "Eh8KC3RyYWNraW5nX2lkGB4gASgJUgp0cmFja2luZ0lkEhwKCW9wZXJhdGlv",
            "bhgoIAEoCVIJb3BlcmF0aW9uEhYKBmludGVudBgyIAEoCVIGaW50ZW50EhYK",
            "BnN0YXR1cxg8IAEoCVIGc3RhdHVzEhIKBGNvZGUYRiABKAlSBGNvZGUSFAoF",
            "Y2F1c2UYUCABKAlSBWNhdXNlEhgKB29yZGluYWwYWiABKAVSB29yZGluYWwS",
            "FgoGb3JpZ2luGGQgASgJUgZvcmlnaW4SGgoId2F5cG9pbnQYbiABKAlSCHdh",
            "eXBvaW50EiAKC2Rlc3RpbmF0aW9uGHggASgJUgtkZXN0aW5hdGlvbhIxChRm",
            "dWxseV9xdWFsaWZpZWRfbmFtZRiCASABKAlSEmZ1bGx5UXVhbGlmaWVkTmFt",
            "ZRIZCgdjaGFubmVsGIwBIAEoCVIHY2hhbm5lbBIZCgdsb2NhdG9yGJYBIAEo",
            "CVIHbG9jYXRvchImCg5jb3JyZWxhdGlvbl9pZBigASABKAlSDWNvcnJlbGF0",
            "aW9uSWQSGwoIdXNlcm5hbWUYqgEgASgJUgh1c2VybmFtZRIZCgdyZW1hcmtz",
            "GLQBIAEoCVIHcmVtYXJrcxIeCgp0aW1lX3N0YW1wGL4BIAEoA1IJdGltZVN0",
            "YW1wElEKCG1ldGFkYXRhGMgBIAMoCzI0LmNvbS5zYmV2aXNpb24ubGFrZS5h",
            "dWRpdC5BdWRpdE1lc3NhZ2UuTWV0YWRhdGFFbnRyeVIIbWV0YWRhdGEaYAoN",
            "TWV0YWRhdGFFbnRyeRIQCgNrZXkYASABKAlSA2tleRI5CgV2YWx1ZRgCIAEo",
            "CzIjLmNvbS5zYmV2aXNpb24ubGFrZS5hdWRpdC5PYmplY3RCdWZSBXZhbHVl",
            "OgI4ASKbAgoRQXVkaXRQYXJhbU1lc3NhZ2USHwoLdHJhY2tpbmdfaWQYCiAB",
            "KAlSCnRyYWNraW5nSWQSGAoHY2hhbm5lbBgeIAEoCVIHY2hhbm5lbBIbCglj",
            "b21taXRfaWQYMiABKAlSCGNvbW1pdElkEh4KCnN1cGVycHJpbnQYRiABKAlS",
            "CnN1cGVycHJpbnQSUgoHdmFyaW91cxhaIAMoCzI4LmNvbS5zYmV2aXNpb24u",
            "bGFrZS5hdWRpdC5BdWRpdFBhcmFtTWVzc2FnZS5WYXJpb3VzRW50cnlSB3Zh",
            "cmlvdXMaOgoMVmFyaW91c0VudHJ5EhAKA2tleRgBIAEoCVIDa2V5EhQKBXZh",
            "bHVlGAIgASgJUgV2YWx1ZToCOAEiNQoJT2JqZWN0QnVmEhIKBHR5cGUYBSAB",
            "KAlSBHR5cGUSFAoFdmFsdWUYCiABKAlSBXZhbHVlMskBCgxBdWRpdFNlcnZp",
            "Y2USWwoFYXVkaXQSJi5jb20uc2JldmlzaW9uLmxha2UuYXVkaXQuQXVkaXRN",
            "ZXNzYWdlGiYuY29tLnNiZXZpc2lvbi5sYWtlLmF1ZGl0LkF1ZGl0TWVzc2Fn",
            "ZSgBMAESXAoDZ2V0EisuY29tLnNiZXZpc2lvbi5sYWtlLmF1ZGl0LkF1ZGl0",
            "UGFyYW1NZXNzYWdlGiYuY29tLnNiZXZpc2lvbi5sYWtlLmF1ZGl0LkF1ZGl0",
            "TWVzc2FnZTABQhhQAaoCE1NCRS5HcnBjLkxha2UuQXVkaXRiBnByb3RvMw=="));
      // The empty array means the descriptor depends on no other proto files. The three message
      // entries and each property-name array must follow the declaration order in the descriptor;
      // for example, AuditMessage lists 20 names ending in Metadata. The null enum slots mean
      // there are no enums. The single null nested-type slot for AuditMessage and
      // AuditParamMessage means their one nested message has no CLR class of its own.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lake.Audit.AuditMessage), global::BELBEDOR.Grpc.Lake.Audit.AuditMessage.Parser, new[]{ "AuditId", "AuditLevel", "TrackingId", "Operation", "Intent", "Status", "Code", "Cause", "Ordinal", "Origin", "Waypoint", "Destination", "FullyQualifiedName", "Channel", "Locator", "CorrelationId", "Username", "Remarks", "TimeStamp", "Metadata" }, null, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lake.Audit.AuditParamMessage), global::BELBEDOR.Grpc.Lake.Audit.AuditParamMessage.Parser, new[]{ "TrackingId", "Channel", "CommitId", "Superprint", "Various" }, null, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lake.Audit.ObjectBuf), global::BELBEDOR.Grpc.Lake.Audit.ObjectBuf.Parser, new[]{ "Type", "Value" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
