/*
 * Declares the protobuf enum of relation kinds, mapping each C# member to its proto name through
 * OriginalName.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BELBEDOR.Grpc.Lifecycle.Common {

  #region Enums
  /// <summary>
  /// Association is the proto3 default value, so an unset relation type field reads back as
  /// Association, not as Empty.
  /// </summary>
  public enum RelationTypeProto {
    [pbr::OriginalName("ASSOCIATION")] Association = 0,
    [pbr::OriginalName("COMPOSITION")] Composition = 1,
    [pbr::OriginalName("AGGREGATION")] Aggregation = 2,
    [pbr::OriginalName("AGGREGATE_ASSOCIATION")] AggregateAssociation = 3,
    [pbr::OriginalName("EMPTY")] Empty = 4,
  }

  #endregion

}

#endregion Designer generated code
