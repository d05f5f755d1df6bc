#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace BELBEDOR.Grpc.Lifecycle {

  /// <summary>Holder for reflection information generated from com/prirevex/lifecycle/grpc/lifecycle.proto</summary>
  public static class LifecycleReflection {
    #region Descriptor
    /// <summary>File descriptor for com/prirevex/lifecycle/grpc/lifecycle.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the instance built by the static constructor. The first access to this property
      // runs that constructor to completion first, so a caller never sees the field before
      // initialisation finishes. If initialisation threw, every read rethrows
      // TypeInitializationException rather than returning null.
      get { return descriptor; }
    }
    /// <summary>
    /// Written only by the static constructor and never afterwards, so all callers and threads
    /// share this one FileDescriptor instance.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this static constructor once, before the first access to any static member.
    /// It makes other threads wait until it finishes, so the descriptor is built once without
    /// explicit locking. Reading each dependency's Descriptor in the call below triggers that
    /// class's own static initialisation first, so every dependency is complete before this file
    /// links to it.
    /// </summary>
    static LifecycleReflection() {
      // string.Concat joins the pieces in the order written, so they act as one literal and their
      // order matters. The decoded bytes are a serialized FileDescriptorProto. A malformed literal
      // makes FromBase64String throw FormatException, and that failure surfaces as
      // TypeInitializationException on this and every later use of the class.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cixjb20vc2JldmlzaW9uL2xpZmVjeWNsZS9ncnBjL2xpZmVjeWNsZS5wcm90",
            "bxIcY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYxozY29tL3NiZXZpc2lv",
            "bi9jb21tb24vZ3JwYy9saWZlY3ljbGVfcmVmZXJlbmNlLnByb3RvGh9nb29n",
            "bGUvcHJvdG9idWYvdGltZXN0YW1wLnByb3RvGiljb20vc2JldmlzaW9uL2Ns",
            "YXp6L2dycGMvY2xhenpfYm9keS5wcm90bxokY29tL3NiZXZpc2lvbi9tb2Rl",
            "bC9ncnBjL21vZGVsLnByb3RvGihjb20vc2JldmlzaW9uL21hcHBpbmcvZ3Jw",
            "Yy9tYXBwaW5nLnByb3RvIsADCg5QYXJ0aXRpb25Qcm90bxIOCgJpZBgBIAEo",
            "CVICaWQSEgoEbmFtZRgCIAEoCVIEbmFtZRIgCgtkZXNjcmlwdGlvbhgDIAEo",
            "CVILZGVzY3JpcHRpb24SNAoHY3JlYXRlZBgEIAEoCzIaLmdvb2dsZS5wcm90",
            "b2J1Zi5UaW1lc3RhbXBSB2NyZWF0ZWQSHAoJY3JlYXRlZEJ5GAUgASgJUglj",
            "cmVhdGVkQnkSNgoIbW9kaWZpZWQYBiABKAsyGi5nb29nbGUucHJvdG9idWYu",
            "VGltZXN0YW1wUghtb2RpZmllZBIeCgptb2RpZmllZEJ5GAcgASgJUgptb2Rp",
            "ZmllZEJ5EhAKA2ZxbhgIIAEoCVIDZnFuElAKC3ZhcmlhbnRUeXBlGAogASgO",
            "Mi4uY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5WYXJpYW50VHlwZVBy",
            "b3RvUgt2YXJpYW50VHlwZRIeCgpkYXRhU291cmNlGAsgASgJUgpkYXRhU291",
            "cmNlEh4KCmlzQXJjaGl2ZWQYDCABKAhSCmlzQXJjaGl2ZWQSGAoHY2hhbm5l",
            "bBgNIAEoCVIHY2hhbm5lbCKIBQoORW50aXR5U2V0UHJvdG8SDgoCaWQYASAB",
            "KAlSAmlkEiYKDmRhdGFTb3VyY2VOYW1lGAQgASgJUg5kYXRhU291cmNlTmFt",
            "ZRIgCgtjaGFubmVsTmFtZRgFIAEoCVILY2hhbm5lbE5hbWUSKAoPY29uc3Rp",
            "dHVlbnRGUU5zGAYgAygJUg9jb25zdGl0dWVudEZRTnMSEgoEbmFtZRgIIAEo",
            "CVIEbmFtZRIgCgtkZXNjcmlwdGlvbhgKIAEoCVILZGVzY3JpcHRpb24SNAoH",
            "Y3JlYXRlZBgLIAEoCzIaLmdvb2dsZS5wcm90b2J1Zi5UaW1lc3RhbXBSB2Ny",
            "ZWF0ZWQSHAoJY3JlYXRlZEJ5GAwgASgJUgljcmVhdGVkQnkSNgoIbW9kaWZp",
            "ZWQYDSABKAsyGi5nb29nbGUucHJvdG9idWYuVGltZXN0YW1wUghtb2RpZmll",
            "ZBIeCgptb2RpZmllZEJ5GA4gASgJUgptb2RpZmllZEJ5EhAKA2ZxbhgPIAEo",
            "CVIDZnFuEhoKCHJlYWRPbmx5GBAgASgIUghyZWFkT25seRIeCgppc0FyY2hp",
            "dmVkGBEgASgIUgppc0FyY2hpdmVkElAKC3ZhcmlhbnRUeXBlGBIgASgOMi4u",
            "Y29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5WYXJpYW50VHlwZVByb3Rv",
            "Ugt2YXJpYW50VHlwZRIhCgxwYXJ0aXRpb25faWQYHiABKAlSC3BhcnRpdGlv",
            "bklkEiUKDnBhcnRpdGlvbl9uYW1lGB8gASgJUg1wYXJ0aXRpb25OYW1lEhAK",
            "A25xbhggIAEoCVIDbnFuEhQKBWNsb25lGCEgASgIUgVjbG9uZSL8AgoZQ29u",
            "ZmlndXJhdGlvbkNvbnRleHRQcm90bxJaCg1jb250ZXh0X293bmVyGAEgASgL",
            "MjUuY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5FbnRpdHlTZXRSZWZl",
            "cmVuY2VQcm90b1IMY29udGV4dE93bmVyEk8KB2NvbnRleHQYAiADKAsyNS5j",
            "b20uc2JldmlzaW9uLmxpZmVjeWNsZS5ncnBjLkVudGl0eVNldFJlZmVyZW5j",
            "ZVByb3RvUgdjb250ZXh0ElYKC3N1Yl9jb250ZXh0GAMgAygLMjUuY29tLnNi",
            "ZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5FbnRpdHlTZXRSZWZlcmVuY2VQcm90",
            "b1IKc3ViQ29udGV4dBJaCg1zdXBlcl9jb250ZXh0GAQgAygLMjUuY29tLnNi",
            "ZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5FbnRpdHlTZXRSZWZlcmVuY2VQcm90",
            "b1IMc3VwZXJDb250ZXh0IsIBCiBDb25maWd1cmF0aW9uQ29udGV4dFJlcXVl",
            "c3RQcm90bxJYCg1jb250ZXh0X293bmVyGAEgASgLMjMuY29tLnNiZXZpc2lv",
            "bi5saWZlY3ljbGUuZ3JwYy5FbnRpdHlTZXRSZXF1ZXN0UHJvdG9SDGNvbnRl",
            "eHRPd25lchIfCgtzdWJfY29udGV4dBgCIAEoCFIKc3ViQ29udGV4dBIjCg1z",
            "dXBlcl9jb250ZXh0GAMgASgIUgxzdXBlckNvbnRleHQixAEKIVN1YnNjcmlw",
            "dGlvbkNoYW5nZVNldFJlcXVlc3RQcm90bxIcCglwYXJ0aXRpb24YASABKAlS",
            "CXBhcnRpdGlvbhIcCgllbnRpdHlTZXQYAiABKAlSCWVudGl0eVNldBIcCgln",
            "cm91cE5hbWUYAyABKAlSCWdyb3VwTmFtZRJFCglkaXJlY3Rpb24YBCABKA4y",
            "Jy5jb20uc2JldmlzaW9uLmxpZmVjeWNsZS5ncnBjLkRpcmVjdGlvblIJZGly",
            "ZWN0aW9uIrgBCh5FbnRpdHlTZXRDaGFuZ2VTZXRSZXF1ZXN0UHJvdG8SSQoE",
            "bGVmdBgBIAEoCzI1LmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xlLmdycGMuRW50",
            "aXR5U2V0UmVmZXJlbmNlUHJvdG9SBGxlZnQSSwoFcmlnaHQYAiABKAsyNS5j",
            "b20uc2JldmlzaW9uLmxpZmVjeWNsZS5ncnBjLkVudGl0eVNldFJlZmVyZW5j",
            "ZVByb3RvUgVyaWdodCIaCgZGUU5TZXQSEAoDRlFOGAEgAygJUgNGUU4iXAoM",
            "RW50aXR5U2V0U2V0EkwKCmVudGl0eVNldHMYAiADKAsyLC5jb20uc2Jldmlz",
            "aW9uLmxpZmVjeWNsZS5ncnBjLkVudGl0eVNldFByb3RvUgplbnRpdHlTZXRz",
            "IpsJCg5MaWZlY3ljbGVQcm90bxIOCgJpZBgBIAEoCVICaWQSUAoJcmVmZXJl",
            "bmNlGAIgASgLMjIuY29tLnNiZXZpc2lvbi5jb21tb24uZ3JwYy5MaWZlY3lj",
            "bGVSZWZlcmVuY2VQcm90b1IJcmVmZXJlbmNlEhIKBG5hbWUYAyABKAlSBG5h",
            "bWUSIAoLZGVzY3JpcHRpb24YBCABKAlSC2Rlc2NyaXB0aW9uEjQKB2NyZWF0",
            "ZWQYBSABKAsyGi5nb29nbGUucHJvdG9idWYuVGltZXN0YW1wUgdjcmVhdGVk",
            "EhwKCWNyZWF0ZWRCeRgGIAEoCVIJY3JlYXRlZEJ5EjYKCG1vZGlmaWVkGAcg",
            "ASgLMhouZ29vZ2xlLnByb3RvYnVmLlRpbWVzdGFtcFIIbW9kaWZpZWQSHgoK",
            "bW9kaWZpZWRCeRgIIAEoCVIKbW9kaWZpZWRCeRIcCglmaW5hbGl6ZWQYCSAB",
            "KAhSCWZpbmFsaXplZBIQCgNmcW4YCiABKAlSA2ZxbhJRCg12ZXJzaW9uU3Rh",
            "dHVzGAsgASgOMisuY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5WZXJz",
            "aW9uU3RhdHVzUg12ZXJzaW9uU3RhdHVzElAKC3ZhcmlhbnRUeXBlGAwgASgO",
            "Mi4uY29tLnNiZXZpc2lvbi5saWZlY3ljbGUuZ3JwYy5WYXJpYW50VHlwZVBy",
            "b3RvUgt2YXJpYW50VHlwZRJACgVjbGF6ehgNIAEoCzIoLmNvbS5zYmV2aXNp",
            "b24uY2xhenouZ3JwYy5DbGF6ekJvZHlQcm90b0gAUgVjbGF6ehI8CgVtb2Rl",
            "bBgOIAEoCzIkLmNvbS5zYmV2aXNpb24ubW9kZWwuZ3JwYy5Nb2RlbFByb3Rv",
            "SABSBW1vZGVsEkQKB21hcHBpbmcYDyABKAsyKC5jb20uc2JldmlzaW9uLm1h",
            "cHBpbmcuZ3JwYy5NYXBwaW5nUHJvdG9IAFIHbWFwcGluZxIqChBhdXRob3Jp",
            "dGF0aXZlRlFOGBAgASgJUhBhdXRob3JpdGF0aXZlRlFOEiQKDWF1dGhvcml0",
            "YXRpdmUYESABKAhSDWF1dGhvcml0YXRpdmUSHgoKaXNBcmNoaXZlZBgSIAEo",
            "CFIKaXNBcmNoaXZlZBJKCiBsYXN0UmVzb2x2ZWRBdXRob3JpdGF0aXZlVmVy",
            "c2lvbhgTIAEoBVIgbGFzdFJlc29sdmVkQXV0aG9yaXRhdGl2ZVZlcnNpb24S",
            "OAoXbGFzdFJlc29sdmVkU2VsZlZlcnNpb24YFCABKAVSF2xhc3RSZXNvbHZl",
            "ZFNlbGZWZXJzaW9uEkYKEGxhc3RSZXNvbHZlZERhdGUYFSABKAsyGi5nb29n",
            "bGUucHJvdG9idWYuVGltZXN0YW1wUhBsYXN0UmVzb2x2ZWREYXRlEiUKDnBh",
            "cnRpdGlvbl9uYW1lGB4gASgJUg1wYXJ0aXRpb25OYW1lEiYKD2VudGl0eV9z",
            "ZXRfbmFtZRgfIAEoCVINZW50aXR5U2V0TmFtZRIQCgNucW4YICABKAlSA25x",
            "bkIJCgd2YXJpYW50Iq0BChVQYXJ0aXRpb25SZXF1ZXN0UHJvdG8SFAoEbmFt",
            "ZRgBIAEoCUgAUgRuYW1lEkQKBHR5cGUYAiABKA4yLi5jb20uc2JldmlzaW9u",
            "LmxpZmVjeWNsZS5ncnBjLlZhcmlhbnRUeXBlUHJvdG9IAFIEdHlwZRIgCgpk",
            "YXRhU291cmNlGAMgASgJSABSCmRhdGFTb3VyY2USEAoCaWQYBCABKAlIAFIC",
            "aWRCBAoCYnkiegoVRW50aXR5U2V0UmVxdWVzdFByb3RvEg4KAmlkGAEgASgJ",
            "UgJpZBIhCgxwYXJ0aXRpb25faWQYAiABKAlSC3BhcnRpdGlvbklkEhoKCHJl",
            "YWRPbmx5GAMgASgIUghyZWFkT25seRISCgRuYW1lGAQgASgJUgRuYW1lIu8B",
            "ChdFbnRpdHlTZXRSZWZlcmVuY2VQcm90bxIhCgxwYXJ0aXRpb25faWQYASAB",
            "KAlSC3BhcnRpdGlvbklkEg4KAmlkGAIgASgJUgJpZBJQCgt2YXJpYW50VHlw",
            "ZRgDIAEoDjIuLmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xlLmdycGMuVmFyaWFu",
            "dFR5cGVQcm90b1ILdmFyaWFudFR5cGUSFAoFY2xvbmUYBCABKAhSBWNsb25l",
            "EiUKDnBhcnRpdGlvbl9uYW1lGAUgASgJUg1wYXJ0aXRpb25OYW1lEhIKBG5h",
            "bWUYBiABKAlSBG5hbWUitwEKG0VudGl0eVNldEFjdGlvblJlcXVlc3RQcm90",
            "bxJLCgZzb3VyY2UYASABKAsyMy5jb20uc2JldmlzaW9uLmxpZmVjeWNsZS5n",
            "cnBjLkVudGl0eVNldFJlcXVlc3RQcm90b1IGc291cmNlEksKBnRhcmdldBgC",
            "IAEoCzIzLmNvbS5zYmV2aXNpb24ubGlmZWN5Y2xlLmdycGMuRW50aXR5U2V0",
            "UmVxdWVzdFByb3RvUgZ0YXJnZXQiLwoTRGVsZXRlUmVzcG9uc2VQcm90bxIY",
            "CgdzdWNjZXNzGAEgASgIUgdzdWNjZXNzIpkBChRQaW5uaW5nUmVzcG9uc2VQ",
            "cm90bxIdCgp2YXJpYW50X2lkGAUgASgJUgl2YXJpYW50SWQSYgoSbGlmZWN5",
            "Y2xlUmVmZXJlbmNlGAcgASgLMjIuY29tLnNiZXZpc2lvbi5jb21tb24uZ3Jw",
            "Yy5MaWZlY3ljbGVSZWZlcmVuY2VQcm90b1ISbGlmZWN5Y2xlUmVmZXJlbmNl",
            "IjYKFVBpbm5pbmdWYXJpYW50SURQcm90bxIdCgp2YXJpYW50X2lkGAEgASgJ",
            "Ugl2YXJpYW50SWQiuwEKF1Bpbm5pbmdXaXRoQ29udGV4dFByb3RvEkoKBnNv",
            "dXJjZRgBIAEoCzIyLmNvbS5zYmV2aXNpb24uY29tbW9uLmdycGMuTGlmZWN5",
            "Y2xlUmVmZXJlbmNlUHJvdG9SBnNvdXJjZRJUCgtkZXN0aW5hdGlvbhgCIAEo",
            "CzIyLmNvbS5zYmV2aXNpb24uY29tbW9uLmdycGMuTGlmZWN5Y2xlUmVmZXJl",
            "bmNlUHJvdG9SC2Rlc3RpbmF0aW9uIqQBCiBQaW5uaW5nVmFyaWFudElEV2l0",
            "aENvbnRleHRQcm90bxJKCgZzb3VyY2UYASABKAsyMi5jb20uc2JldmlzaW9u",
            "LmNvbW1vbi5ncnBjLkxpZmVjeWNsZVJlZmVyZW5jZVByb3RvUgZzb3VyY2US",
            "NAoWZGVzdGluYXRpb25fdmFyaWFudF9pZBgCIAEoCVIUZGVzdGluYXRpb25W",
            "YXJpYW50SWQilAIKGUVudGl0eVNldENvcHlSZXF1ZXN0UHJvdG8SKQoQb3Jp",
            "Z2luX3BhcnRpdGlvbhgKIAEoCVIPb3JpZ2luUGFydGl0aW9uEioKEW9yaWdp",
            "bl9lbnRpdHlfc2V0GBQgASgJUg9vcmlnaW5FbnRpdHlTZXQSJwoPY2xvbmVf",
            "cGFydGl0aW9uGB4gASgJUg5jbG9uZVBhcnRpdGlvbhIoChBjbG9uZV9lbnRp",
            "dHlfc2V0GCggASgJUg5jbG9uZUVudGl0eVNldBInCg9saWZlY3ljbGVfbmFt",
            "ZXMYMiADKAlSDmxpZmVjeWNsZU5hbWVzEiQKDW93bmVkSW5jbHVkZWQYPCAB",
            "KAhSDW93bmVkSW5jbHVkZWQimwIKEENvcHlSZXF1ZXN0UHJvdG8SLgoTb3Jp",
            "Z2luX3BhcnRpdGlvbl9pZBgKIAEoCVIRb3JpZ2luUGFydGl0aW9uSWQSLwoU",
            "b3JpZ2luX2VudGl0eV9zZXRfaWQYFCABKAlSEW9yaWdpbkVudGl0eVNldElk",
            "EiwKEmNsb25lX3BhcnRpdGlvbl9pZBgeIAEoCVIQY2xvbmVQYXJ0aXRpb25J",
            "ZBItChNjbG9uZV9lbnRpdHlfc2V0X2lkGCggASgJUhBjbG9uZUVudGl0eVNl",
            "dElkEiMKDWxpZmVjeWNsZV9pZHMYMiADKAlSDGxpZmVjeWNsZUlkcxIkCg1v",
            "d25lZEluY2x1ZGVkGDwgASgIUg1vd25lZEluY2x1ZGVkIpwCChFDb3B5UmVz",
            "cG9uc2VQcm90bxIuChNvcmlnaW5fcGFydGl0aW9uX2lkGAogASgJUhFvcmln",
            "aW5QYXJ0aXRpb25JZBIvChRvcmlnaW5fZW50aXR5X3NldF9pZBgUIAEoCVIR",
            "b3JpZ2luRW50aXR5U2V0SWQSLAoSY2xvbmVfcGFydGl0aW9uX2lkGB4gASgJ",
            "UhBjbG9uZVBhcnRpdGlvbklkEi0KE2Nsb25lX2VudGl0eV9zZXRfaWQYKCAB",
            "KAlSEGNsb25lRW50aXR5U2V0SWQSIwoNbGlmZWN5Y2xlX2lkcxgyIAMoCVIM",
            "bGlmZWN5Y2xlSWRzEiQKDW93bmVkSW5jbHVkZWQYPCABKAhSDW93bmVkSW5j",
            "bHVkZWQqQgoQVmFyaWFudFR5cGVQcm90bxIJCgVDTEFaWhAAEgkKBU1PREVM",
            "EAESCwoHTk9UX1NFVBADEgsKB01BUFBJTkcQBCo4Cg1WZXJzaW9uU3RhdHVz",
            "Eg0KCUNPTU1JVFRFRBAAEgsKB1dPUktJTkcQARILCgdERUxFVEVEEAIqLQoJ",
            "RGlyZWN0aW9uEg8KC0FVVEhfVE9fU1VCEAASDwoLU1VCX1RPX0FVVEgQAUIX",
            "UAGqAhJTQkUuR3JwYy5MaWZlY3ljbGViBnByb3RvMw=="));
      // Parses the bytes and cross-links them. The library matches the five dependency descriptors
      // against the imports declared in the bytes and fails if they disagree. The
      // GeneratedClrTypeInfo tree then binds three enums and twenty-one message classes in
      // declaration order. Each message entry supplies its parser and the property names
      // reflection uses to find accessors. It also supplies oneof names: Variant for
      // LifecycleProto and By for PartitionRequestProto. The outer null means no extensions, and
      // the trailing nulls mean no nested enums, extensions or messages. Reordering or renaming
      // entries breaks that binding.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::BELBEDOR.Grpc.Lifecycle.Common.LifecycleReferenceReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Clazz.ClazzBodyReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Model.ModelReflection.Descriptor, global::BELBEDOR.Grpc.Lifecycle.Mapping.MappingReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::BELBEDOR.Grpc.Lifecycle.VariantTypeProto), typeof(global::BELBEDOR.Grpc.Lifecycle.VersionStatus), typeof(global::BELBEDOR.Grpc.Lifecycle.Direction), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.PartitionProto), global::BELBEDOR.Grpc.Lifecycle.PartitionProto.Parser, new[]{ "Id", "Name", "Description", "Created", "CreatedBy", "Modified", "ModifiedBy", "Fqn", "VariantType", "DataSource", "IsArchived", "Channel" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.EntitySetProto), global::BELBEDOR.Grpc.Lifecycle.EntitySetProto.Parser, new[]{ "Id", "DataSourceName", "ChannelName", "ConstituentFQNs", "Name", "Description", "Created", "CreatedBy", "Modified", "ModifiedBy", "Fqn", "ReadOnly", "IsArchived", "VariantType", "PartitionId", "PartitionName", "Nqn", "Clone_" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.ConfigurationContextProto), global::BELBEDOR.Grpc.Lifecycle.ConfigurationContextProto.Parser, new[]{ "ContextOwner", "Context", "SubContext", "SuperContext" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.ConfigurationContextRequestProto), global::BELBEDOR.Grpc.Lifecycle.ConfigurationContextRequestProto.Parser, new[]{ "ContextOwner", "SubContext", "SuperContext" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.SubscriptionChangeSetRequestProto), global::BELBEDOR.Grpc.Lifecycle.SubscriptionChangeSetRequestProto.Parser, new[]{ "Partition", "EntitySet", "GroupName", "Direction" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.EntitySetChangeSetRequestProto), global::BELBEDOR.Grpc.Lifecycle.EntitySetChangeSetRequestProto.Parser, new[]{ "Left", "Right" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.FQNSet), global::BELBEDOR.Grpc.Lifecycle.FQNSet.Parser, new[]{ "FQN" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.EntitySetSet), global::BELBEDOR.Grpc.Lifecycle.EntitySetSet.Parser, new[]{ "EntitySets" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.LifecycleProto), global::BELBEDOR.Grpc.Lifecycle.LifecycleProto.Parser, new[]{ "Id", "Reference", "Name", "Description", "Created", "CreatedBy", "Modified", "ModifiedBy", "Finalized", "Fqn", "VersionStatus", "VariantType", "Clazz", "Model", "Mapping", "AuthoritativeFQN", "Authoritative", "IsArchived", "LastResolvedAuthoritativeVersion", "LastResolvedSelfVersion", "LastResolvedDate", "PartitionName", "EntitySetName", "Nqn" }, new[]{ "Variant" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.PartitionRequestProto), global::BELBEDOR.Grpc.Lifecycle.PartitionRequestProto.Parser, new[]{ "Name", "Type", "DataSource", "Id" }, new[]{ "By" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.EntitySetRequestProto), global::BELBEDOR.Grpc.Lifecycle.EntitySetRequestProto.Parser, new[]{ "Id", "PartitionId", "ReadOnly", "Name" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.EntitySetReferenceProto), global::BELBEDOR.Grpc.Lifecycle.EntitySetReferenceProto.Parser, new[]{ "PartitionId", "Id", "VariantType", "Clone_", "PartitionName", "Name" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.EntitySetActionRequestProto), global::BELBEDOR.Grpc.Lifecycle.EntitySetActionRequestProto.Parser, new[]{ "Source", "Target" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.DeleteResponseProto), global::BELBEDOR.Grpc.Lifecycle.DeleteResponseProto.Parser, new[]{ "Success" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.PinningResponseProto), global::BELBEDOR.Grpc.Lifecycle.PinningResponseProto.Parser, new[]{ "VariantId", "LifecycleReference" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.PinningVariantIDProto), global::BELBEDOR.Grpc.Lifecycle.PinningVariantIDProto.Parser, new[]{ "VariantId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.PinningWithContextProto), global::BELBEDOR.Grpc.Lifecycle.PinningWithContextProto.Parser, new[]{ "Source", "Destination" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.PinningVariantIDWithContextProto), global::BELBEDOR.Grpc.Lifecycle.PinningVariantIDWithContextProto.Parser, new[]{ "Source", "DestinationVariantId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.EntitySetCopyRequestProto), global::BELBEDOR.Grpc.Lifecycle.EntitySetCopyRequestProto.Parser, new[]{ "OriginPartition", "OriginEntitySet", "ClonePartition", "CloneEntitySet", "LifecycleNames", "OwnedIncluded" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.CopyRequestProto), global::BELBEDOR.Grpc.Lifecycle.CopyRequestProto.Parser, new[]{ "OriginPartitionId", "OriginEntitySetId", "ClonePartitionId", "CloneEntitySetId", "LifecycleIds", "OwnedIncluded" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::BELBEDOR.Grpc.Lifecycle.CopyResponseProto), global::BELBEDOR.Grpc.Lifecycle.CopyResponseProto.Parser, new[]{ "OriginPartitionId", "OriginEntitySetId", "ClonePartitionId", "CloneEntitySetId", "LifecycleIds", "OwnedIncluded" }, null, null, null, null)
          }));
    }
    #endregion
  }
}
#endregion Designer generated code
