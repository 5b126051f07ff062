/*
 * Protobuf message class for a response header holding a request id, a gateway id, a sink id and
 * an ErrorCode result. Fields are set through properties, written to the wire by WriteTo in
 * field-number order, sized by CalculateSize and read back by MergeFrom. As in proto3, default
 * values are left off the wire. Tags the class does not know are gathered into _unknownFields on
 * read and written out again, so a round trip keeps them. Equality, hashing, cloning and merging
 * all cover the four fields plus the unknown fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace IxsaZa {

  #region Messages
  public sealed class ResponseHeader : pb::IMessage<ResponseHeader> {
    /// <summary>
    /// Shared parser; its factory creates an empty ResponseHeader for the parser to fill.
    /// </summary>
    private static readonly pb::MessageParser<ResponseHeader> _parser = new pb::MessageParser<ResponseHeader>(() => new ResponseHeader());
    /// <summary>
    /// Stays null until an unknown field is read or merged in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "req_id" field.</summary>
    public const int ReqIdFieldNumber = 1;
    private ulong reqId_;

    /// <summary>Field number for the "gw_id" field.</summary>
    public const int GwIdFieldNumber = 2;
    /// <summary>
    /// Strings start empty and the setters refuse null, so the Length checks below can stand for
    /// "is set".
    /// </summary>
    private string gwId_ = "";

    /// <summary>Field number for the "sink_id" field.</summary>
    public const int SinkIdFieldNumber = 3;
    private string sinkId_ = "";

    /// <summary>Field number for the "res" field.</summary>
    public const int ResFieldNumber = 4;
    /// <summary>
    /// 0 is ErrorCode.Ok, so an Ok result counts as unset and is not written.
    /// </summary>
    private global::IxsaZa.ResponseHeader.Types.ErrorCode res_ = 0;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ResponseHeader> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor at index 5 among the message types of
      // WirepasSendMessageReflection.Descriptor.
      get { return global::IxsaZa.WirepasSendMessageReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResponseHeader() {
}

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResponseHeader(ResponseHeader other) : this() {
      reqId_ = other.reqId_;
      gwId_ = other.gwId_;
      sinkId_ = other.sinkId_;
      res_ = other.res_;
      // Strings are immutable, so sharing them is enough; the unknown field set is cloned so the
      // copy can change independently.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResponseHeader Clone() {
      return new ResponseHeader(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong ReqId {
      get { return reqId_; }
      set {
        reqId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GwId {
      get { return gwId_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the string fields
        // non-null.
        gwId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SinkId {
      get { return sinkId_; }
      set {
        sinkId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::IxsaZa.ResponseHeader.Types.ErrorCode Res {
      get { return res_; }
      set {
        res_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ResponseHeader);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ResponseHeader other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ReqId != other.ReqId) return false;
      if (GwId != other.GwId) return false;
      if (SinkId != other.SinkId) return false;
      if (Res != other.Res) return false;
      // Unknown fields take part in equality, so two headers with the same four fields but
      // different extra data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Fields at their default value are left out of the XOR, matching how they are left off the
      // wire.
      if (ReqId != 0UL) hash ^= ReqId.GetHashCode();
      if (GwId.Length != 0) hash ^= GwId.GetHashCode();
      if (SinkId.Length != 0) hash ^= SinkId.GetHashCode();
      if (Res != 0) hash ^= Res.GetHashCode();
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
        // A tag byte is the field number shifted left three bits, ORed with the wire type. So 8 is
        // field 1 as a varint, 18 is field 2 length-delimited, 26 is field 3 length-delimited and
        // 32 is field 4 as a varint.
        output.WriteRawTag(8);
        output.WriteUInt64(ReqId);
      }
      if (GwId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(GwId);
      }
      if (SinkId.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(SinkId);
      }
      if (Res != 0) {
        output.WriteRawTag(32);
        output.WriteEnum((int) Res);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ReqId != 0UL) {
        // One byte for the tag, since every field number here is below 16, plus the encoded value:
        // a ReqId of 300 takes 1 + 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(ReqId);
      }
      if (GwId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GwId);
      }
      if (SinkId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SinkId);
      }
      if (Res != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Res);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ResponseHeader other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging can set a field but never reset it to 0,
      // empty or Ok.
      if (other.ReqId != 0UL) {
        ReqId = other.ReqId;
      }
      if (other.GwId.Length != 0) {
        GwId = other.GwId;
      }
      if (other.SinkId.Length != 0) {
        SinkId = other.SinkId;
      }
      if (other.Res != 0) {
        Res = other.Res;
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
            // Unrecognised tags are kept rather than dropped, so WriteTo can emit them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            ReqId = input.ReadUInt64();
            break;
          }
          case 18: {
            GwId = input.ReadString();
            break;
          }
          case 26: {
            SinkId = input.ReadString();
            break;
          }
          case 32: {
            // Assigned without a range check, so a number outside ErrorCode is kept as a plain
            // enum value.
            res_ = (global::IxsaZa.ResponseHeader.Types.ErrorCode) input.ReadEnum();
            break;
          }
        }
      }
    }

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// OriginalName keeps the proto names that the JSON formatter and parser use; the numbers are
      /// what goes on the wire.
      /// </summary>
      public enum ErrorCode {
        [pbr::OriginalName("OK")] Ok = 0,
        [pbr::OriginalName("INTERNAL_ERROR")] InternalError = 1,
        [pbr::OriginalName("INVALID_SINK_ID")] InvalidSinkId = 2,
        [pbr::OriginalName("INVALID_ROLE")] InvalidRole = 3,
        [pbr::OriginalName("INVALID_NETWORK_ADDRESS")] InvalidNetworkAddress = 4,
        [pbr::OriginalName("INVALID_NETWORK_CHANNEL")] InvalidNetworkChannel = 5,
        [pbr::OriginalName("INVALID_CHANNEL_MAP")] InvalidChannelMap = 6,
        [pbr::OriginalName("INVALID_NETWORK_KEYS")] InvalidNetworkKeys = 7,
        [pbr::OriginalName("INVALID_AC_RANGE")] InvalidAcRange = 8,
        [pbr::OriginalName("INVALID_SINK_STATE")] InvalidSinkState = 9,
        [pbr::OriginalName("INVALID_DEST_ADDRESS")] InvalidDestAddress = 10,
        [pbr::OriginalName("INVALID_DEST_ENDPOINT")] InvalidDestEndpoint = 11,
        [pbr::OriginalName("INVALID_SRC_ENDPOINT")] InvalidSrcEndpoint = 12,
        [pbr::OriginalName("INVALID_QOS")] InvalidQos = 13,
        [pbr::OriginalName("INVALID_DATA_PAYLOAD")] InvalidDataPayload = 14,
        [pbr::OriginalName("INVALID_SCRATCHPAD")] InvalidScratchpad = 15,
        [pbr::OriginalName("INVALID_SCRATCHPAD_SIZE")] InvalidScratchpadSize = 16,
        [pbr::OriginalName("INVLAID_SEQUENCE_NUMBER")] InvlaidSequenceNumber = 17,
        [pbr::OriginalName("INVALID_REBOOT_DELAY")] InvalidRebootDelay = 18,
        [pbr::OriginalName("INVALID_DIAG_INTERVAL")] InvalidDiagInterval = 19,
        [pbr::OriginalName("INVALID_APP_CONFIG")] InvalidAppConfig = 20,
        [pbr::OriginalName("INVALID_PARAM")] InvalidParam = 21,
        [pbr::OriginalName("NO_SCRATCHPAD_PRESENT")] NoScratchpadPresent = 22,
        [pbr::OriginalName("ACCESS_DENIED")] AccessDenied = 23,
        [pbr::OriginalName("REQUEST_NEEDS_SINK_ID")] RequestNeedsSinkId = 24,
      }

    }
    #endregion

  }
  #endregion

}

#endregion Designer generated code
