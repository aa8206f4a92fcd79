#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace SeldaNix.MediaClient.Protocol.Protobuf {

  /// <summary>Holder for reflection information generated from MediaClientEvents.proto</summary>
  public static class MediaClientEventsReflection {
    #region Descriptor
    /// <summary>
    /// Only the static constructor assigns this field. The runtime runs that constructor before any
    /// static member of the class is used, so readers see the finished descriptor. If the
    /// constructor throws, the whole type fails with TypeInitializationException, and every later
    /// access fails the same way instead of seeing null.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Read-only entry point to the descriptor for this file. The first read of it, or of any other
    /// static member, starts the static constructor. That constructor in turn reads the Descriptor
    /// properties of the three dependency files, so their initializers run first.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the cached instance with no lazy check. The runtime has already run the static
      // constructor by the time this getter executes, and it runs that constructor only once per
      // application domain, even when threads race on first access.
      get { return descriptor; }
    }
    #endregion
    #region Constructor

    /// <summary>
    /// Runs exactly once, and the runtime takes a lock for it. The method makes two steps: decode
    /// the embedded bytes, then build and cross-link the descriptor. If either step fails, the type
    /// stays unusable for the rest of the process, so a change to the data or to the type table
    /// below shows up on first use of the class.
    /// </summary>
    static MediaClientEventsReflection() {
      // Joins the fixed chunks into one Base64 string and decodes it to the serialized descriptor
      // bytes. The split into chunks only limits line length, and the join restores the exact
      // original text. Convert.FromBase64String throws FormatException on invalid characters or
      // bad padding. Editing any single chunk changes the decoded bytes, so the library can reject
      // them or describe different messages than the C# classes below expect.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChdNZWRpYUNsaWVudEV2ZW50cy5wcm90bxIRcHJvdG9jb2wucHJvdG9idWYa",
            "Fk1lZGlhQ2xpZW50RW51bXMucHJvdG8aF01lZGlhQ2xpZW50TW9kZWxzLnBy",
            "b3RvGhRSZXNwb25zZU1vZGVscy5wcm90byKiAQoaQXVkaW9Db250ZW50U2hh",
            "cmVFdmVudEFyZ3MSQQoKZXZlbnRfdHlwZRgBIAEoDjItLnByb3RvY29sLnBy",
            "b3RvYnVmLkF1ZGlvQ29udGVudFNoYXJlRXZlbnRUeXBlEkEKCmVycm9yX2Nv",
            "ZGUYAiABKA4yLS5wcm90b2NvbC5wcm90b2J1Zi5BdWRpb0NvbnRlbnRTaGFy",
            "ZUVycm9yVHlwZSLcAgoVQ29udGVudFNoYXJlRXZlbnRBcmdzEjwKCmV2ZW50",
            "X3R5cGUYASABKA4yKC5wcm90b2NvbC5wcm90b2J1Zi5Db250ZW50U2hhcmVF",
            "dmVudFR5cGUSNwoJbmV3X3N0YXRlGAIgASgOMiQucHJvdG9jb2wucHJvdG9i",
            "dWYuQ29udGVudFNoYXJlU3RhdGUSNwoJb2xkX3N0YXRlGAMgASgOMiQucHJv",
            "dG9jb2wucHJvdG9idWYuQ29udGVudFNoYXJlU3RhdGUSPwoSY29udGVudF9z",
            "aGFyZV9pbmZvGAQgASgLMiMucHJvdG9jb2wucHJvdG9idWYuQ29udGVudFNo",
            "YXJlSW5mbxJDCgtwYXJ0aWNpcGFudBgFIAEoCzIuLnByb3RvY29sLnByb3Rv",
            "YnVmLkNvbnRlbnRTaGFyZVBhcnRpY2lwYW50SW5mbxINCgVFcnJvchgGIAEo",
            "CSJpChpDb250ZW50U2hhcmVUb2tlbkV2ZW50QXJncxJLCg9ncmFudF9kaXJl",
            "Y3Rpb24YASABKA4yMi5wcm90b2NvbC5wcm90b2J1Zi5Db250ZW50U2hhcmVU",
            "b2tlbkdyYW50RGlyZWN0aW9uIrABChtDb2xsYWJvcmF0aW9uVG9rZW5FdmVu",
            "dEFyZ3MSQQoMdG9rZW5fc3RhdHVzGAEgASgOMisucHJvdG9jb2wucHJvdG9i",
            "dWYuQ29sbGFib3JhdGlvblRva2VuU3RhdHVzEk4KEGFjcXVpc2l0aW9uX21v",
            "ZGUYAiABKA4yNC5wcm90b2NvbC5wcm90b2J1Zi5Db2xsYWJvcmF0aW9uVG9r",
            "ZW5BY3F1aXNpdGlvbk1vZGUiKQoWQ29udGVudFN0cmVhbUV2ZW50QXJncxIP",
            "CgdlbmFibGVkGAEgASgIImEKHERDUENvbm5lY3Rpb25TdGF0dXNFdmVudEFy",
            "Z3MSQQoRY29ubmVjdGlvbl9zdGF0dXMYASABKA4yJi5wcm90b2NvbC5wcm90",
            "b2J1Zi5EQ1BDb25uZWN0aW9uU3RhdHVzIkUKFkRpc3BsYXlEZXZpY2VFdmVu",
            "dEFyZ3MSFgoObGF5b3V0X2NoYW5nZWQYASABKAgSEwoLZW5kX3NoYXJpbmcY",
            "AiABKAgiJwoTTG9jYWxBdWRpb0V2ZW50QXJncxIQCghpc19tdXRlZBgBIAEo",
            "CCInChNMb2NhbFZpZGVvRXZlbnRBcmdzEhAKCGlzX211dGVkGAEgASgIIk4K",
            "IU1lZGlhQ2xpZW50RGVpbml0aWFsaXplZEV2ZW50QXJncxIpCgZyZXN1bHQY",
            "ASABKAsyGS5wcm90b2NvbC5wcm90b2J1Zi5SZXN1bHQiJAoiTWVkaWFDbGll",
            "bnREZWluaXRpYWxpemluZ0V2ZW50QXJncyK3AQoYTWVkaWFTZXNzaW9uQ2Fw",
            "YWJpbGl0aWVzEmAKE3JlcXVpcmVkX2F0dHJpYnV0ZXMYASADKAsyQy5wcm90",
            "b2NvbC5wcm90b2J1Zi5NZWRpYVNlc3Npb25DYXBhYmlsaXRpZXMuUmVxdWly",
            "ZWRBdHRyaWJ1dGVzRW50cnkaOQoXUmVxdWlyZWRBdHRyaWJ1dGVzRW50cnkS",
            "CwoDa2V5GAEgASgFEg0KBXZhbHVlGAIgASgJOgI4ASK8AQoXTWVkaWFDbGll",
            "bnRDYXBhYmlsaXRpZXMSTwoabWVkaWFfc2Vzc2lvbl9jYXBhYmlsaXRpZXMY",
            "ASABKAsyKy5wcm90b2NvbC5wcm90b2J1Zi5NZWRpYVNlc3Npb25DYXBhYmls",
            "aXRpZXMSUAoaY29sbGFib3JhdGlvbl9jYXBhYmlsaXRpZXMYAiABKAsyLC5w",
            "cm90b2NvbC5wcm90b2J1Zi5Db2xsYWJvcmF0aW9uQ2FwYWJpbGl0aWVzIpsB",
            "Ch9NZWRpYUNsaWVudEluaXRpYWxpemVkRXZlbnRBcmdzEikKBnJlc3VsdBgB",
            "IAEoCzIZLnByb3RvY29sLnByb3RvYnVmLlJlc3VsdBJNChltZWRpYV9jbGll",
            "bnRfY2FwYWJpbGl0aWVzGAIgASgLMioucHJvdG9jb2wucHJvdG9idWYuTWVk",
            "aWFDbGllbnRDYXBhYmlsaXRpZXMiagogTWVkaWFDbGllbnRJbml0aWFsaXpp",
            "bmdFdmVudEFyZ3MSRgoIc2V0dGluZ3MYASABKAsyNC5wcm90b2NvbC5wcm90",
            "b2J1Zi5NZWRpYUNsaWVudEluaXRpYWxpemF0aW9uU2V0dGluZ3MikgEKIE1l",
            "ZGlhQ2xpZW50U3RhdGVDaGFuZ2VkRXZlbnRBcmdzEjYKCW9sZF92YWx1ZRgB",
            "IAEoDjIjLnByb3RvY29sLnByb3RvYnVmLk1lZGlhQ2xpZW50U3RhdGUSNgoJ",
            "bmV3X3ZhbHVlGAIgASgOMiMucHJvdG9jb2wucHJvdG9idWYuTWVkaWFDbGll",
            "bnRTdGF0ZSIxChlNZWRpYURlZ3JhZGF0aW9uRXZlbnRBcmdzEhQKDGRlZ3Jh",
            "ZGF0aW9ucxgBIAMoCSKTAgocTWVkaWFEZXZpY2VBdHRhY2hlZEV2ZW50QXJn",
            "cxI3CgtkZXZpY2VfdHlwZRgBIAEoDjIiLnByb3RvY29sLnByb3RvYnVmLk1l",
            "ZGlhRGV2aWNlVHlwZRIRCglkZXZpY2VfaWQYAiABKAkSEwoLZGV2aWNlX25h",
            "bWUYAyABKAkSTAoUZGV2aWNlX2F0dGFjaF9yZXN1bHQYBCABKA4yLi5wcm90",
            "b2NvbC5wcm90b2J1Zi5NZWRpYURldmljZUF0dGFjaFJlc3VsdFR5cGUSRAoT",
            "ZGV2aWNlX2F0dGFjaF9lcnJvchgFIAEoDjInLnByb3RvY29sLnByb3RvYnVm",
            "Lk1lZGlhRGV2aWNlRXJyb3JUeXBlIrsBChlNZWRpYURldmljZUVycm9yRXZl",
            "bnRBcmdzEjcKC2RldmljZV90eXBlGAEgASgOMiIucHJvdG9jb2wucHJvdG9i",
            "dWYuTWVkaWFEZXZpY2VUeXBlEhEKCWRldmljZV9pZBgCIAEoCRITCgtkZXZp",
            "Y2VfbmFtZRgDIAEoCRI9CgxkZXZpY2VfZXJyb3IYBCABKA4yJy5wcm90b2Nv",
            "bC5wcm90b2J1Zi5NZWRpYURldmljZUVycm9yVHlwZSJgChRNZWRpYURldmlj",
            "ZUV2ZW50QXJncxI5CgdkZXZpY2VzGAEgASgLMigucHJvdG9jb2wucHJvdG9i",
            "dWYuTWVkaWFEZXZpY2VDb2xsZWN0aW9uEg0KBWVycm9yGAIgASgJIhYKFE1l",
            "ZGlhRmFpbGVkRXZlbnRBcmdzIk8KEk1lZGlhTG9zdEV2ZW50QXJncxI5Cgpl",
            "dmVudF90eXBlGAEgASgOMiUucHJvdG9jb2wucHJvdG9idWYuTWVkaWFGbG93",
            "RXZlbnRUeXBlIlQKF01lZGlhUmVjb3ZlcmVkRXZlbnRBcmdzEjkKCmV2ZW50",
            "X3R5cGUYASABKA4yJS5wcm90b2NvbC5wcm90b2J1Zi5NZWRpYUZsb3dFdmVu",
            "dFR5cGUiyAEKHk1lZGlhU2Vzc2lvbkNvbm5lY3RlZEV2ZW50QXJncxIpCgZy",
            "ZXN1bHQYASABKAsyGS5wcm90b2NvbC5wcm90b2J1Zi5SZXN1bHQSQAoIc2V0",
            "dGluZ3MYAiABKAsyLi5wcm90b2NvbC5wcm90b2J1Zi5NZWRpYVNlc3Npb25D",
            "b25uZWN0U2V0dGluZ3MSOQoMc2Vzc2lvbl9pbmZvGAMgASgLMiMucHJvdG9j",
            "b2wucHJvdG9idWYuTWVkaWFTZXNzaW9uSW5mbyJjCh9NZWRpYVNlc3Npb25D",
            "b25uZWN0aW5nRXZlbnRBcmdzEkAKCHNldHRpbmdzGAEgASgLMi4ucHJvdG9j",
            "b2wucHJvdG9idWYuTWVkaWFTZXNzaW9uQ29ubmVjdFNldHRpbmdzIpYBCiFN",
            "ZWRpYVNlc3Npb25EaXNjb25uZWN0ZWRFdmVudEFyZ3MSKQoGcmVzdWx0GAEg",
            "ASgLMhkucHJvdG9jb2wucHJvdG9idWYuUmVzdWx0EkYKD2Rpc2Nvbm5lY3Rf",
            "aW5mbxgCIAEoCzItLnByb3RvY29sLnByb3RvYnVmLk1lZGlhU2Vzc2lvbkRp",
            "c2Nvbm5lY3RJbmZvIl8KIk1lZGlhU2Vzc2lvbkRpc2Nvbm5lY3RpbmdFdmVu",
            "dEFyZ3MSOQoMc2Vzc2lvbl9pbmZvGAEgASgLMiMucHJvdG9jb2wucHJvdG9i",
            "dWYuTWVkaWFTZXNzaW9uSW5mbyKVAQohTWVkaWFTZXNzaW9uU3RhdGVDaGFu",
            "Z2VkRXZlbnRBcmdzEjcKCW9sZF92YWx1ZRgBIAEoDjIkLnByb3RvY29sLnBy",
            "b3RvYnVmLk1lZGlhU2Vzc2lvblN0YXRlEjcKCW5ld192YWx1ZRgCIAEoDjIk",
            "LnByb3RvY29sLnByb3RvYnVmLk1lZGlhU2Vzc2lvblN0YXRlIowBCh9NZWRp",
            "YVNlc3Npb25TdGF0aXN0aWNzRXZlbnRBcmdzEj0KCnN0YXRpc3RpY3MYASAB",
            "KAsyKS5wcm90b2NvbC5wcm90b2J1Zi5NZWRpYVNlc3Npb25TdGF0aXN0aWNz",
            "EhEKCWhhc19lcnJvchgCIAEoCBIXCg9zZXF1ZW5jZV9udW1iZXIYAyABKA0i",
            "JwoUUmVtb3RlQXVkaW9FdmVudEFyZ3MSDwoHZW5hYmxlZBgBIAEoCCInChRS",
            "ZW1vdGVWaWRlb0V2ZW50QXJncxIPCgdlbmFibGVkGAEgASgIIlIKFVZpZGVv",
            "Q2FwdHVyZUV2ZW50QXJncxI5CgxjYXB0dXJlX2luZm8YASABKAsyIy5wcm90",
            "b2NvbC5wcm90b2J1Zi5WaWRlb0NhcHR1cmVJbmZvIp4BCiFWaWRlb1F1YWxp",
            "dHlJbmRleENoYW5nZWRFdmVudEFyZ3MSNwoJbmV3X3ZhbHVlGAEgASgOMiQu",
            "cHJvdG9jb2wucHJvdG9idWYuVmlkZW9RdWFsaXR5SW5kZXgSQAoGcmVhc29u",
            "GAIgASgOMjAucHJvdG9jb2wucHJvdG9idWYuVmlkZW9RdWFsaXR5SW5kZXhV",
            "cGRhdGVSZWFzb24iYAoeVmlkZW9SZXNvdXJjZXNMaW1pdGVkRXZlbnRBcmdz",
            "Ej4KBnJlYXNvbhgBIAEoDjIuLnByb3RvY29sLnByb3RvYnVmLlZpZGVvUmVz",
            "b3VyY2VzTGltaXRlZFJlYXNvbiJECh9WaWRlb1NoYXJlU2Vzc2lvbkNsb3Nl",
            "RXZlbnRBcmdzEg4KBmNhbGxlchgBIAEoCRIRCgljYWxsX2d1aWQYAiABKAki",
            "zAEKHlZpZGVvU2hhcmVTZXNzaW9uT3BlbkV2ZW50QXJncxIPCgdoZHNfdXJs",
            "GAEgASgJEg8KB2hsc191cmwYAiABKAkSEgoKY29udGVudF9pZBgDIAEoBRI1",
            "Cgt2aWRlb19maWxlcxgEIAMoCzIgLnByb3RvY29sLnByb3RvYnVmLlZpZGVv",
            "RmlsZUluZm8SDgoGY2FsbGVyGAUgASgJEhEKCWNhbGxfZ3VpZBgGIAEoCRIa",
            "ChJjYWxsX2d1aWRfaW50ZXJuYWwYByABKAkiVgofVmlkZW9TaGFyZVNlc3Np",
            "b25QYXVzZUV2ZW50QXJncxIOCgZjYWxsZXIYASABKAkSEQoJY2FsbF9ndWlk",
            "GAIgASgJEhAKCHBvc2l0aW9uGAMgASgBIlUKHlZpZGVvU2hhcmVTZXNzaW9u",
            "UGxheUV2ZW50QXJncxIOCgZjYWxsZXIYASABKAkSEQoJY2FsbF9ndWlkGAIg",
            "ASgJEhAKCHBvc2l0aW9uGAMgASgBIisKKUNvbnRlbnRTaGFyZVRva2VuUmV2",
            "b2tlQ29tcGxldGVkRXZlbnRBcmdzIiwKKkNvbGxhYm9yYXRpb25Ub2tlblJl",
            "dm9rZUNvbXBsZXRlZEV2ZW50QXJncyImChZBbmFseXRpY3NEYXRhRXZlbnRB",
            "cmdzEgwKBGRhdGEYASABKAkiKAoYQXVkaW9Db25mZXJlbmNlRXZlbnRBcmdz",
            "EgwKBGRhdGEYASABKAlCKqoCJ0JsdWVKZWFucy5NZWRpYUNsaWVudC5Qcm90",
            "b2NvbC5Qcm90b2J1ZmIGcHJvdG8z"));
      // Parses the bytes and resolves their imports against the three dependency descriptors
      // passed in, so those must match the serialized import list. The outer GeneratedClrTypeInfo
      // has null for top-level enums, meaning none are registered here, followed by forty-two
      // message entries. The library pairs entries with messages by position and pairs property
      // names with each message's fields by position. For example, the ContentShareEventArgs entry
      // lists six names, EventType through Error, bound to its first through sixth fields.
      // Reordering names or entries would bind accessors to the wrong fields or make building
      // fail.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientEnumsReflection.Descriptor, global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor, global::SeldaNix.MediaClient.Protocol.Protobuf.ResponseModelsReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.AudioContentShareEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.AudioContentShareEventArgs.Parser, new[]{ "EventType", "ErrorCode" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareEventArgs.Parser, new[]{ "EventType", "NewState", "OldState", "ContentShareInfo", "Participant", "Error" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareTokenEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareTokenEventArgs.Parser, new[]{ "GrantDirection" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.CollaborationTokenEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.CollaborationTokenEventArgs.Parser, new[]{ "TokenStatus", "AcquisitionMode" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.ContentStreamEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.ContentStreamEventArgs.Parser, new[]{ "Enabled" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.DCPConnectionStatusEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.DCPConnectionStatusEventArgs.Parser, new[]{ "ConnectionStatus" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.DisplayDeviceEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.DisplayDeviceEventArgs.Parser, new[]{ "LayoutChanged", "EndSharing" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.LocalAudioEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.LocalAudioEventArgs.Parser, new[]{ "IsMuted" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.LocalVideoEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.LocalVideoEventArgs.Parser, new[]{ "IsMuted" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientDeinitializedEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientDeinitializedEventArgs.Parser, new[]{ "Result" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientDeinitializingEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientDeinitializingEventArgs.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionCapabilities), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionCapabilities.Parser, new[]{ "RequiredAttributes" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientCapabilities), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientCapabilities.Parser, new[]{ "MediaSessionCapabilities", "CollaborationCapabilities" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientInitializedEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientInitializedEventArgs.Parser, new[]{ "Result", "MediaClientCapabilities" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientInitializingEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientInitializingEventArgs.Parser, new[]{ "Settings" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientStateChangedEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientStateChangedEventArgs.Parser, new[]{ "OldValue", "NewValue" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDegradationEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDegradationEventArgs.Parser, new[]{ "Degradations" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceAttachedEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceAttachedEventArgs.Parser, new[]{ "DeviceType", "DeviceId", "DeviceName", "DeviceAttachResult", "DeviceAttachError" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorEventArgs.Parser, new[]{ "DeviceType", "DeviceId", "DeviceName", "DeviceError" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceEventArgs.Parser, new[]{ "Devices", "Error" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaFailedEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaFailedEventArgs.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaLostEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaLostEventArgs.Parser, new[]{ "EventType" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaRecoveredEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaRecoveredEventArgs.Parser, new[]{ "EventType" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionConnectedEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionConnectedEventArgs.Parser, new[]{ "Result", "Settings", "SessionInfo" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionConnectingEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionConnectingEventArgs.Parser, new[]{ "Settings" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionDisconnectedEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionDisconnectedEventArgs.Parser, new[]{ "Result", "DisconnectInfo" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionDisconnectingEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionDisconnectingEventArgs.Parser, new[]{ "SessionInfo" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionStateChangedEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionStateChangedEventArgs.Parser, new[]{ "OldValue", "NewValue" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionStatisticsEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionStatisticsEventArgs.Parser, new[]{ "Statistics", "HasError", "SequenceNumber" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.RemoteAudioEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.RemoteAudioEventArgs.Parser, new[]{ "Enabled" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.RemoteVideoEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.RemoteVideoEventArgs.Parser, new[]{ "Enabled" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.VideoCaptureEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.VideoCaptureEventArgs.Parser, new[]{ "CaptureInfo" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.VideoQualityIndexChangedEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.VideoQualityIndexChangedEventArgs.Parser, new[]{ "NewValue", "Reason" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.VideoResourcesLimitedEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.VideoResourcesLimitedEventArgs.Parser, new[]{ "Reason" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.VideoShareSessionCloseEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.VideoShareSessionCloseEventArgs.Parser, new[]{ "Caller", "CallGuid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.VideoShareSessionOpenEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.VideoShareSessionOpenEventArgs.Parser, new[]{ "HdsUrl", "HlsUrl", "ContentId", "VideoFiles", "Caller", "CallGuid", "CallGuidInternal" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.VideoShareSessionPauseEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.VideoShareSessionPauseEventArgs.Parser, new[]{ "Caller", "CallGuid", "Position" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.VideoShareSessionPlayEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.VideoShareSessionPlayEventArgs.Parser, new[]{ "Caller", "CallGuid", "Position" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareTokenRevokeCompletedEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareTokenRevokeCompletedEventArgs.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.CollaborationTokenRevokeCompletedEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.CollaborationTokenRevokeCompletedEventArgs.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.AnalyticsDataEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.AnalyticsDataEventArgs.Parser, new[]{ "Data" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.AudioConferenceEventArgs), global::SeldaNix.MediaClient.Protocol.Protobuf.AudioConferenceEventArgs.Parser, new[]{ "Data" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
