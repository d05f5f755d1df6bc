#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BELBEDOR.Grpc.Lifecycle.Common {

  #region Enums
  /// <summary>
  ///UML Specification:
  ///Type: enumeration of ValidationSeverity
  ///Definition: Valid severity types of lifecycle validation rules.
  ///    ERROR: A lifecycle rule that violates corporate control
  ///    WARNING:  A lifecycle rule that violates corporate best practices
  ///    INFO: A lifecycle rule that that should be considered during lifecycle design
  /// </summary>
  public enum ValidationSeverityProto {
    /// <summary>
    /// Error is zero, so a rule with no severity set decodes as the strictest level. Numbers rise
    /// as severity falls, so any comparison by number runs backwards.
    /// </summary>
    [pbr::OriginalName("ERROR")] Error = 0,
    [pbr::OriginalName("WARNING")] Warning = 1,
    [pbr::OriginalName("INFO")] Info = 2,
  }

  #endregion

}

#endregion Designer generated code
