#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BELBEDOR.Grpc.Service {

  /// <summary>Holder for reflection information.</summary>
  public static class GatewayReflection {
    #region Descriptor

    /// <summary>Generated descriptor data</summary>
    private static pbr::FileDescriptor descriptor;
    /// <summary>
    /// Gives reflection access to the whole file's message and service definitions; the message
    /// classes' own descriptors are looked up from this one object.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      // No work happens here, because the type initializer has already assigned the field before
      // any static member can be read; if that initializer threw, every access rethrows
      // TypeInitializationException instead of returning null.
      get { return descriptor; }
    }

    /// <summary>
    /// The runtime runs this once, before the first access to Descriptor, and blocks other threads
    /// until it finishes, so concurrent first reads all see the same descriptor instance.
    /// </summary>
    static GatewayReflection() {
      // The bytes form a serialized descriptor of the file's messages and services; a malformed
      // string makes FromBase64String throw FormatException, which leaves the whole class unusable
      // for the life of the process.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          "Cixjb20vc2JldmlzaW9uL2ludGVyY2hhbmdlL2dycGMvZ2F0ZXdheS5wcm90" + 
          "bxIeY29tLnNiZXZpc2lvbi5pbnRlcmNoYW5nZS5ncnBjGjJjb20vc2Jldmlz" + 
          "aW9uL2ludGVyY2hhbmdlL2dycGMvZXh0ZXJuYWxfaXRlbS5wcm90bxorY29t" + 
          "L3NiZXZpc2lvbi9pbnRlcmNoYW5nZS9ncnBjL2F0dGFjaC5wcm90byLEBAoN" + 
          "VGlja2V0TWVzc2FnZRIfCgt0cmFja2luZ19pZBgKIAEoCVIKdHJhY2tpbmdJ" + 
          "ZBIbCgljb21taXRfaWQYFCABKAlSCGNvbW1pdElkEhYKBnN0YXR1cxgeIAEo" + 
          "CVIGc3RhdHVzEhgKB2NoYW5uZWwYKCABKAlSB2NoYW5uZWwSGgoId2F5cG9p" + 
          "bnQYMiABKAlSCHdheXBvaW50EhgKB3N1YmplY3QYPCABKAlSB3N1YmplY3QS" + 
          "GAoHcmVtYXJrcxhGIAEoCVIHcmVtYXJrcxIWCgZpbnRlbnQYUCABKAlSBmlu" + 
          "dGVudBJLCgRpbmZvGFogAygLMjcuY29tLnNiZXZpc2lvbi5pbnRlcmNoYW5n" + 
          "ZS5ncnBjLlRpY2tldE1lc3NhZ2UuSW5mb0VudHJ5UgRpbmZvEk4KBWhpbnRz" + 
          "GG4gAygLMjguY29tLnNiZXZpc2lvbi5pbnRlcmNoYW5nZS5ncnBjLlRpY2tl" + 
          "dE1lc3NhZ2UuSGludHNFbnRyeVIFaGludHMSSwoIYm9va21hcmsYeCABKAsy" + 
          "Ly5jb20uc2JldmlzaW9uLmludGVyY2hhbmdlLmdycGMuQm9va21hcmtNZXNz" + 
          "YWdlUghib29rbWFyaxo3CglJbmZvRW50cnkSEAoDa2V5GAEgASgJUgNrZXkS" + 
          "FAoFdmFsdWUYAiABKAlSBXZhbHVlOgI4ARo4CgpIaW50c0VudHJ5EhAKA2tl" + 
          "eRgBIAEoCVIDa2V5EhQKBXZhbHVlGAIgASgJUgV2YWx1ZToCOAEikgMKGkV4" + 
          "dGVybmFsSXRlbUNsaWVudEVudmVsb3BlEiAKC2ZpbmdlcnByaW50GAogASgJ" + 
          "UgtmaW5nZXJwcmludBIlCg5jb3JyZWxhdGlvbl9pZBgeIAEoCVINY29ycmVs" + 
          "YXRpb25JZBIfCgtzZXF1ZW5jZV9ubxgyIAEoCVIKc2VxdWVuY2VObxJhChFl" + 
          "eHRlcm5hbF9pdGVtX2JpbhhGIAEoCzIzLmNvbS5zYmV2aXNpb24uaW50ZXJj" + 
          "aGFuZ2UuZ3JwYy5FeHRlcm5hbEl0ZW1Qcm90b1Y1SABSD2V4dGVybmFsSXRl" + 
          "bUJpbhJmChRleHRlcm5hbF9pdGVtX2Jpbl92NhhJIAEoCzIzLmNvbS5zYmV2" + 
          "aXNpb24uaW50ZXJjaGFuZ2UuZ3JwYy5FeHRlcm5hbEl0ZW1Qcm90b1Y2SABS" + 
          "EWV4dGVybmFsSXRlbUJpblY2Ei4KEmV4dGVybmFsX2l0ZW1fdGV4dBhaIAEo" + 
          "CUgAUhBleHRlcm5hbEl0ZW1UZXh0Qg8KDWV4dGVybmFsX2l0ZW0i0wMKGkV4" + 
          "dGVybmFsSXRlbVNlcnZlckVudmVsb3BlEiAKC2ZpbmdlcnByaW50GAogASgJ" + 
          "UgtmaW5nZXJwcmludBIlCg5jb3JyZWxhdGlvbl9pZBgeIAEoCVINY29ycmVs" + 
          "YXRpb25JZBJhChBjb3JyZWxhdGlvbl90cmVlGDIgASgLMjYuY29tLnNiZXZp" + 
          "c2lvbi5pbnRlcmNoYW5nZS5ncnBjLkNvcnJlbGF0aW9uVHJlZU1lc3NhZ2VS" + 
          "D2NvcnJlbGF0aW9uVHJlZRJhChFleHRlcm5hbF9pdGVtX2JpbhhGIAEoCzIz" + 
          "LmNvbS5zYmV2aXNpb24uaW50ZXJjaGFuZ2UuZ3JwYy5FeHRlcm5hbEl0ZW1Q" + 
          "cm90b1Y1SABSD2V4dGVybmFsSXRlbUJpbhJmChRleHRlcm5hbF9pdGVtX2Jp" + 
          "bl92NhhJIAEoCzIzLmNvbS5zYmV2aXNpb24uaW50ZXJjaGFuZ2UuZ3JwYy5F" + 
          "eHRlcm5hbEl0ZW1Qcm90b1Y2SABSEWV4dGVybmFsSXRlbUJpblY2Ei4KEmV4" + 
          "dGVybmFsX2l0ZW1fdGV4dBhaIAEoCUgAUhBleHRlcm5hbEl0ZW1UZXh0Qg4K" + 
          "DGV4dGVybmFsSXRlbSKJAgoVUmVmcmVzaFJlcXVlc3RNZXNzYWdlEh8KC3Ry" + 
          "YWNraW5nX2lkGAogASgJUgp0cmFja2luZ0lkEhgKB2NoYW5uZWwYHiABKAlS" + 
          "B2NoYW5uZWwSGwoJY29tbWl0X2lkGDIgASgJUghjb21taXRJZBIhCgxjb250" + 
          "ZW50X3R5cGUYRiABKAlSC2NvbnRlbnRUeXBlEiUKDmNvbnRlbnRfZm9ybWF0" + 
          "GFogASgJUg1jb250ZW50Rm9ybWF0EjQKFmNvbnRlbnRfZm9ybWF0X3ZlcnNp" + 
          "b24YXyABKAlSFGNvbnRlbnRGb3JtYXRWZXJzaW9uEhgKB3RhcmdldHMYbiAD" + 
          "KAlSB3RhcmdldHMiwQMKFkNvcnJlbGF0aW9uVHJlZU1lc3NhZ2USGAoHbG9j" + 
          "YXRvchgKIAEoCVIHbG9jYXRvchJmCgpsb2NhdG9yTWFwGB4gAygLMkYuY29t" + 
          "LnNiZXZpc2lvbi5pbnRlcmNoYW5nZS5ncnBjLkNvcnJlbGF0aW9uVHJlZU1l" + 
          "c3NhZ2UuTG9jYXRvck1hcEVudHJ5Ugpsb2NhdG9yTWFwEhYKBnBhcmVudBgy" + 
          "IAEoCVIGcGFyZW50EiUKDmNvcnJlbGF0aW9uX2lkGEYgASgJUg1jb3JyZWxh" + 
          "dGlvbklkEiUKDnF1YWxpZmllZF9uYW1lGFogASgJUg1xdWFsaWZpZWROYW1l" + 
          "EhIKBHR5cGUYbiABKAlSBHR5cGUSFwoGc3RhdHVzGIIBIAEoCVIGc3RhdHVz" + 
          "ElMKCGNoaWxkcmVuGJYBIAMoCzI2LmNvbS5zYmV2aXNpb24uaW50ZXJjaGFu" + 
          "Z2UuZ3JwYy5Db3JyZWxhdGlvblRyZWVNZXNzYWdlUghjaGlsZHJlbho9Cg9M" + 
          "b2NhdG9yTWFwRW50cnkSEAoDa2V5GAEgASgJUgNrZXkSFAoFdmFsdWUYAiAB" + 
          "KAlSBXZhbHVlOgI4ASKXAQoPQm9va21hcmtNZXNzYWdlEiMKDXN0YXJ0X3Bv" + 
          "aW50ZXIYCiABKAVSDHN0YXJ0UG9pbnRlchIhCgxzZWVrX3BvaW50ZXIYHiAB" + 
          "KAVSC3NlZWtQb2ludGVyEh8KC2VuZF9wb2ludGVyGDIgASgFUgplbmRQb2lu" + 
          "dGVyEhsKCXBhZ2Vfc2l6ZRhGIAEoBVIIcGFnZVNpemUi3wIKEUNvbm5lY3Rp" + 
          "b25NZXNzYWdlEhgKB2NoYW5uZWwYBCABKAlSB2NoYW5uZWwSFgoGc3RhdHVz" + 
          "GAggASgJUgZzdGF0dXMSVQoGcGFyYW1zGAwgAygLMj0uY29tLnNiZXZpc2lv" + 
          "bi5pbnRlcmNoYW5nZS5ncnBjLkNvbm5lY3Rpb25NZXNzYWdlLlBhcmFtc0Vu" + 
          "dHJ5UgZwYXJhbXMSHAoJcGFydGl0aW9uGBQgASgJUglwYXJ0aXRpb24SHQoK" + 
          "ZW50aXR5X3NldBgeIAEoCVIJZW50aXR5U2V0Eh8KC2RhdGFfc291cmNlGCgg" + 
          "ASgJUgpkYXRhU291cmNlEigKEGRhdGFfc291cmNlX3R5cGUYMiABKAlSDmRh" + 
          "dGFTb3VyY2VUeXBlGjkKC1BhcmFtc0VudHJ5EhAKA2tleRgBIAEoCVIDa2V5" + 
          "EhQKBXZhbHVlGAIgASgJUgV2YWx1ZToCOAEy4AkKDkdhdGV3YXlTZXJ2aWNl" + 
          "EnYKB3B1Ymxpc2gSOi5jb20uc2JldmlzaW9uLmludGVyY2hhbmdlLmdycGMu" + 
          "RXh0ZXJuYWxJdGVtQ2xpZW50RW52ZWxvcGUaLS5jb20uc2JldmlzaW9uLmlu" + 
          "dGVyY2hhbmdlLmdycGMuVGlja2V0TWVzc2FnZSgBEm8KB3JlZnJlc2gSNS5j" + 
          "b20uc2JldmlzaW9uLmludGVyY2hhbmdlLmdycGMuUmVmcmVzaFJlcXVlc3RN" + 
          "ZXNzYWdlGi0uY29tLnNiZXZpc2lvbi5pbnRlcmNoYW5nZS5ncnBjLlRpY2tl" + 
          "dE1lc3NhZ2UScgoDZ2V0Ei0uY29tLnNiZXZpc2lvbi5pbnRlcmNoYW5nZS5n" + 
          "cnBjLlRpY2tldE1lc3NhZ2UaOi5jb20uc2JldmlzaW9uLmludGVyY2hhbmdl" + 
          "LmdycGMuRXh0ZXJuYWxJdGVtU2VydmVyRW52ZWxvcGUwARJ1CgR0YWtlEi0u" + 
          "Y29tLnNiZXZpc2lvbi5pbnRlcmNoYW5nZS5ncnBjLlRpY2tldE1lc3NhZ2Ua" + 
          "Oi5jb20uc2JldmlzaW9uLmludGVyY2hhbmdlLmdycGMuRXh0ZXJuYWxJdGVt" + 
          "U2VydmVyRW52ZWxvcGUoATABEmUKBXRyYWNrEi0uY29tLnNiZXZpc2lvbi5p" + 
          "bnRlcmNoYW5nZS5ncnBjLlRpY2tldE1lc3NhZ2UaLS5jb20uc2JldmlzaW9u" + 
          "LmludGVyY2hhbmdlLmdycGMuVGlja2V0TWVzc2FnZRJlCgVmbHVzaBItLmNv" + 
          "bS5zYmV2aXNpb24uaW50ZXJjaGFuZ2UuZ3JwYy5UaWNrZXRNZXNzYWdlGi0u" + 
          "Y29tLnNiZXZpc2lvbi5pbnRlcmNoYW5nZS5ncnBjLlRpY2tldE1lc3NhZ2US" + 
          "aQoGYXR0YWNoEjIuY29tLnNiZXZpc2lvbi5pbnRlcmNoYW5nZS5ncnBjLkF0" + 
          "dGFjaFJlcXVlc3RQcm90bxorLmNvbS5zYmV2aXNpb24uaW50ZXJjaGFuZ2Uu" + 
          "Z3JwYy5BdHRhY2hQcm90bxJ3CgZzdHJlYW0SOi5jb20uc2JldmlzaW9uLmlu" + 
          "dGVyY2hhbmdlLmdycGMuRXh0ZXJuYWxJdGVtQ2xpZW50RW52ZWxvcGUaLS5j" + 
          "b20uc2JldmlzaW9uLmludGVyY2hhbmdlLmdycGMuVGlja2V0TWVzc2FnZSgB" + 
          "MAESbQoJaGFuZHNoYWtlEi0uY29tLnNiZXZpc2lvbi5pbnRlcmNoYW5nZS5n" + 
          "cnBjLlRpY2tldE1lc3NhZ2UaLS5jb20uc2JldmlzaW9uLmludGVyY2hhbmdl" + 
          "LmdycGMuVGlja2V0TWVzc2FnZSgBMAEScQoHY29ubmVjdBIxLmNvbS5zYmV2" + 
          "aXNpb24uaW50ZXJjaGFuZ2UuZ3JwYy5Db25uZWN0aW9uTWVzc2FnZRoxLmNv" + 
          "bS5zYmV2aXNpb24uaW50ZXJjaGFuZ2UuZ3JwYy5Db25uZWN0aW9uTWVzc2Fn" + 
          "ZTABEmYKBnJlcGxheRItLmNvbS5zYmV2aXNpb24uaW50ZXJjaGFuZ2UuZ3Jw" + 
          "Yy5UaWNrZXRNZXNzYWdlGi0uY29tLnNiZXZpc2lvbi5pbnRlcmNoYW5nZS5n" + 
          "cnBjLlRpY2tldE1lc3NhZ2VCFVABqgIQU0JFLkdycGMuU2VydmljZWIGcHJv" + 
          "dG8z");
      // Reading these two Descriptor properties runs the other holders' static constructors first,
      // so imported message types are already built when this file is linked; the library checks
      // this array against the imports named in the descriptor bytes and rejects a mismatch.
      pbr::FileDescriptor[] descriptorRef = new pbr::FileDescriptor[] { global::BELBEDOR.Grpc.Service.ExternalItemReflection.Descriptor, global::BELBEDOR.Grpc.Service.AttachReflection.Descriptor, };
      // The first two nulls mean the file adds no top-level enums and no extensions; the array
      // that follows must list the message classes in the same order as the messages in the
      // descriptor bytes, because the library pairs them by position. In each entry, the string
      // array names the C# properties matched position by position to the message's fields. A
      // second string array, as on both envelopes, names the oneof whose case property the class
      // exposes. A trailing array of nulls gives nested message types that have no class of their
      // own, the form the library uses for map entry types: two for TicketMessage, one each for
      // CorrelationTreeMessage and ConnectionMessage. Reordering or renaming any of these names
      // breaks reflection-based access to the matching fields.
      pbr::GeneratedClrTypeInfo generatedCodeInfo = new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
        new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Service.TicketMessage), global::BELBEDOR.Grpc.Service.TicketMessage.Parser, new[]{ "TrackingId", "CommitId", "Status", "Channel", "Waypoint", "Subject", "Remarks", "Intent", "Info", "Hints", "Bookmark" }, null, null, null, new pbr::GeneratedClrTypeInfo[] { null, null, }),
        new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Service.ExternalItemClientEnvelope), global::BELBEDOR.Grpc.Service.ExternalItemClientEnvelope.Parser, new[]{ "Fingerprint", "CorrelationId", "SequenceNo", "ExternalItemBin", "ExternalItemBinV6", "ExternalItemText" }, new[]{ "ExternalItem" }, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Service.ExternalItemServerEnvelope), global::BELBEDOR.Grpc.Service.ExternalItemServerEnvelope.Parser, new[]{ "Fingerprint", "CorrelationId", "CorrelationTree", "ExternalItemBin", "ExternalItemBinV6", "ExternalItemText" }, new[]{ "ExternalItem" }, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Service.RefreshRequestMessage), global::BELBEDOR.Grpc.Service.RefreshRequestMessage.Parser, new[]{ "TrackingId", "Channel", "CommitId", "ContentType", "ContentFormat", "ContentFormatVersion", "Targets" }, null, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Service.CorrelationTreeMessage), global::BELBEDOR.Grpc.Service.CorrelationTreeMessage.Parser, new[]{ "Locator", "LocatorMap", "Parent", "CorrelationId", "QualifiedName", "Type", "Status", "Children" }, null, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
        new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Service.BookmarkMessage), global::BELBEDOR.Grpc.Service.BookmarkMessage.Parser, new[]{ "StartPointer", "SeekPointer", "EndPointer", "PageSize" }, null, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Service.ConnectionMessage), global::BELBEDOR.Grpc.Service.ConnectionMessage.Parser, new[]{ "Channel", "Status", "Params", "Partition", "EntitySet", "DataSource", "DataSourceType" }, null, null, null, new pbr::GeneratedClrTypeInfo[] { null, })
      });
      // FromGeneratedCode parses the bytes, resolves cross-file type references against
      // descriptorRef, and attaches the CLR types and parsers from generatedCodeInfo; the field is
      // assigned only after this succeeds, so Descriptor never exposes a partly built descriptor.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData, descriptorRef, generatedCodeInfo);
    }
    #endregion
  }
}

#endregion Designer generated code
