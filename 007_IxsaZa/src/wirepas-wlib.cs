/*
 * Defines protobuf message classes and the file descriptor behind them, for a request chain in
 * which GenericMessage wraps a WirepasMessage in field 1 and WirepasMessage wraps a SendPacketReq
 * in field 6. WirepasSendMessageReflection builds the descriptor once from embedded bytes, and
 * each message's static Descriptor picks its entry from that list by position. Each message writes
 * only non-default fields in WriteTo, predicts the same byte count in CalculateSize, and rebuilds
 * itself tag by tag in MergeFrom. Tags it does not recognise are kept in _unknownFields, so a
 * parse followed by a write keeps them.
 */
using System;
using System.Text.Json;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

// This file include the classes represending Wirepas messages according to
// the Wirepas protobuf description

namespace IxsaZa
{
    /// <summary>
    /// Holds the shared file descriptor. The message classes' Descriptor getters index into its
    /// MessageTypes, so the order of the type list registered below is part of the contract.
    /// </summary>
    public static class WirepasSendMessageReflection
    {
        #region Descriptor
        /// <summary>File descriptor for WirepasSendMessage.proto</summary>
        public static pbr::FileDescriptor Descriptor
        {
            get { return descriptor; }
        }
        /// <summary>
        /// Assigned only in the static constructor. Because C# runs that constructor before the
        /// first static member access, Descriptor never returns this field unassigned.
        /// </summary>
        private static pbr::FileDescriptor descriptor;

        static WirepasSendMessageReflection()
        {
            // The serialized descriptor is split into string pieces, joined, then Base64-decoded
            // into the raw bytes the protobuf runtime parses next.
            byte[] descriptorData = global::System.Convert.FromBase64String(
                string.Concat(
                  "Ci1Nb2RlbC9XaXJlcGFzL1Byb3Rvcy9XaXJlcGFzU2VuZE1lc3NhZ2UucHJv",
                  "dG8SFVdpcmVwYXNQcm90b2J1ZlNjaGVtYSJICg5HZW5lcmljTWVzc2FnZRI2",
                  "Cgd3aXJlcGFzGAEgASgLMiUuV2lyZXBhc1Byb3RvYnVmU2NoZW1hLldpcmVw",
                  "YXNNZXNzYWdlIk8KDldpcmVwYXNNZXNzYWdlEj0KD3NlbmRfcGFja2V0X3Jl",
                  "cRgGIAEoCzIkLldpcmVwYXNQcm90b2J1ZlNjaGVtYS5TZW5kUGFja2V0UmVx",
                  "Iv4BCg1TZW5kUGFja2V0UmVxEjQKBmhlYWRlchgBIAEoCzIkLldpcmVwYXNQ",
                  "cm90b2J1ZlNjaGVtYS5SZXF1ZXN0SGVhZGVyEhsKE2Rlc3RpbmF0aW9uX2Fk",
                  "ZHJlc3MYAiABKA0SFwoPc291cmNlX2VuZHBvaW50GAMgASgNEhwKFGRlc3Rp",
                  "bmF0aW9uX2VuZHBvaW50GAQgASgNEgsKA3FvcxgFIAEoDRIPCgdwYXlsb2Fk",
                  "GAYgASgMEhgKEGluaXRpYWxfZGVsYXlfbXMYByABKA0SGAoQaXNfdW5hY2tf",
                  "Y3NtYV9jYRgIIAEoCBIRCglob3BfbGltaXQYCSABKA0iRwoOU2VuZFBhY2tl",
                  "dFJlc3ASNQoGaGVhZGVyGAEgASgLMiUuV2lyZXBhc1Byb3RvYnVmU2NoZW1h",
                  "LlJlc3BvbnNlSGVhZGVyIjAKDVJlcXVlc3RIZWFkZXISDgoGcmVxX2lkGAEg",
                  "ASgEEg8KB3NpbmtfaWQYAiABKAki3wUKDlJlc3BvbnNlSGVhZGVyEg4KBnJl",
                  "cV9pZBgBIAEoBBINCgVnd19pZBgCIAEoCRIPCgdzaW5rX2lkGAMgASgJEjwK",
                  "A3JlcxgEIAEoDjIvLldpcmVwYXNQcm90b2J1ZlNjaGVtYS5SZXNwb25zZUhl",
                  "YWRlci5FcnJvckNvZGUi3gQKCUVycm9yQ29kZRIGCgJPSxAAEhIKDklOVEVS",
                  "TkFMX0VSUk9SEAESEwoPSU5WQUxJRF9TSU5LX0lEEAISEAoMSU5WQUxJRF9S",
                  "T0xFEAMSGwoXSU5WQUxJRF9ORVRXT1JLX0FERFJFU1MQBBIbChdJTlZBTElE",
                  "X05FVFdPUktfQ0hBTk5FTBAFEhcKE0lOVkFMSURfQ0hBTk5FTF9NQVAQBhIY",
                  "ChRJTlZBTElEX05FVFdPUktfS0VZUxAHEhQKEElOVkFMSURfQUNfUkFOR0UQ",
                  "CBIWChJJTlZBTElEX1NJTktfU1RBVEUQCRIYChRJTlZBTElEX0RFU1RfQURE",
                  "UkVTUxAKEhkKFUlOVkFMSURfREVTVF9FTkRQT0lOVBALEhgKFElOVkFMSURf",
                  "U1JDX0VORFBPSU5UEAwSDwoLSU5WQUxJRF9RT1MQDRIYChRJTlZBTElEX0RB",
                  "VEFfUEFZTE9BRBAOEhYKEklOVkFMSURfU0NSQVRDSFBBRBAPEhsKF0lOVkFM",
                  "SURfU0NSQVRDSFBBRF9TSVpFEBASGwoXSU5WTEFJRF9TRVFVRU5DRV9OVU1C",
                  "RVIQERIYChRJTlZBTElEX1JFQk9PVF9ERUxBWRASEhkKFUlOVkFMSURfRElB",
                  "R19JTlRFUlZBTBATEhYKEklOVkFMSURfQVBQX0NPTkZJRxAUEhEKDUlOVkFM",
                  "SURfUEFSQU0QFRIZChVOT19TQ1JBVENIUEFEX1BSRVNFTlQQFhIRCg1BQ0NF",
                  "U1NfREVOSUVEEBcSGQoVUkVRVUVTVF9ORUVEU19TSU5LX0lEEBhCEaoCDldp",
                  "cmVwYXNMaWJyYXJ5YgZwcm90bzM="));
            // Registers no dependency files and one GeneratedClrTypeInfo per message, with the C#
            // property names for its fields; ResponseHeader also registers its nested ErrorCode
            // enum. The list position of each entry is the MessageTypes index used by that class,
            // e.g. GenericMessage at 0 and WirepasMessage at 1. An exception thrown here surfaces
            // as a TypeInitializationException on first use of the class.
            descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
                new pbr::FileDescriptor[] { },
                new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
                    new pbr::GeneratedClrTypeInfo(typeof(global::IxsaZa.GenericMessage), global::IxsaZa.GenericMessage.Parser, new[]{ "Wirepas" }, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::IxsaZa.WirepasMessage), global::IxsaZa.WirepasMessage.Parser, new[]{ "SendPacketReq" }, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::IxsaZa.SendPacketReq), global::IxsaZa.SendPacketReq.Parser, new[]{ "Header", "DestinationAddress", "SourceEndpoint", "DestinationEndpoint", "Qos", "Payload", "InitialDelayMs", "IsUnackCsmaCa", "HopLimit" }, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::IxsaZa.SendPacketResp), global::IxsaZa.SendPacketResp.Parser, new[]{ "Header" }, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::IxsaZa.RequestHeader), global::IxsaZa.RequestHeader.Parser, new[]{ "ReqId", "SinkId" }, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::IxsaZa.ResponseHeader), global::IxsaZa.ResponseHeader.Parser, new[]{ "ReqId", "GwId", "SinkId", "Res" }, null, new[]{ typeof(global::IxsaZa.ResponseHeader.Types.ErrorCode) }, null)
                }));
        }
        #endregion

    }
    #region Messages

    /// <summary>
    /// Message with a gateway id, a sink id and an event id. Its descriptor comes from
    /// WirepasMessageReflection rather than WirepasSendMessageReflection.
    /// </summary>
    public sealed class PacketHeader : pb::IMessage<PacketHeader>
    {
        /// <summary>
        /// Stays null until MergeFrom meets an unrecognised tag or merges another message's unknown
        /// fields; every method checks for null before using it.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        /// <summary>
        /// Parser builds each message by creating an empty instance and merging input into it.
        /// </summary>
        public static pb::MessageParser<PacketHeader> Parser { get; } = new pb::MessageParser<PacketHeader>(() => new PacketHeader());

        public static pbr::MessageDescriptor Descriptor
        {
            // Index 3 must match the position of this message in WirepasMessageReflection's type
            // list, or the descriptor will describe another message.
            get { return WirepasMessageReflection.Descriptor.MessageTypes[3]; }
        }

        pbr::MessageDescriptor pb::IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        public PacketHeader()
        {
        }

        /// <summary>
        /// Strings are immutable, so copying the references is enough; the unknown-field set is
        /// cloned so later merges into the copy do not touch the source.
        /// </summary>
        public PacketHeader(PacketHeader other) : this()
        {
            gwId_ = other.gwId_;
            sinkId_ = other.sinkId_;
            eventId_ = other.eventId_;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        public PacketHeader Clone()
        {
            return new PacketHeader(this);
        }

        /// <summary>Field number for the "gw_id" field.</summary>
        public const int GwIdFieldNumber = 1;
        /// <summary>
        /// Starts as an empty string, never null. Empty is treated as unset: it is neither written
        /// nor hashed, and it does not overwrite in MergeFrom.
        /// </summary>
        private string gwId_ = "";
        public string GwId
        {
            get { return gwId_; }
            set
            {
                // CheckNotNull throws for null, which keeps the non-null rule the Length checks
                // below depend on.
                gwId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "sink_id" field.</summary>
        public const int SinkIdFieldNumber = 2;
        private string sinkId_ = "";
        public string SinkId
        {
            get { return sinkId_; }
            set
            {
                sinkId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "event_id" field.</summary>
        public const int EventIdFieldNumber = 3;
        /// <summary>
        /// Zero is the unset value. It is skipped by WriteTo and CalculateSize, so a zero event id
        /// and an absent one read back the same.
        /// </summary>
        private uint eventId_;
        public uint EventId
        {
            get { return eventId_; }
            set
            {
                eventId_ = value;
            }
        }

        public override bool Equals(object other)
        {
            return Equals(other as PacketHeader);
        }

        /// <summary>
        /// Null gives false and the same reference gives true, before fields are compared in order.
        /// Unknown fields count too, so two messages with equal known fields but different unknown
        /// bytes are not equal.
        /// </summary>
        public bool Equals(PacketHeader other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (GwId != other.GwId) return false;
            if (SinkId != other.SinkId) return false;
            if (EventId != other.EventId) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        public override int GetHashCode()
        {
            // Starts at 1 and XORs in only non-default fields, so an empty message hashes to 1, in
            // step with Equals treating default and absent alike.
            int hash = 1;
            if (GwId.Length != 0) hash ^= GwId.GetHashCode();
            if (SinkId.Length != 0) hash ^= SinkId.GetHashCode();
            if (EventId != 0) hash ^= EventId.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        public override string ToString()
        {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Tags follow the protobuf rule field number shifted left by three, OR wire type. For
        /// example, GwId "a" is written as bytes 10, 1, 'a'. Unknown fields come last.
        /// </summary>
        public void WriteTo(pb::CodedOutputStream output)
        {
            if (GwId.Length != 0)
            {
                output.WriteRawTag(10);
                output.WriteString(GwId);
            }
            if (SinkId.Length != 0)
            {
                output.WriteRawTag(18);
                output.WriteString(SinkId);
            }
            if (EventId != 0)
            {
                output.WriteRawTag(24);
                output.WriteUInt32(EventId);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        /// <summary>
        /// Must add up exactly what WriteTo writes. Each tag costs 1 byte because all three tags
        /// are below 128. For example, GwId "ab" adds 1 + (1 length byte + 2) = 4.
        /// </summary>
        public int CalculateSize()
        {
            int size = 0;
            if (GwId.Length != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(GwId);
            }
            if (SinkId.Length != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(SinkId);
            }
            if (EventId != 0)
            {
                size += 1 + pb::CodedOutputStream.ComputeUInt32Size(EventId);
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        /// <summary>
        /// Merges field by field. Only non-default values in other overwrite this one, so merging
        /// an empty GwId leaves the current value in place. Null input is a no-op.
        /// </summary>
        public void MergeFrom(PacketHeader other)
        {
            if (other == null)
            {
                return;
            }
            if (other.GwId.Length != 0)
            {
                GwId = other.GwId;
            }
            if (other.SinkId.Length != 0)
            {
                SinkId = other.SinkId;
            }
            if (other.EventId != 0)
            {
                EventId = other.EventId;
            }
            // Unknown fields from both sides are combined rather than replaced.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// ReadTag returns 0 at the end of the stream or of the current length-limited message,
        /// which ends the loop. A field that appears more than once keeps the last value read.
        /// </summary>
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        // Any tag not listed below, including known field numbers with an
                        // unexpected wire type, is stored whole so it survives a later WriteTo.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    // 10 = (1 << 3) | 2: field 1, length-delimited string.
                    case 10:
                        {
                            GwId = input.ReadString();
                            break;
                        }
                    // 18 = (2 << 3) | 2: field 2, length-delimited string.
                    case 18:
                        {
                            SinkId = input.ReadString();
                            break;
                        }
                    // 24 = (3 << 3) | 0: field 3 as a varint.
                    case 24:
                        {
                            EventId = input.ReadUInt32();
                            break;
                        }
                }
            }
        }

    }

    /// <summary>
    /// Outermost envelope. It holds one optional WirepasMessage in field 1 and takes its descriptor
    /// from position 0.
    /// </summary>
    public sealed class GenericMessage : pb::IMessage<GenericMessage>
    {
        private pb::UnknownFieldSet _unknownFields;

        public static pb::MessageParser<GenericMessage> Parser { get; } = new pb::MessageParser<GenericMessage>(() => new GenericMessage());

        public static pbr::MessageDescriptor Descriptor
        {
            get { return WirepasSendMessageReflection.Descriptor.MessageTypes[0]; }
        }

        pbr::MessageDescriptor pb::IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        public GenericMessage()
        {
        }

        public GenericMessage(GenericMessage other) : this()
        {
            // Deep copy: the nested message is cloned, so changing the copy's Wirepas does not
            // affect the source.
            wirepas_ = other.wirepas_ != null ? other.wirepas_.Clone() : null;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        public GenericMessage Clone()
        {
            return new GenericMessage(this);
        }

        /// <summary>Field number for the "wirepas" field.</summary>
        public const int WirepasFieldNumber = 1;
        /// <summary>
        /// Null means the field is absent. Unlike the string properties, the setter accepts null.
        /// </summary>
        private global::IxsaZa.WirepasMessage wirepas_;
        public global::IxsaZa.WirepasMessage Wirepas
        {
            get { return wirepas_; }
            set
            {
                wirepas_ = value;
            }
        }

        public override bool Equals(object other)
        {
            return Equals(other as GenericMessage);
        }

        public bool Equals(GenericMessage other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // object.Equals handles null on either side and otherwise calls the nested message's
            // Equals, so comparison goes down the whole tree.
            if (!object.Equals(Wirepas, other.Wirepas)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        public override int GetHashCode()
        {
            int hash = 1;
            // Checks the backing field so an absent sub-message adds nothing to the hash.
            if (wirepas_ != null) hash ^= Wirepas.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        public override string ToString()
        {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Tag 10 marks field 1 as length-delimited. WriteMessage writes the sub-message's length
        /// and then its bytes, which is why the nested CalculateSize has to be exact.
        /// </summary>
        public void WriteTo(pb::CodedOutputStream output)
        {
            if (wirepas_ != null)
            {
                output.WriteRawTag(10);
                output.WriteMessage(Wirepas);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        public int CalculateSize()
        {
            int size = 0;
            if (wirepas_ != null)
            {
                // ComputeMessageSize includes the length prefix as well as the body; the extra 1
                // is the tag byte.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Wirepas);
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        public void MergeFrom(GenericMessage other)
        {
            if (other == null)
            {
                return;
            }
            // Sub-messages are merged recursively instead of replaced, and an empty target is
            // created first so the other side's fields have somewhere to go.
            if (other.wirepas_ != null)
            {
                if (wirepas_ == null)
                {
                    Wirepas = new global::IxsaZa.WirepasMessage();
                }
                Wirepas.MergeFrom(other.Wirepas);
            }
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 10:
                        {
                            // If field 1 appears more than once, later occurrences merge into the
                            // instance already built instead of replacing it.
                            if (wirepas_ == null)
                            {
                                Wirepas = new global::IxsaZa.WirepasMessage();
                            }
                            input.ReadMessage(Wirepas);
                            break;
                        }
                }
            }
        }

    }

    /// <summary>
    /// Middle envelope. It carries an optional SendPacketReq under field number 6 and takes its
    /// descriptor from position 1.
    /// </summary>
    public sealed class WirepasMessage : pb::IMessage<WirepasMessage>
    {
        private pb::UnknownFieldSet _unknownFields;

        public static pb::MessageParser<WirepasMessage> Parser { get; } = new pb::MessageParser<WirepasMessage>(() => new WirepasMessage());

        public static pbr::MessageDescriptor Descriptor
        {
            get { return WirepasSendMessageReflection.Descriptor.MessageTypes[1]; }
        }

        pbr::MessageDescriptor pb::IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        public WirepasMessage()
        {
        }

        public WirepasMessage(WirepasMessage other) : this()
        {
            // Deep copy of the request; null stays null.
            sendPacketReq_ = other.sendPacketReq_ != null ? other.sendPacketReq_.Clone() : null;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        public WirepasMessage Clone()
        {
            return new WirepasMessage(this);
        }

        /// <summary>Field number for the "send_packet_req" field.</summary>
        public const int SendPacketReqFieldNumber = 6;
        /// <summary>
        /// Null means no request is present, and nothing is written for it.
        /// </summary>
        private global::IxsaZa.SendPacketReq sendPacketReq_;
        public global::IxsaZa.SendPacketReq SendPacketReq
        {
            get { return sendPacketReq_; }
            set
            {
                sendPacketReq_ = value;
            }
        }

        public override bool Equals(object other)
        {
            return Equals(other as WirepasMessage);
        }

        public bool Equals(WirepasMessage other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // Compares the nested request by value through its own Equals; two nulls are equal.
            if (!object.Equals(SendPacketReq, other.SendPacketReq)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        public override int GetHashCode()
        {
            int hash = 1;
            // Only a present request adds to the hash; an empty WirepasMessage hashes to 1.
            if (sendPacketReq_ != null) hash ^= SendPacketReq.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        public override string ToString()
        {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        public void WriteTo(pb::CodedOutputStream output)
        {
            if (sendPacketReq_ != null)
            {
                // 50 = (6 << 3) | 2: field 6, length-delimited. It is still below 128, so the tag
                // is one byte.
                output.WriteRawTag(50);
                output.WriteMessage(SendPacketReq);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        public int CalculateSize()
        {
            int size = 0;
            if (sendPacketReq_ != null)
            {
                // The 1 is the single tag byte for field 6, and ComputeMessageSize adds the length
                // prefix and body.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(SendPacketReq);
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        /// <summary>
        /// Recursively merges the request, creating one if this message has none, and combines
        /// unknown fields. Null input changes nothing.
        /// </summary>
        public void MergeFrom(WirepasMessage other)
        {
            if (other == null)
            {
                return;
            }
            if (other.sendPacketReq_ != null)
            {
                if (sendPacketReq_ == null)
                {
                    SendPacketReq = new global::IxsaZa.SendPacketReq();
                }
                SendPacketReq.MergeFrom(other.SendPacketReq);
            }
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    // Tag 50 is field 6. A repeated occurrence merges into the existing
                    // SendPacketReq.
                    case 50:
                        {
                            // Creates the target lazily, so a message with no tag 50 keeps
                            // SendPacketReq null after parsing.
                            if (sendPacketReq_ == null)
                            {
                                SendPacketReq = new global::IxsaZa.SendPacketReq();
                            }
                            input.ReadMessage(SendPacketReq);
                            break;
                        }
                }
            }
        }

    }

    #endregion
}
