#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace IxsaZa {

  #region Messages
  /// <summary>
  /// Top-level message of WirepasMessage.proto, wrapping a single FlowData. A null FlowData is the
  /// absent field and is not written.
  /// </summary>
  public sealed class WirepasFlow : pb::IMessage<WirepasFlow>
  {
    private static readonly pb::MessageParser<WirepasFlow> _parser = new pb::MessageParser<WirepasFlow>(() => new WirepasFlow());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WirepasFlow> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 matches the first entry of the type info list in WirepasMessageReflection. Both
      // follow the message order in the descriptor.
      get { return global::IxsaZa.WirepasMessageReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WirepasFlow() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WirepasFlow(WirepasFlow other) : this() {
      // FlowData is deep-copied so the clone shares no mutable message with the original.
      flowData_ = other.flowData_ != null ? other.flowData_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WirepasFlow Clone() {
      return new WirepasFlow(this);
    }

    /// <summary>Field number for the "flow_data" field.</summary>
    public const int FlowDataFieldNumber = 1;
    private global::IxsaZa.FlowData flowData_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::IxsaZa.FlowData FlowData {
      get { return flowData_; }
      set {
        flowData_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as WirepasFlow);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WirepasFlow other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(FlowData, other.FlowData)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // An absent FlowData adds nothing to the hash, which keeps the hash consistent with Equals.
      if (flowData_ != null) hash ^= FlowData.GetHashCode();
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
      if (flowData_ != null) {
        // Tag 10 is field 1, wire type 2.
        output.WriteRawTag(10);
        output.WriteMessage(FlowData);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (flowData_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FlowData);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(WirepasFlow other) {
      if (other == null) {
        return;
      }
      if (other.flowData_ != null) {
        // When both sides have FlowData, the other's fields are merged into the existing one
        // instead of replacing it.
        if (flowData_ == null) {
          FlowData = new global::IxsaZa.FlowData();
        }
        FlowData.MergeFrom(other.FlowData);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags other than 10 are stored as unknown fields and written back unchanged.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Several occurrences of field 1 merge into the same FlowData instance.
            if (flowData_ == null) {
              FlowData = new global::IxsaZa.FlowData();
            }
            input.ReadMessage(FlowData);
            break;
          }
        }
      }
    }
  }
  #endregion

}

#endregion Designer generated code
