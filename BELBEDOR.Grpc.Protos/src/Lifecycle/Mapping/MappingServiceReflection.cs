#pragma warning disable 0414, 1591
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;

namespace BELBEDOR.Grpc.Lifecycle.Mapping {
  /// <summary>
  /// Holder for reflection information generated from mapping_service.proto
  /// </summary>
  public static class MappingServiceReflection {
    #region Descriptor
    /// <summary>
    /// Assigned only by the static constructor and never reassigned, so every reader gets the same
    /// descriptor instance.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The first read triggers the static constructor, which the CLR runs once while holding back
    /// other threads, so this never returns the field before it is set.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    
    /// <summary>
    /// If building the descriptor throws here, the CLR wraps the error in a
    /// TypeInitializationException, and every later access to this class fails the same way.
    /// </summary>
    static MappingServiceReflection() {
      // FromGeneratedCode parses the decoded bytes as a FileDescriptorProto and cross-links them
      // with the dependency array, whose entries must match, in order, the imports recorded in the
      // bytes; otherwise validation throws. The three nulls passed to GeneratedClrTypeInfo attach
      // no generated enum, extension or message CLR types to this file.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(
          global::System.Convert.FromBase64String(
              "CjBjb20vc2JldmlzaW9uL21hcHBpbmcvZ3JwYy9tYXBwaW5nX3NlcnZpY2Uu" +
              "cHJvdG8SGmNvbS5zYmV2aXNpb24ubWFwcGluZy5ncnBjGhtnb29nbGUvcHJv" +
              "dG9idWYvZW1wdHkucHJvdG8aLGNvbS9zYmV2aXNpb24vbGlmZWN5Y2xlL2dy" +
              "cGMvbGlmZWN5Y2xlLnByb3RvGihjb20vc2JldmlzaW9uL21hcHBpbmcvZ3Jw" +
              "Yy9tYXBwaW5nLnByb3RvGipjb20vc2JldmlzaW9uL2NoYW5nZS9ncnBjL2Nv" +
              "bXBhcmlzb24ucHJvdG8aM2NvbS9zYmV2aXNpb24vY29tbW9uL2dycGMvbGlm" +
              "ZWN5Y2xlX3JlZmVyZW5jZS5wcm90bzLPDAoOTWFwcGluZ1NlcnZpY2USYgoE" +
              "c2F2ZRIsLmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xlLmdycGMuTGlmZWN5Y2xl" +
              "UHJvdG8aLC5jb20uc2JldmlzaW9uLmxpZmVjeWNsZS5ncnBjLkxpZmVjeWNs" +
              "ZVByb3RvEmQKBm1vZGlmeRIsLmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xlLmdy" +
              "cGMuTGlmZWN5Y2xlUHJvdG8aLC5jb20uc2JldmlzaW9uLmxpZmVjeWNsZS5n" +
              "cnBjLkxpZmVjeWNsZVByb3RvElEKB3NhdmVBbGwSLC5jb20uc2JldmlzaW9u" +
              "LmxpZmVjeWNsZS5ncnBjLkxpZmVjeWNsZVByb3RvGhYuZ29vZ2xlLnByb3Rv" +
              "YnVmLkVtcHR5KAESaAoEZmluZBIyLmNvbS5zYmV2aXNpb24uY29tbW9uLmdy" +
              "cGMuTGlmZWN5Y2xlUmVmZXJlbmNlUHJvdG8aLC5jb20uc2JldmlzaW9uLmxp" +
              "ZmVjeWNsZS5ncnBjLkxpZmVjeWNsZVByb3RvEnAKCmZpbmRCeU5hbWUSMi5j" +
              "b20uc2JldmlzaW9uLmNvbW1vbi5ncnBjLkxpZmVjeWNsZVJlZmVyZW5jZVBy" +
              "b3RvGiwuY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5MaWZlY3ljbGVQ" +
              "cm90bzABEm0KB2ZpbmRBbGwSMi5jb20uc2JldmlzaW9uLmNvbW1vbi5ncnBj" +
              "LkxpZmVjeWNsZVJlZmVyZW5jZVByb3RvGiwuY29tLnNiZXZpc2lvbi5saWZl" +
              "Y3ljbGUuZ3JwYy5MaWZlY3ljbGVQcm90bzABEnsKEGZpbmRBbGxCeVNvdXJj" +
              "ZXMSNy5jb20uc2JldmlzaW9uLm1hcHBpbmcuZ3JwYy5GaW5kQWxsQnlTb3Vy" +
              "Y2VSZXF1ZXN0UHJvdG8aLC5jb20uc2JldmlzaW9uLmxpZmVjeWNsZS5ncnBj" +
              "LkxpZmVjeWNsZVByb3RvMAESdQoPZmluZEFsbFZlcnNpb25zEjIuY29tLnNi" +
              "ZXZpc2lvbi5jb21tb24uZ3JwYy5MaWZlY3ljbGVSZWZlcmVuY2VQcm90bxos" +
              "LmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xlLmdycGMuTGlmZWN5Y2xlUHJvdG8w" +
              "ARJVCgdhcmNoaXZlEjIuY29tLnNiZXZpc2lvbi5jb21tb24uZ3JwYy5MaWZl" +
              "Y3ljbGVSZWZlcmVuY2VQcm90bxoWLmdvb2dsZS5wcm90b2J1Zi5FbXB0eRJr" +
              "CgZkZWxldGUSLi5jb20uc2JldmlzaW9uLm1hcHBpbmcuZ3JwYy5EZWxldGVS" +
              "ZXF1ZXN0UHJvdG8aMS5jb20uc2JldmlzaW9uLmxpZmVjeWNsZS5ncnBjLkRl" +
              "bGV0ZVJlc3BvbnNlUHJvdG8SVwoJZGVsZXRlQWxsEjIuY29tLnNiZXZpc2lv" +
              "bi5jb21tb24uZ3JwYy5MaWZlY3ljbGVSZWZlcmVuY2VQcm90bxoWLmdvb2ds" +
              "ZS5wcm90b2J1Zi5FbXB0eRJgCg1jb3B5RW50aXR5U2V0EjcuY29tLnNiZXZp" +
              "c2lvbi5saWZlY3ljbGUuZ3JwYy5FbnRpdHlTZXRDb3B5UmVxdWVzdFByb3Rv" +
              "GhYuZ29vZ2xlLnByb3RvYnVmLkVtcHR5En0KDnVwZGF0ZVJlYWRPbmx5Ej0u" +
              "Y29tLnNiZXZpc2lvbi5tYXBwaW5nLmdycGMuTWFwcGluZ1JlYWRPbmx5VXBk" +
              "YXRlUmVxdWVzdFByb3RvGiwuY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3Jw" +
              "Yy5MaWZlY3ljbGVQcm90bxJWCgVhcHBseRIzLmNvbS5zYmV2aXNpb24uY2hh" +
              "bmdlLmdycGMuTGlmZWN5Y2xlQ29tcGFyaXNvblByb3RvGhYuZ29vZ2xlLnBy" +
              "b3RvYnVmLkVtcHR5KAESigEKE2dlbmVyYXRlQnlFbnRpdHlTZXQSPC5jb20u" +
              "c2JldmlzaW9uLmxpZmVjeWNsZS5ncnBjLkVudGl0eVNldENoYW5nZVNldFJl" +
              "cXVlc3RQcm90bxozLmNvbS5zYmV2aXNpb24uY2hhbmdlLmdycGMuTGlmZWN5" +
              "Y2xlQ29tcGFyaXNvblByb3RvMAFCH1ABqgIaU0JFLkdycGMuTGlmZWN5Y2xl" +
              "Lk1hcHBpbmdiBnByb3RvMw=="), new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.EmptyReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.LifecycleReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Mapping.MappingReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Change.ComparisonReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, null));
    }
    #endregion
    
  }
}

#endregion Designer generated code
