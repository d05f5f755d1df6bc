#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace BELBEDOR.Grpc.Lifecycle
{

  /// <summary>Holder for reflection information generated from com/prirevex/lifecycle/grpc/lifecycle_service.proto</summary>
  public static partial class LifecycleServiceReflection
  {
    /// <summary>
    /// Set only in the static constructor. Callers never see it as null, because the runtime runs
    /// the static constructor before the first access to any static member of this class.
    /// </summary>
    static pbr::FileDescriptor descriptor;
    /// <summary>
    /// Other protobuf types can read this property to look up the file's definitions by name, and
    /// every read returns the same shared instance.
    /// </summary>
    public static pbr::FileDescriptor Descriptor
    {
      // The getter builds nothing lazily: all the work is already done by the time it can run.
      get
      {
        // Returns the cached descriptor as it is, so callers must not expect a fresh object on
        // each read.
        return descriptor;
      }
    }

    /// <summary>
    /// The runtime runs this constructor once, and other threads wait for it to finish. If decoding
    /// or linking throws, the class is left unusable, and every later access raises
    /// TypeInitializationException.
    /// </summary>
    static LifecycleServiceReflection()
    {
      // The string pieces are joined in order with no separators, and the joined text is decoded
      // as Base64 into a serialized file descriptor. Editing, dropping or reordering a piece
      // corrupts the bytes: FromBase64String throws FormatException on bad characters or length,
      // and parsing can fail later in FromGeneratedCode.
      byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
        "CjRjb20vc2JldmlzaW9uL2xpZmVjeWNsZS9ncnBjL2xpZmVjeWNsZV9zZXJ2",
        "aWNlLnByb3RvEhxjb20uc2JldmlzaW9uLmxpZmVjeWNsZS5ncnBjGixjb20v",
        "c2JldmlzaW9uL2xpZmVjeWNsZS9ncnBjL2xpZmVjeWNsZS5wcm90bxozY29t",
        "L3NiZXZpc2lvbi9jb21tb24vZ3JwYy9saWZlY3ljbGVfcmVmZXJlbmNlLnBy",
        "b3RvGhtnb29nbGUvcHJvdG9idWYvZW1wdHkucHJvdG8aJGNvbS9zYmV2aXNp",
        "b24vbW9kZWwvZ3JwYy9tb2RlbC5wcm90bzKeBQoQUGFydGl0aW9uU2Vydmlj",
        "ZRJkCgZjcmVhdGUSLC5jb20uc2JldmlzaW9uLmxpZmVjeWNsZS5ncnBjLlBh",
        "cnRpdGlvblByb3RvGiwuY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5Q",
        "YXJ0aXRpb25Qcm90bxJkCgZ1cGRhdGUSLC5jb20uc2JldmlzaW9uLmxpZmVj",
        "eWNsZS5ncnBjLlBhcnRpdGlvblByb3RvGiwuY29tLnNiZXZpc2lvbi5saWZl",
        "Y3ljbGUuZ3JwYy5QYXJ0aXRpb25Qcm90bxJpCgRmaW5kEjMuY29tLnNiZXZp",
        "c2lvbi5saWZlY3ljbGUuZ3JwYy5QYXJ0aXRpb25SZXF1ZXN0UHJvdG8aLC5j",
        "b20uc2JldmlzaW9uLmxpZmVjeWNsZS5ncnBjLlBhcnRpdGlvblByb3RvEnEK",
        "CmZpbmRCeU5hbWUSMy5jb20uc2JldmlzaW9uLmxpZmVjeWNsZS5ncnBjLlBh",
        "cnRpdGlvblJlcXVlc3RQcm90bxosLmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xl",
        "LmdycGMuUGFydGl0aW9uUHJvdG8wARJuCgdmaW5kQWxsEjMuY29tLnNiZXZp",
        "c2lvbi5saWZlY3ljbGUuZ3JwYy5QYXJ0aXRpb25SZXF1ZXN0UHJvdG8aLC5j",
        "b20uc2JldmlzaW9uLmxpZmVjeWNsZS5ncnBjLlBhcnRpdGlvblByb3RvMAES",
        "cAoGZGVsZXRlEjMuY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5QYXJ0",
        "aXRpb25SZXF1ZXN0UHJvdG8aMS5jb20uc2JldmlzaW9uLmxpZmVjeWNsZS5n",
        "cnBjLkRlbGV0ZVJlc3BvbnNlUHJvdG8y7QgKEEVudGl0eVNldFNlcnZpY2US",
        "ZAoGY3JlYXRlEiwuY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5FbnRp",
        "dHlTZXRQcm90bxosLmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xlLmdycGMuRW50",
        "aXR5U2V0UHJvdG8SZAoGdXBkYXRlEiwuY29tLnNiZXZpc2lvbi5saWZlY3lj",
        "bGUuZ3JwYy5FbnRpdHlTZXRQcm90bxosLmNvbS5zYmV2aXNpb24ubGlmZWN5",
        "Y2xlLmdycGMuRW50aXR5U2V0UHJvdG8SaQoEZmluZBIzLmNvbS5zYmV2aXNp",
        "b24ubGlmZWN5Y2xlLmdycGMuRW50aXR5U2V0UmVxdWVzdFByb3RvGiwuY29t",
        "LnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5FbnRpdHlTZXRQcm90bxJxCgpm",
        "aW5kQnlOYW1lEjMuY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5FbnRp",
        "dHlTZXRSZXF1ZXN0UHJvdG8aLC5jb20uc2JldmlzaW9uLmxpZmVjeWNsZS5n",
        "cnBjLkVudGl0eVNldFByb3RvMAESbgoHZmluZEFsbBIzLmNvbS5zYmV2aXNp",
        "b24ubGlmZWN5Y2xlLmdycGMuRW50aXR5U2V0UmVxdWVzdFByb3RvGiwuY29t",
        "LnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5FbnRpdHlTZXRQcm90bzABEnAK",
        "BmRlbGV0ZRIzLmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xlLmdycGMuRW50aXR5",
        "U2V0UmVxdWVzdFByb3RvGjEuY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3Jw",
        "Yy5EZWxldGVSZXNwb25zZVByb3RvEm8KBGNvcHkSOS5jb20uc2JldmlzaW9u",
        "LmxpZmVjeWNsZS5ncnBjLkVudGl0eVNldEFjdGlvblJlcXVlc3RQcm90bxos",
        "LmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xlLmdycGMuRW50aXR5U2V0UHJvdG8S",
        "bwoIZ2V0Rm9ya3MSMy5jb20uc2JldmlzaW9uLmxpZmVjeWNsZS5ncnBjLkVu",
        "dGl0eVNldFJlcXVlc3RQcm90bxosLmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xl",
        "LmdycGMuRW50aXR5U2V0UHJvdG8wARJ3CghzZXRGb3JrcxI5LmNvbS5zYmV2",
        "aXNpb24ubGlmZWN5Y2xlLmdycGMuRW50aXR5U2V0QWN0aW9uUmVxdWVzdFBy",
        "b3RvGiwuY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5FbnRpdHlTZXRQ",
        "cm90bygBMAEScgoNZ2V0Rm9ya1BhcmVudBIzLmNvbS5zYmV2aXNpb24ubGlm",
        "ZWN5Y2xlLmdycGMuRW50aXR5U2V0UmVxdWVzdFByb3RvGiwuY29tLnNiZXZp",
        "c2lvbi5saWZlY3ljbGUuZ3JwYy5FbnRpdHlTZXRQcm90bzKYAgobQ29uZmln",
        "dXJhdGlvbkNvbnRleHRTZXJ2aWNlEn8KBGZpbmQSPi5jb20uc2JldmlzaW9u",
        "LmxpZmVjeWNsZS5ncnBjLkNvbmZpZ3VyYXRpb25Db250ZXh0UmVxdWVzdFBy",
        "b3RvGjcuY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5Db25maWd1cmF0",
        "aW9uQ29udGV4dFByb3RvEngKBHNhdmUSNy5jb20uc2JldmlzaW9uLmxpZmVj",
        "eWNsZS5ncnBjLkNvbmZpZ3VyYXRpb25Db250ZXh0UHJvdG8aNy5jb20uc2Jl",
        "dmlzaW9uLmxpZmVjeWNsZS5ncnBjLkNvbmZpZ3VyYXRpb25Db250ZXh0UHJv",
        "dG8yqwgKEExpZmVjeWNsZVNlcnZpY2USZAoGY3JlYXRlEiwuY29tLnNiZXZp",
        "c2lvbi5saWZlY3ljbGUuZ3JwYy5MaWZlY3ljbGVQcm90bxosLmNvbS5zYmV2",
        "aXNpb24ubGlmZWN5Y2xlLmdycGMuTGlmZWN5Y2xlUHJvdG8SZAoGdXBkYXRl",
        "EiwuY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5MaWZlY3ljbGVQcm90",
        "bxosLmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xlLmdycGMuTGlmZWN5Y2xlUHJv",
        "dG8SUQoHc2F2ZUFsbBIsLmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xlLmdycGMu",
        "TGlmZWN5Y2xlUHJvdG8aFi5nb29nbGUucHJvdG9idWYuRW1wdHkoARJoCgRm",
        "aW5kEjIuY29tLnNiZXZpc2lvbi5jb21tb24uZ3JwYy5MaWZlY3ljbGVSZWZl",
        "cmVuY2VQcm90bxosLmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xlLmdycGMuTGlm",
        "ZWN5Y2xlUHJvdG8SbQoHZmluZEFsbBIyLmNvbS5zYmV2aXNpb24uY29tbW9u",
        "LmdycGMuTGlmZWN5Y2xlUmVmZXJlbmNlUHJvdG8aLC5jb20uc2JldmlzaW9u",
        "LmxpZmVjeWNsZS5ncnBjLkxpZmVjeWNsZVByb3RvMAESdAoOZmluZEFsbFdv",
        "cmtpbmcSMi5jb20uc2JldmlzaW9uLmNvbW1vbi5ncnBjLkxpZmVjeWNsZVJl",
        "ZmVyZW5jZVByb3RvGiwuY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5M",
        "aWZlY3ljbGVQcm90bzABEm8KBmRlbGV0ZRIyLmNvbS5zYmV2aXNpb24uY29t",
        "bW9uLmdycGMuTGlmZWN5Y2xlUmVmZXJlbmNlUHJvdG8aMS5jb20uc2Jldmlz",
        "aW9uLmxpZmVjeWNsZS5ncnBjLkRlbGV0ZVJlc3BvbnNlUHJvdG8ScAoHYXJj",
        "aGl2ZRIyLmNvbS5zYmV2aXNpb24uY29tbW9uLmdycGMuTGlmZWN5Y2xlUmVm",
        "ZXJlbmNlUHJvdG8aMS5jb20uc2JldmlzaW9uLmxpZmVjeWNsZS5ncnBjLkRl",
        "bGV0ZVJlc3BvbnNlUHJvdG8SSgoKYXJjaGl2ZUFsbBIkLmNvbS5zYmV2aXNp",
        "b24ubGlmZWN5Y2xlLmdycGMuRlFOU2V0GhYuZ29vZ2xlLnByb3RvYnVmLkVt",
        "cHR5EnoKFmFwcGx5UGVuZGluZ09wZXJhdGlvbnMSMi5jb20uc2JldmlzaW9u",
        "LmNvbW1vbi5ncnBjLkxpZmVjeWNsZVJlZmVyZW5jZVByb3RvGiwuY29tLnNi",
        "ZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5MaWZlY3ljbGVQcm90b0IXUAGqAhJT",
        "QkUuR3JwYy5MaWZlY3ljbGViBnByb3RvMw=="));
      // FromGeneratedCode parses the bytes and resolves type references against the dependency
      // array. That array must line up with the imports recorded in the bytes, in both count and
      // order. The three nulls in GeneratedClrTypeInfo mean no CLR message, enum or extension
      // types are bound to this file's descriptor.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::BELBEDOR.Grpc.Lifecycle.LifecycleReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.EmptyReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Model.ModelReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, null));
    }

  }
}

#endregion Designer generated code
