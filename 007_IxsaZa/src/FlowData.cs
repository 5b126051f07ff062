#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace IxsaZa {

  #region Messages
  /// <summary>
  /// Wrapper holding at most one DataPacket, carried as field 1.
  /// </summary>
  public sealed class FlowData : pb::IMessage<FlowData>
  {
    private static readonly pb::MessageParser<FlowData> _parser = new pb::MessageParser<FlowData>(() => new FlowData());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FlowData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 must match this message's position among the message types of the reflection
      // descriptor.
      get { return global::IxsaZa.WirepasMessageReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlowData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlowData(FlowData other) : this() {
      // The packet is deep-cloned, so the copy and the original share no mutable DataPacket.
      dataPacket_ = other.dataPacket_ != null ? other.dataPacket_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlowData Clone() {
      return new FlowData(this);
    }

    /// <summary>Field number for the "data_packet" field.</summary>
    public const int DataPacketFieldNumber = 1;
    private global::IxsaZa.DataPacket dataPacket_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::IxsaZa.DataPacket DataPacket {
      get { return dataPacket_; }
      set {
        dataPacket_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A null argument or any other type gives null from the cast, so the result is false.
      return Equals(other as FlowData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FlowData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The packets are compared by value through DataPacket.Equals. Two missing packets count as
      // equal.
      if (!object.Equals(DataPacket, other.DataPacket)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (dataPacket_ != null) hash ^= DataPacket.GetHashCode();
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
      if (dataPacket_ != null) {
        // Tag 10 is field 1, length-delimited. With no packet set, nothing is written for it, and
        // an empty FlowData encodes to zero bytes.
        output.WriteRawTag(10);
        output.WriteMessage(DataPacket);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (dataPacket_ != null) {
        // This is one tag byte plus the packet's length prefix and body, all included by
        // ComputeMessageSize.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DataPacket);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FlowData other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      if (other.dataPacket_ != null) {
        // The incoming packet merges into any existing one under DataPacket's merge rules, so zero
        // fields in it keep the values already here.
        if (dataPacket_ == null) {
          DataPacket = new global::IxsaZa.DataPacket();
        }
        DataPacket.MergeFrom(other.DataPacket);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags are kept so they can be written back out.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A packet field seen twice on the wire merges into the same DataPacket.
            if (dataPacket_ == null) {
              DataPacket = new global::IxsaZa.DataPacket();
            }
            input.ReadMessage(DataPacket);
            break;
          }
        }
      }
    }
  }
  #endregion

}

#endregion Designer generated code
