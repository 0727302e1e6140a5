/*
 * Builds the protobuf file descriptor for the specter messages, severity enum and analysis
 * service, and exposes it through Descriptor. The static constructor decodes an embedded base64
 * serialized descriptor. It passes the bytes to FromGeneratedCode together with a type-info tree
 * that ties each CLR message type to its parser and property names. Any member access on the class
 * first triggers that constructor, so Descriptor is already filled in when a caller reads it.
 * Message reflection for the request and response types used by the gRPC service relies on this
 * descriptor.
 */
#pragma warning disable 1591, 0612, 3021, 8981

namespace Specter.Server.Grpc;

/// <summary>Holder for reflection information generated from Protos/specter.proto</summary>
public static class SpecterReflection {
  #region File descriptor
  /// <summary>
  /// Assigned once, only in the static constructor, and never changed afterwards; the public getter
  /// is the only way to read it.
  /// </summary>
  private static Google.Protobuf.Reflection.FileDescriptor descriptor;
  /// <summary>
  /// Returns the descriptor built during type initialization; callers use it to walk message,
  /// field, enum and service definitions by name.
  /// </summary>
  public static Google.Protobuf.Reflection.FileDescriptor Descriptor {
    get { return descriptor; }
  }

  /// <summary>
  /// The runtime runs this once per process, before the first access to any member, and guards it
  /// against concurrent first use. If decoding or building the descriptor throws, the runtime wraps
  /// the error in a TypeInitializationException, and every later access to this class fails the
  /// same way.
  /// </summary>
  static SpecterReflection() {
    // The concatenated base64 text is decoded into the serialized descriptor bytes that
    // FromGeneratedCode parses; editing the text by hand would break the parse or the pairing with
    // the type infos below.
    byte[] b = System.Convert.FromBase64String(
        "ChRQcm90b3Mvc3BlY3Rlci5wcm90bxIHc3BlY3RlciJvChRBbmFseXplU2Ny" +
        "aXB0UmVxdWVzdBIWCg5zY3JpcHRfY29udGVudBgBIAEoCRIRCglmaWxlX3Bh" +
        "dGgYAiABKAkSFQoNaW5jbHVkZV9ydWxlcxgDIAMoCRIVCg1leGNsdWRlX3J1" +
        "bGVzGAQgAygJIlUKEkFuYWx5emVGaWxlUmVxdWVzdBIRCglmaWxlX3BhdGgY" +
        "ASABKAkSFQoNaW5jbHVkZV9ydWxlcxgCIAMoCRIVCg1leGNsdWRlX3J1bGVz" +
        "GAMgAygJIq8BChNGb3JtYXRTY3JpcHRSZXF1ZXN0EhYKDnNjcmlwdF9jb250" +
        "ZW50GAEgASgJEhEKCWZpbGVfcGF0aBgCIAEoCRI8CghzZXR0aW5ncxgDIAMo" +
        "CzIqLnNwZWN0ZXIuRm9ybWF0U2NyaXB0UmVxdWVzdC5TZXR0aW5nc0VudHJ5" +
        "Gi8KDVNldHRpbmdzRW50cnkSCwoDa2V5GAEgASgJEg0KBXZhbHVlGAIgASgJ" +
        "OgI4ASJCChRGb3JtYXRTY3JpcHRSZXNwb25zZRIZChFmb3JtYXR0ZWRfY29u" +
        "dGVudBgBIAEoCRIPCgdjaGFuZ2VkGAIgASgIIhEKD0dldFJ1bGVzUmVxdWVz" +
        "dCI6ChBHZXRSdWxlc1Jlc3BvbnNlEiYKBXJ1bGVzGAEgAygLMhcuc3BlY3Rl" +
        "ci5SdWxlRGVzY3JpcHRvciJBChVBbmFseXplU2NyaXB0UmVzcG9uc2USKAoL" +
        "ZGlhZ25vc3RpY3MYASADKAsyEy5zcGVjdGVyLkRpYWdub3N0aWMiwQEKCkRp" +
        "YWdub3N0aWMSEQoJcnVsZV9uYW1lGAEgASgJEg8KB3J1bGVfaWQYAiABKAkS" +
        "LQoIc2V2ZXJpdHkYAyABKA4yGy5zcGVjdGVyLkRpYWdub3N0aWNTZXZlcml0" +
        "eRIPCgdtZXNzYWdlGAQgASgJEiUKBmV4dGVudBgFIAEoCzIVLnNwZWN0ZXIu" +
        "U2NyaXB0RXh0ZW50EigKC2NvcnJlY3Rpb25zGAYgAygLMhMuc3BlY3Rlci5D" +
        "b3JyZWN0aW9uIpYBCgxTY3JpcHRFeHRlbnQSDAoEZmlsZRgBIAEoCRISCgpz" +
        "dGFydF9saW5lGAIgASgFEhQKDHN0YXJ0X2NvbHVtbhgDIAEoBRIQCghlbmRf" +
        "bGluZRgEIAEoBRISCgplbmRfY29sdW1uGAUgASgFEhQKDHN0YXJ0X29mZnNl" +
        "dBgGIAEoBRISCgplbmRfb2Zmc2V0GAcgASgFImIKCkNvcnJlY3Rpb24SEwoL" +
        "ZGVzY3JpcHRpb24YASABKAkSJQoGZXh0ZW50GAIgASgLMhUuc3BlY3Rlci5T" +
        "Y3JpcHRFeHRlbnQSGAoQcmVwbGFjZW1lbnRfdGV4dBgDIAEoCSJ2Cg5SdWxl" +
        "RGVzY3JpcHRvchIMCgRuYW1lGAEgASgJEgoKAmlkGAIgASgJEhMKC2Rlc2Ny" +
        "aXB0aW9uGAMgASgJEjUKEGRlZmF1bHRfc2V2ZXJpdHkYBCABKA4yGy5zcGVj" +
        "dGVyLkRpYWdub3N0aWNTZXZlcml0eSqeAQoSRGlhZ25vc3RpY1NldmVyaXR5" +
        "EiMKH0RJQUdOT1NUSUNfU0VWRVJJVFlfVU5TUEVDSUZJRUQQABIjCh9ESUFH" +
        "Tk9TVElDX1NFVkVSSVRZX0lORk9STUFUSU9OEAESHwobRElBR05PU1RJQ19T" +
        "RVZFUklUWV9XQVJOSU5HEAISHQoZRElBR05PU1RJQ19TRVZFUklUWV9FUlJP" +
        "UhADMrsCCg9TcGVjdGVyQW5hbHlzaXMSTgoNQW5hbHl6ZVNjcmlwdBIdLnNw" +
        "ZWN0ZXIuQW5hbHl6ZVNjcmlwdFJlcXVlc3QaHi5zcGVjdGVyLkFuYWx5emVT" +
        "Y3JpcHRSZXNwb25zZRJKCgtBbmFseXplRmlsZRIbLnNwZWN0ZXIuQW5hbHl6" +
        "ZUZpbGVSZXF1ZXN0Gh4uc3BlY3Rlci5BbmFseXplU2NyaXB0UmVzcG9uc2US" +
        "SwoMRm9ybWF0U2NyaXB0Ehwuc3BlY3Rlci5Gb3JtYXRTY3JpcHRSZXF1ZXN0" +
        "Gh0uc3BlY3Rlci5Gb3JtYXRTY3JpcHRSZXNwb25zZRI/CghHZXRSdWxlcxIY" +
        "LnNwZWN0ZXIuR2V0UnVsZXNSZXF1ZXN0Ghkuc3BlY3Rlci5HZXRSdWxlc1Jl" +
        "c3BvbnNlQhaqAhNTcGVjdGVyLlNlcnZlci5HcnBjYgZwcm90bzM=");
    // The empty dependency array means the described file imports no other descriptors. The outer
    // type info registers DiagnosticSeverity as the only top-level enum and passes null for
    // extensions. The protobuf library pairs the inner entries with the message definitions by
    // position, and each property-name array with that message's fields by position, so their
    // order must match the serialized descriptor. GetRulesRequest has null names because it has no
    // fields. FormatScriptRequest's nested array holds a single null for its Settings map entry,
    // which has no CLR class of its own.
    descriptor = Google.Protobuf.Reflection.FileDescriptor.FromGeneratedCode(b,
        new Google.Protobuf.Reflection.FileDescriptor[] { },
        new Google.Protobuf.Reflection.GeneratedClrTypeInfo(new[] {typeof(global::Specter.Server.Grpc.DiagnosticSeverity), }, null, new Google.Protobuf.Reflection.GeneratedClrTypeInfo[] {
            new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(global::Specter.Server.Grpc.AnalyzeScriptRequest), global::Specter.Server.Grpc.AnalyzeScriptRequest.Parser, new[]{ "ScriptContent", "FilePath", "IncludeRules", "ExcludeRules" }, null, null, null, null),
            new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(global::Specter.Server.Grpc.AnalyzeFileRequest), global::Specter.Server.Grpc.AnalyzeFileRequest.Parser, new[]{ "FilePath", "IncludeRules", "ExcludeRules" }, null, null, null, null),
            new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(global::Specter.Server.Grpc.FormatScriptRequest), global::Specter.Server.Grpc.FormatScriptRequest.Parser, new[]{ "ScriptContent", "FilePath", "Settings" }, null, null, null, new Google.Protobuf.Reflection.GeneratedClrTypeInfo[] { null, }),
            new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(global::Specter.Server.Grpc.FormatScriptResponse), global::Specter.Server.Grpc.FormatScriptResponse.Parser, new[]{ "FormattedContent", "Changed" }, null, null, null, null),
            new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(global::Specter.Server.Grpc.GetRulesRequest), global::Specter.Server.Grpc.GetRulesRequest.Parser, null, null, null, null, null),
            new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(global::Specter.Server.Grpc.GetRulesResponse), global::Specter.Server.Grpc.GetRulesResponse.Parser, new[]{ "Rules" }, null, null, null, null),
            new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(global::Specter.Server.Grpc.AnalyzeScriptResponse), global::Specter.Server.Grpc.AnalyzeScriptResponse.Parser, new[]{ "Diagnostics" }, null, null, null, null),
            new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(global::Specter.Server.Grpc.Diagnostic), global::Specter.Server.Grpc.Diagnostic.Parser, new[]{ "RuleName", "RuleId", "Severity", "Message", "Extent", "Corrections" }, null, null, null, null),
            new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(global::Specter.Server.Grpc.ScriptExtent), global::Specter.Server.Grpc.ScriptExtent.Parser, new[]{ "File", "StartLine", "StartColumn", "EndLine", "EndColumn", "StartOffset", "EndOffset" }, null, null, null, null),
            new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(global::Specter.Server.Grpc.Correction), global::Specter.Server.Grpc.Correction.Parser, new[]{ "Description", "Extent", "ReplacementText" }, null, null, null, null),
            new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(global::Specter.Server.Grpc.RuleDescriptor), global::Specter.Server.Grpc.RuleDescriptor.Parser, new[]{ "Name", "Id", "Description", "DefaultSeverity" }, null, null, null, null)
          }));
  }
  #endregion

}
