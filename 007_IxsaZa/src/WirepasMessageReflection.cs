#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace IxsaZa {

  /// <summary>Holder for reflection information generated from Model/Wirepas/Protos/WirepasMessage.proto</summary>
  public static class WirepasMessageReflection {

    #region Descriptor
    /// <summary>File descriptor for Model/Wirepas/Protos/WirepasMessage.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first use of the class. The Descriptor property of each of the four
    /// message types depends on it.
    /// </summary>
    static WirepasMessageReflection() {
      // A serialized file descriptor. It and the type list below must stay in step, message for
      // message and field for field.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CilNb2RlbC9XaXJlcGFzL1Byb3Rvcy9XaXJlcGFzTWVzc2FnZS5wcm90bxIV",
            "V2lyZXBhc1Byb3RvYnVmU2NoZW1hIkEKC1dpcmVwYXNGbG93EjIKCWZsb3df",
            "ZGF0YRgBIAEoCzIfLldpcmVwYXNQcm90b2J1ZlNjaGVtYS5GbG93RGF0YSJC",
            "CghGbG93RGF0YRI2CgtkYXRhX3BhY2tldBgBIAEoCzIhLldpcmVwYXNQcm90",
            "b2J1ZlNjaGVtYS5EYXRhUGFja2V0IoQCCgpEYXRhUGFja2V0EjoKDXBhY2tl",
            "dF9oZWFkZXIYASABKAsyIy5XaXJlcGFzUHJvdG9idWZTY2hlbWEuUGFja2V0",
            "SGVhZGVyEhYKDnNvdXJjZV9hZGRyZXNzGAIgASgNEhsKE2Rlc3RpbmF0aW9u",
            "X2FkZHJlc3MYAyABKA0SFwoPc291cmNlX2VuZHBvaW50GAQgASgNEhwKFGRl",
            "c3RpbmF0aW9uX2VuZHBvaW50GAUgASgNEhYKDnRyYXZlbF90aW1lX21zGAYg",
            "ASgNEhgKEHJ4X3RpbWVfbXNfZXBvY2gYByABKAQSCwoDcW9zGAggASgNEg8K",
            "B3BheWxvYWQYCSABKAwiQAoMUGFja2V0SGVhZGVyEg0KBWd3X2lkGAEgASgJ",
            "Eg8KB3NpbmtfaWQYAiABKAkSEAoIZXZlbnRfaWQYAyABKA1CCaoCBkl4c2Fa",
            "YWIGcHJvdG8z"));
      // There are no dependency files. Type entries follow the message order in the descriptor,
      // which is why WirepasFlow is index 0. Each name list follows field order, so DataPacket
      // lists nine. The nulls are oneof names, nested enums and nested types.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::IxsaZa.WirepasFlow), global::IxsaZa.WirepasFlow.Parser, new[]{ "FlowData" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::IxsaZa.FlowData), global::IxsaZa.FlowData.Parser, new[]{ "DataPacket" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::IxsaZa.DataPacket), global::IxsaZa.DataPacket.Parser, new[]{ "PacketHeader", "SourceAddress", "DestinationAddress", "SourceEndpoint", "DestinationEndpoint", "TravelTimeMs", "RxTimeMsEpoch", "Qos", "Payload" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::IxsaZa.PacketHeader), global::IxsaZa.PacketHeader.Parser, new[]{ "GwId", "SinkId", "EventId" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
