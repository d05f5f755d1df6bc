/*
 * Declares the protobuf enum of subscription kinds, each member carrying its proto name via
 * OriginalName.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BELBEDOR.Grpc.Lifecycle.Subscription {

  #region Enums
  /// <summary>
  /// Lifecycle, at 0, is what an unset subscription type field reads as.
  /// </summary>
  public enum SubscriptionTypeProto {
    [pbr::OriginalName("LIFECYCLE")] Lifecycle = 0,
    [pbr::OriginalName("ENTITY_SET")] EntitySet = 1,
    [pbr::OriginalName("ORIGIN")] Origin = 2,
    [pbr::OriginalName("COPY")] Copy = 3,
  }

  #endregion

}

#endregion Designer generated code
