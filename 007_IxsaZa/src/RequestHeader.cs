#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace IxsaZa {

  #region Messages
  /// <summary>
  /// A message with two proto3 fields. A field at its default (0 or empty string) is not written,
  /// so default and unset look the same on the wire.
  /// </summary>
  public sealed class RequestHeader : pb::IMessage<RequestHeader>
  {
    /// <summary>
    /// One shared parser. Each parse creates a fresh instance through the factory lambda.
    /// </summary>
    private static readonly pb::MessageParser<RequestHeader> _parser = new pb::MessageParser<RequestHeader>(() => new RequestHeader());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RequestHeader> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::IxsaZa.WirepasSendMessageReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RequestHeader() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RequestHeader(RequestHeader other) : this() {
      // Strings are immutable, so copying the reference is enough. Unknown fields are cloned so
      // the copy can change on its own.
      reqId_ = other.reqId_;
      sinkId_ = other.sinkId_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RequestHeader Clone() {
      return new RequestHeader(this);
    }

    /// <summary>Field number for the "req_id" field.</summary>
    public const int ReqIdFieldNumber = 1;
    private ulong reqId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong ReqId {
      get { return reqId_; }
      set {
        reqId_ = value;
      }
    }

    /// <summary>Field number for the "sink_id" field.</summary>
    public const int SinkIdFieldNumber = 2;
    private string sinkId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SinkId {
      get { return sinkId_; }
      set {
        // Null is rejected. Assign an empty string to clear the field.
        sinkId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as RequestHeader);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RequestHeader other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ReqId != other.ReqId) return false;
      if (SinkId != other.SinkId) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Fields at their default are left out of the hash, matching their absence from the
      // encoding.
      if (ReqId != 0UL) hash ^= ReqId.GetHashCode();
      if (SinkId.Length != 0) hash ^= SinkId.GetHashCode();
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
      if (ReqId != 0UL) {
        // Tag 8 is field 1 with wire type 0 (varint): 1 << 3 | 0.
        output.WriteRawTag(8);
        output.WriteUInt64(ReqId);
      }
      if (SinkId.Length != 0) {
        // Tag 18 is field 2 with wire type 2 (length-delimited): 2 << 3 | 2.
        output.WriteRawTag(18);
        output.WriteString(SinkId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ReqId != 0UL) {
        // The leading 1 is the tag byte. Field numbers up to 15 fit their tag in a single byte.
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(ReqId);
      }
      if (SinkId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SinkId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RequestHeader other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging can never reset a field to 0 or empty.
      if (other.ReqId != 0UL) {
        ReqId = other.ReqId;
      }
      if (other.SinkId.Length != 0) {
        SinkId = other.SinkId;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags are kept and written back out by WriteTo, so fields this type does
            // not know survive a round trip.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            ReqId = input.ReadUInt64();
            break;
          }
          case 18: {
            SinkId = input.ReadString();
            break;
          }
        }
      }
    }
  }
  #endregion

}

#endregion Designer generated code
