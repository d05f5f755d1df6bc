using
System.Collections.Generic;
namespace
 BELBEDOR.Core.Dto {

// NOTE - START
// namespace dm.dto;
// type Value as dto:
// where
// kind is enum {
//	Boolean is boolean, default false;
//	String is string, default "";
//	Integer is integer, default 0;
//	Float is float, default 0.0;
//	Timestamp is timestamp, default 0;
//	Array is array, default [];
//	Json is json, default "{}";
// }
// default value is Value.Factory.withKind(ValueFormat.String);
public enum ValueFormat
{
	/// <summary>
	/// Unrecognized comes first, so a zero value reads as Unrecognized rather than String.
	/// </summary>
	Unrecognized,
	Boolean,
	String,
	Integer,
	Float,
	Timestamp,
	Array,
	Json,
	/// <summary>
	/// Base64 is not listed among the kinds in the note above.
	/// </summary>
	Base64
}
// NOTE - END
}
