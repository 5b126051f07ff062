#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace IxsaZa {

  #region Messages
  /// <summary>
  /// Request message with nine fields plus unknown ones. Scalars at 0 or false and an empty payload
  /// are not written, so on receipt they cannot be told apart from unset.
  /// </summary>
  public sealed class SendPacketReq : pb::IMessage<SendPacketReq>
  {
    private static readonly pb::MessageParser<SendPacketReq> _parser = new pb::MessageParser<SendPacketReq>(() => new SendPacketReq());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SendPacketReq> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The index is this message's position in the file descriptor of
      // WirepasSendMessageReflection and must follow the message order there.
      get { return global::IxsaZa.WirepasSendMessageReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SendPacketReq() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SendPacketReq(SendPacketReq other) : this() {
      // The header is cloned so that changes to the copy's header do not reach the original.
      // Payload is an immutable ByteString, so sharing it is enough.
      header_ = other.header_ != null ? other.header_.Clone() : null;
      destinationAddress_ = other.destinationAddress_;
      sourceEndpoint_ = other.sourceEndpoint_;
      destinationEndpoint_ = other.destinationEndpoint_;
      qos_ = other.qos_;
      payload_ = other.payload_;
      initialDelayMs_ = other.initialDelayMs_;
      isUnackCsmaCa_ = other.isUnackCsmaCa_;
      hopLimit_ = other.hopLimit_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SendPacketReq Clone() {
      return new SendPacketReq(this);
    }

    /// <summary>Field number for the "header" field.</summary>
    public const int HeaderFieldNumber = 1;
    private global::IxsaZa.RequestHeader header_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::IxsaZa.RequestHeader Header {
      get { return header_; }
      set {
        header_ = value;
      }
    }

    /// <summary>Field number for the "destination_address" field.</summary>
    public const int DestinationAddressFieldNumber = 2;
    private uint destinationAddress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DestinationAddress {
      get { return destinationAddress_; }
      set {
        destinationAddress_ = value;
      }
    }

    /// <summary>Field number for the "source_endpoint" field.</summary>
    public const int SourceEndpointFieldNumber = 3;
    private uint sourceEndpoint_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint SourceEndpoint {
      get { return sourceEndpoint_; }
      set {
        sourceEndpoint_ = value;
      }
    }

    /// <summary>Field number for the "destination_endpoint" field.</summary>
    public const int DestinationEndpointFieldNumber = 4;
    private uint destinationEndpoint_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DestinationEndpoint {
      get { return destinationEndpoint_; }
      set {
        destinationEndpoint_ = value;
      }
    }

    /// <summary>Field number for the "qos" field.</summary>
    public const int QosFieldNumber = 5;
    private uint qos_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint Qos {
      get { return qos_; }
      set {
        qos_ = value;
      }
    }

    /// <summary>Field number for the "payload" field.</summary>
    public const int PayloadFieldNumber = 6;
    private pb::ByteString payload_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Payload {
      get { return payload_; }
      set {
        // Null is rejected. Assign ByteString.Empty to clear the payload.
        payload_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "initial_delay_ms" field.</summary>
    public const int InitialDelayMsFieldNumber = 7;
    private uint initialDelayMs_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint InitialDelayMs {
      get { return initialDelayMs_; }
      set {
        initialDelayMs_ = value;
      }
    }

    /// <summary>Field number for the "is_unack_csma_ca" field.</summary>
    public const int IsUnackCsmaCaFieldNumber = 8;
    private bool isUnackCsmaCa_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsUnackCsmaCa {
      get { return isUnackCsmaCa_; }
      set {
        isUnackCsmaCa_ = value;
      }
    }

    /// <summary>Field number for the "hop_limit" field.</summary>
    public const int HopLimitFieldNumber = 9;
    private uint hopLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint HopLimit {
      get { return hopLimit_; }
      set {
        hopLimit_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SendPacketReq);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SendPacketReq other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles one or both headers being null before it compares contents.
      if (!object.Equals(Header, other.Header)) return false;
      if (DestinationAddress != other.DestinationAddress) return false;
      if (SourceEndpoint != other.SourceEndpoint) return false;
      if (DestinationEndpoint != other.DestinationEndpoint) return false;
      if (Qos != other.Qos) return false;
      // ByteString overloads != to compare contents, not references.
      if (Payload != other.Payload) return false;
      if (InitialDelayMs != other.InitialDelayMs) return false;
      if (IsUnackCsmaCa != other.IsUnackCsmaCa) return false;
      if (HopLimit != other.HopLimit) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A null header adds nothing to the hash, as with any field at its default.
      if (header_ != null) hash ^= Header.GetHashCode();
      if (DestinationAddress != 0) hash ^= DestinationAddress.GetHashCode();
      if (SourceEndpoint != 0) hash ^= SourceEndpoint.GetHashCode();
      if (DestinationEndpoint != 0) hash ^= DestinationEndpoint.GetHashCode();
      if (Qos != 0) hash ^= Qos.GetHashCode();
      if (Payload.Length != 0) hash ^= Payload.GetHashCode();
      if (InitialDelayMs != 0) hash ^= InitialDelayMs.GetHashCode();
      if (IsUnackCsmaCa != false) hash ^= IsUnackCsmaCa.GetHashCode();
      if (HopLimit != 0) hash ^= HopLimit.GetHashCode();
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
      if (header_ != null) {
        // Tag 10 is field 1, wire type 2, so the header is written with a length prefix.
        output.WriteRawTag(10);
        output.WriteMessage(Header);
      }
      if (DestinationAddress != 0) {
        // Tags 16, 24, 32, 40, 56, 64 and 72 are fields 2, 3, 4, 5, 7, 8 and 9 with wire type 0.
        // For example, 9 << 3 | 0 = 72.
        output.WriteRawTag(16);
        output.WriteUInt32(DestinationAddress);
      }
      if (SourceEndpoint != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(SourceEndpoint);
      }
      if (DestinationEndpoint != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(DestinationEndpoint);
      }
      if (Qos != 0) {
        output.WriteRawTag(40);
        output.WriteUInt32(Qos);
      }
      if (Payload.Length != 0) {
        // Tag 50 is field 6, wire type 2: 6 << 3 | 2.
        output.WriteRawTag(50);
        output.WriteBytes(Payload);
      }
      if (InitialDelayMs != 0) {
        output.WriteRawTag(56);
        output.WriteUInt32(InitialDelayMs);
      }
      if (IsUnackCsmaCa != false) {
        output.WriteRawTag(64);
        output.WriteBool(IsUnackCsmaCa);
      }
      if (HopLimit != 0) {
        output.WriteRawTag(72);
        output.WriteUInt32(HopLimit);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (header_ != null) {
        // ComputeMessageSize includes the nested message's length prefix. The leading 1 is the tag
        // byte.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Header);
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
      if (Qos != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Qos);
      }
      if (Payload.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Payload);
      }
      if (InitialDelayMs != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(InitialDelayMs);
      }
      if (IsUnackCsmaCa != false) {
        // One tag byte plus one byte for the bool varint.
        size += 1 + 1;
      }
      if (HopLimit != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(HopLimit);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SendPacketReq other) {
      if (other == null) {
        return;
      }
      if (other.header_ != null) {
        // A header present on both sides is merged field by field rather than replaced. Header
        // fields at their default in other keep this instance's values.
        if (header_ == null) {
          Header = new global::IxsaZa.RequestHeader();
        }
        Header.MergeFrom(other.Header);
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
      if (other.Qos != 0) {
        Qos = other.Qos;
      }
      if (other.Payload.Length != 0) {
        Payload = other.Payload;
      }
      if (other.InitialDelayMs != 0) {
        InitialDelayMs = other.InitialDelayMs;
      }
      if (other.IsUnackCsmaCa != false) {
        IsUnackCsmaCa = other.IsUnackCsmaCa;
      }
      if (other.HopLimit != 0) {
        HopLimit = other.HopLimit;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A header that appears more than once in the input is merged into the same instance,
            // as protobuf requires for message fields.
            if (header_ == null) {
              Header = new global::IxsaZa.RequestHeader();
            }
            input.ReadMessage(Header);
            break;
          }
          case 16: {
            DestinationAddress = input.ReadUInt32();
            break;
          }
          case 24: {
            SourceEndpoint = input.ReadUInt32();
            break;
          }
          case 32: {
            DestinationEndpoint = input.ReadUInt32();
            break;
          }
          case 40: {
            Qos = input.ReadUInt32();
            break;
          }
          case 50: {
            // A later occurrence of a scalar or bytes field replaces the earlier one.
            Payload = input.ReadBytes();
            break;
          }
          case 56: {
            InitialDelayMs = input.ReadUInt32();
            break;
          }
          case 64: {
            IsUnackCsmaCa = input.ReadBool();
            break;
          }
          case 72: {
            HopLimit = input.ReadUInt32();
            break;
          }
        }
      }
    }
  }
  #endregion

}

#endregion Designer generated code
