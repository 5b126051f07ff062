#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace IxsaZa {

  #region Messages
  public sealed partial class DataPacket : pb::IMessage<DataPacket>
  {
    /// <summary>
    /// The parser builds every message from a fresh, empty DataPacket.
    /// </summary>
    private static readonly pb::MessageParser<DataPacket> _parser = new pb::MessageParser<DataPacket>(() => new DataPacket());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DataPacket> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 2 must match this message's position among the message types of the reflection
      // descriptor.
      get { return global::IxsaZa.WirepasMessageReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DataPacket() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DataPacket(DataPacket other) : this() {
      // The header is deep-cloned so that edits to the copy never reach the original. The payload
      // can be shared because ByteString is immutable.
      packetHeader_ = other.packetHeader_ != null ? other.packetHeader_.Clone() : null;
      sourceAddress_ = other.sourceAddress_;
      destinationAddress_ = other.destinationAddress_;
      sourceEndpoint_ = other.sourceEndpoint_;
      destinationEndpoint_ = other.destinationEndpoint_;
      travelTimeMs_ = other.travelTimeMs_;
      rxTimeMsEpoch_ = other.rxTimeMsEpoch_;
      qos_ = other.qos_;
      payload_ = other.payload_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DataPacket Clone() {
      return new DataPacket(this);
    }

    /// <summary>Field number for the "packet_header" field.</summary>
    public const int PacketHeaderFieldNumber = 1;
    private global::IxsaZa.PacketHeader packetHeader_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::IxsaZa.PacketHeader PacketHeader {
      get { return packetHeader_; }
      set {
        packetHeader_ = value;
      }
    }

    /// <summary>Field number for the "source_address" field.</summary>
    public const int SourceAddressFieldNumber = 2;
    private uint sourceAddress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SourceAddress {
      get { return sourceAddress_; }
      set {
        sourceAddress_ = value;
      }
    }

    /// <summary>Field number for the "destination_address" field.</summary>
    public const int DestinationAddressFieldNumber = 3;
    private uint destinationAddress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DestinationAddress {
      get { return destinationAddress_; }
      set {
        destinationAddress_ = value;
      }
    }

    /// <summary>Field number for the "source_endpoint" field.</summary>
    public const int SourceEndpointFieldNumber = 4;
    private uint sourceEndpoint_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SourceEndpoint {
      get { return sourceEndpoint_; }
      set {
        sourceEndpoint_ = value;
      }
    }

    /// <summary>Field number for the "destination_endpoint" field.</summary>
    public const int DestinationEndpointFieldNumber = 5;
    private uint destinationEndpoint_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DestinationEndpoint {
      get { return destinationEndpoint_; }
      set {
        destinationEndpoint_ = value;
      }
    }

    /// <summary>Field number for the "travel_time_ms" field.</summary>
    public const int TravelTimeMsFieldNumber = 6;
    private uint travelTimeMs_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint TravelTimeMs {
      get { return travelTimeMs_; }
      set {
        travelTimeMs_ = value;
      }
    }

    /// <summary>Field number for the "rx_time_ms_epoch" field.</summary>
    public const int RxTimeMsEpochFieldNumber = 7;
    private ulong rxTimeMsEpoch_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong RxTimeMsEpoch {
      get { return rxTimeMsEpoch_; }
      set {
        rxTimeMsEpoch_ = value;
      }
    }

    /// <summary>Field number for the "qos" field.</summary>
    public const int QosFieldNumber = 8;
    private uint qos_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint Qos {
      get { return qos_; }
      set {
        qos_ = value;
      }
    }

    /// <summary>Field number for the "payload" field.</summary>
    public const int PayloadFieldNumber = 9;
    /// <summary>
    /// Payload is never null. It starts empty, and the setter throws on null instead of storing it.
    /// </summary>
    private pb::ByteString payload_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Payload {
      get { return payload_; }
      set {
        payload_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A null argument or any other type gives null from the cast, so the result is false.
      return Equals(other as DataPacket);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DataPacket other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The headers are compared by value. Two missing headers count as equal.
      if (!object.Equals(PacketHeader, other.PacketHeader)) return false;
      if (SourceAddress != other.SourceAddress) return false;
      if (DestinationAddress != other.DestinationAddress) return false;
      if (SourceEndpoint != other.SourceEndpoint) return false;
      if (DestinationEndpoint != other.DestinationEndpoint) return false;
      if (TravelTimeMs != other.TravelTimeMs) return false;
      if (RxTimeMsEpoch != other.RxTimeMsEpoch) return false;
      if (Qos != other.Qos) return false;
      if (Payload != other.Payload) return false;
      // Unknown fields kept from parsing also take part in equality.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Fields at their default (0, empty, null) are left out of the hash, in the same way WriteTo
      // leaves them off the wire.
      int hash = 1;
      if (packetHeader_ != null) hash ^= PacketHeader.GetHashCode();
      if (SourceAddress != 0) hash ^= SourceAddress.GetHashCode();
      if (DestinationAddress != 0) hash ^= DestinationAddress.GetHashCode();
      if (SourceEndpoint != 0) hash ^= SourceEndpoint.GetHashCode();
      if (DestinationEndpoint != 0) hash ^= DestinationEndpoint.GetHashCode();
      if (TravelTimeMs != 0) hash ^= TravelTimeMs.GetHashCode();
      if (RxTimeMsEpoch != 0UL) hash ^= RxTimeMsEpoch.GetHashCode();
      if (Qos != 0) hash ^= Qos.GetHashCode();
      if (Payload.Length != 0) hash ^= Payload.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is (field number << 3) | wire type. 10 is field 1 with length-delimited type 2,
      // and 16 is field 2 with varint type 0. A field at its default is not written, so a reader
      // cannot tell zero from absent.
      if (packetHeader_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(PacketHeader);
      }
      if (SourceAddress != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(SourceAddress);
      }
      if (DestinationAddress != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(DestinationAddress);
      }
      if (SourceEndpoint != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(SourceEndpoint);
      }
      if (DestinationEndpoint != 0) {
        output.WriteRawTag(40);
        output.WriteUInt32(DestinationEndpoint);
      }
      if (TravelTimeMs != 0) {
        output.WriteRawTag(48);
        output.WriteUInt32(TravelTimeMs);
      }
      if (RxTimeMsEpoch != 0UL) {
        // 56 is field 7 as a varint. The 64-bit time needs up to 10 varint bytes, compared with 5
        // for the uint32 fields.
        output.WriteRawTag(56);
        output.WriteUInt64(RxTimeMsEpoch);
      }
      if (Qos != 0) {
        output.WriteRawTag(64);
        output.WriteUInt32(Qos);
      }
      if (Payload.Length != 0) {
        // 74 is field 9 with length-delimited type 2. An empty payload is never written.
        output.WriteRawTag(74);
        output.WriteBytes(Payload);
      }
      // Unknown fields read earlier are written back after the known ones, so passing a packet
      // through keeps them.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (packetHeader_ != null) {
        // Each "1 +" is the tag byte, which is one byte because field numbers 1 to 15 encode below
        // 128. For example, SourceAddress 300 costs 1 + 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PacketHeader);
      }
      if (SourceAddress != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SourceAddress);
      }
      if (DestinationAddress != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DestinationAddress);
      }
      if (SourceEndpoint != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SourceEndpoint);
      }
      if (DestinationEndpoint != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DestinationEndpoint);
      }
      if (TravelTimeMs != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(TravelTimeMs);
      }
      if (RxTimeMsEpoch != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(RxTimeMsEpoch);
      }
      if (Qos != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Qos);
      }
      if (Payload.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Payload);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DataPacket other) {
      // Merging from null leaves this packet unchanged.
      if (other == null) {
        return;
      }
      // The header is merged field by field into any existing header, not replaced.
      if (other.packetHeader_ != null) {
        if (packetHeader_ == null) {
          PacketHeader = new global::IxsaZa.PacketHeader();
        }
        PacketHeader.MergeFrom(other.PacketHeader);
      }
      // Only non-zero values overwrite, so a zero in other can never clear a value set here.
      if (other.SourceAddress != 0) {
        SourceAddress = other.SourceAddress;
      }
      if (other.DestinationAddress != 0) {
        DestinationAddress = other.DestinationAddress;
      }
      if (other.SourceEndpoint != 0) {
        SourceEndpoint = other.SourceEndpoint;
      }
      if (other.DestinationEndpoint != 0) {
        DestinationEndpoint = other.DestinationEndpoint;
      }
      if (other.TravelTimeMs != 0) {
        TravelTimeMs = other.TravelTimeMs;
      }
      if (other.RxTimeMsEpoch != 0UL) {
        RxTimeMsEpoch = other.RxTimeMsEpoch;
      }
      if (other.Qos != 0) {
        Qos = other.Qos;
      }
      if (other.Payload.Length != 0) {
        // The payload is replaced whole, not appended to.
        Payload = other.Payload;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags are kept and not dropped, so WriteTo can emit them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Several header occurrences on the wire merge into one header.
            if (packetHeader_ == null) {
              PacketHeader = new global::IxsaZa.PacketHeader();
            }
            input.ReadMessage(PacketHeader);
            break;
          }
          case 16: {
            // A repeated scalar field keeps the last value read.
            SourceAddress = input.ReadUInt32();
            break;
          }
          case 24: {
            DestinationAddress = input.ReadUInt32();
            break;
          }
          case 32: {
            SourceEndpoint = input.ReadUInt32();
            break;
          }
          case 40: {
            DestinationEndpoint = input.ReadUInt32();
            break;
          }
          case 48: {
            TravelTimeMs = input.ReadUInt32();
            break;
          }
          case 56: {
            RxTimeMsEpoch = input.ReadUInt64();
            break;
          }
          case 64: {
            Qos = input.ReadUInt32();
            break;
          }
          case 74: {
            Payload = input.ReadBytes();
            break;
          }
        }
      }
    }
  }
  #endregion

}

#endregion Designer generated code
