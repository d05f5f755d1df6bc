/*
 * Declares the protobuf enum of value formats, tagging each C# member with its proto name for
 * reflection and JSON.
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
  /// Numbers step by 20, so Boolean is 0 and Timestamp 140; only the number travels on the wire,
  /// and Boolean doubles as the unset default.
  /// </summary>
  public enum ValueFormat {
    [pbr::OriginalName("BOOLEAN")] Boolean = 0,
    [pbr::OriginalName("STRING")] String = 20,
    [pbr::OriginalName("INTEGER")] Integer = 40,
    [pbr::OriginalName("FLOAT")] Float = 60,
    [pbr::OriginalName("ARRAY")] Array = 80,
    [pbr::OriginalName("JSON")] Json = 100,
    [pbr::OriginalName("BASE64")] Base64 = 120,
    [pbr::OriginalName("TIMESTAMP")] Timestamp = 140,
  }

  #endregion

}

#endregion Designer generated code
