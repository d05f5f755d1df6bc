#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BELBEDOR.Grpc.Lifecycle.Model {

  #region Enums
  /// <summary>
  /// The direction of a `RelationshipDefinition`.
  ///
  /// Values:
  /// `INBOUND` - A relationship where the containing `EntityDefinition` is the target of the relationship, and the other entity is the source.
  /// `OUTBOUND` - A relationship where the containing `EntityDefinition` is the source of the relationship, and the other entity is the target.
  /// </summary>
  public enum RelationshipDirection {
    /// <summary>
    /// Inbound is zero, so a direction that was never set decodes as Inbound and cannot be told
    /// apart from an explicit Inbound.
    /// </summary>
    [pbr::OriginalName("INBOUND")] Inbound = 0,
    [pbr::OriginalName("OUTBOUND")] Outbound = 1,
  }

  #endregion

}

#endregion Designer generated code
