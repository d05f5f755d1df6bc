#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BELBEDOR.Grpc.Lifecycle.Common {

  #region Enums
  /// <summary>
  /// An enumeration of the valid sources of a specification element.
  ///
  /// Values:
  /// LOCAL - The element was defined within the specification
  /// INHERITED - The element was inherited from another specification
  /// OVERRIDE - The element was inherited but overridden in the specification
  /// IGNORED - The element was inherited but consciously ignored in the specification.
  /// </summary>
  public enum SpecificationSourceProto {
    /// <summary>
    /// Local is zero, so an element with no source set reads as locally defined. Override and
    /// Ignored both still describe inherited elements, and Inherited is the unchanged case.
    /// </summary>
    [pbr::OriginalName("LOCAL")] Local = 0,
    [pbr::OriginalName("INHERITED")] Inherited = 1,
    [pbr::OriginalName("OVERRIDE")] Override = 2,
    [pbr::OriginalName("IGNORED")] Ignored = 3,
  }

  #endregion

}

#endregion Designer generated code
