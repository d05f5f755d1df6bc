/*
 * Builds the protobuf file descriptor for the channel message types and exposes it for
 * reflection-based tooling. The static constructor decodes an embedded base64 blob into descriptor
 * bytes and links it to the Timestamp descriptor it depends on. It then binds the ClientType enum
 * and the four message classes, each with its parser and property names. The runtime runs that
 * constructor before the first access to Descriptor, so the property never returns an unset field.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.Prirevex.Channel.Grpc {

  public static partial class ChannelReflection {

    #region Descriptor
    /// <summary>
    /// Returns the same descriptor instance on every call, so callers can compare it by reference.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once, inside the static constructor, and not written anywhere else in this class.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// If this constructor throws, the runtime wraps the error in a TypeInitializationException,
    /// and every later use of ChannelReflection fails the same way.
    /// </summary>
    static ChannelReflection() {
      // The pieces are joined before decoding, so a single damaged piece makes FromBase64String
      // throw during type initialization.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cihjb20vc2JldmlzaW9uL2NoYW5uZWwvZ3JwYy9jaGFubmVsLnByb3RvEhpj",
            "b20uc2JldmlzaW9uLmNoYW5uZWwuZ3JwYxofZ29vZ2xlL3Byb3RvYnVmL3Rp",
            "bWVzdGFtcC5wcm90byLLBgoMQ2hhbm5lbFByb3RvEhIKBG5hbWUYASABKAlS",
            "BG5hbWUSIQoMZGlzcGxheV9uYW1lGAIgASgJUgtkaXNwbGF5TmFtZRIgCgtk",
            "ZXNjcmlwdGlvbhgDIAEoCVILZGVzY3JpcHRpb24SNAoHY3JlYXRlZBgEIAEo",
            "CzIaLmdvb2dsZS5wcm90b2J1Zi5UaW1lc3RhbXBSB2NyZWF0ZWQSHQoKY3Jl",
            "YXRlZF9ieRgFIAEoCVIJY3JlYXRlZEJ5EjYKCG1vZGlmaWVkGAYgASgLMhou",
            "Z29vZ2xlLnByb3RvYnVmLlRpbWVzdGFtcFIIbW9kaWZpZWQSHwoLbW9kaWZp",
            "ZWRfYnkYByABKAlSCm1vZGlmaWVkQnkSDgoCaWQYCCABKAlSAmlkEhwKCXBh",
            "cnRpdGlvbhgJIAEoCVIJcGFydGl0aW9uEh0KCmVudGl0eV9zZXQYCiABKAlS",
            "CWVudGl0eVNldBIfCgtkYXRhX3NvdXJjZRgLIAEoCVIKZGF0YVNvdXJjZRIS",
            "CgR0eXBlGAwgASgJUgR0eXBlEncKFWNvbm5lY3Rpb25fcHJvcGVydGllcxgN",
            "IAMoCzJCLmNvbS5zYmV2aXNpb24uY2hhbm5lbC5ncnBjLkNoYW5uZWxQcm90",
            "by5Db25uZWN0aW9uUHJvcGVydGllc0VudHJ5UhRjb25uZWN0aW9uUHJvcGVy",
            "dGllcxIoChBkYXRhX3NvdXJjZV90eXBlGA4gASgJUg5kYXRhU291cmNlVHlw",
            "ZRIwChRleHRlcm5hbF9wcm9qZWN0X3VybBgPIAEoCVISZXh0ZXJuYWxQcm9q",
            "ZWN0VXJsEhoKCGFyY2hpdmVkGBAgASgIUghhcmNoaXZlZBJGCgpjbGllbnRU",
            "eXBlGBEgASgOMiYuY29tLnNiZXZpc2lvbi5jaGFubmVsLmdycGMuQ2xpZW50",
            "VHlwZVIKY2xpZW50VHlwZRp5ChlDb25uZWN0aW9uUHJvcGVydGllc0VudHJ5",
            "EhAKA2tleRgBIAEoCVIDa2V5EkYKBXZhbHVlGAIgASgLMjAuY29tLnNiZXZp",
            "c2lvbi5jaGFubmVsLmdycGMuQ2hhbm5lbFByb3BlcnR5UHJvdG9SBXZhbHVl",
            "OgI4ASKxAQoTQ2hhbm5lbFJlcXVlc3RQcm90bxISCgRuYW1lGAEgASgJUgRu",
            "YW1lEh8KC2RhdGFfc291cmNlGAIgASgJUgpkYXRhU291cmNlEhwKCXBhcnRp",
            "dGlvbhgFIAEoCVIJcGFydGl0aW9uEh0KCmVudGl0eV9zZXQYCCABKAlSCWVu",
            "dGl0eVNldBIoChBkYXRhX3NvdXJjZV90eXBlGAsgASgJUg5kYXRhU291cmNl",
            "VHlwZSIvChNEZWxldGVSZXNwb25zZVByb3RvEhgKB3N1Y2Nlc3MYASABKAhS",
            "B3N1Y2Nlc3MiLAoUQ2hhbm5lbFByb3BlcnR5UHJvdG8SFAoFdmFsdWUYASAD",
            "KAlSBXZhbHVlKi4KCkNsaWVudFR5cGUSCwoHVU5LTk9XThAAEgkKBVRISUNL",
            "EAESCAoEVEhJThACQgJQAWIGcHJvdG8z"));
      // Property names are matched to descriptor fields by position, so ChannelProto's seventeen
      // names and ChannelRequestProto's five must stay in field order. ChannelProto's final array
      // holds one null entry, which stands for one nested type that has no CLR class of its own.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Com.Prirevex.Channel.Grpc.ClientType), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Prirevex.Channel.Grpc.ChannelProto), global::Com.Prirevex.Channel.Grpc.ChannelProto.Parser, new[]{ "Name", "DisplayName", "Description", "Created", "CreatedBy", "Modified", "ModifiedBy", "Id", "Partition", "EntitySet", "DataSource", "Type", "ConnectionProperties", "DataSourceType", "ExternalProjectUrl", "Archived", "ClientType" }, null, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Prirevex.Channel.Grpc.ChannelRequestProto), global::Com.Prirevex.Channel.Grpc.ChannelRequestProto.Parser, new[]{ "Name", "DataSource", "Partition", "EntitySet", "DataSourceType" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Prirevex.Channel.Grpc.DeleteResponseProto), global::Com.Prirevex.Channel.Grpc.DeleteResponseProto.Parser, new[]{ "Success" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.Prirevex.Channel.Grpc.ChannelPropertyProto), global::Com.Prirevex.Channel.Grpc.ChannelPropertyProto.Parser, new[]{ "Value" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
