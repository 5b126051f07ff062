// Stands in for the M2Mqtt library's uPLibrary.Networking.M2Mqtt.MqttClient: a small MQTT 3.1.1 client over
// plain TCP (no TLS) with the members the callers use: Connect, Subscribe, Unsubscribe, Publish, Disconnect,
// IsConnected and the MqttMsgPublishReceived event.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    public class MqttClient
    {
        public delegate void MqttMsgPublishEventHandler(object sender, MqttMsgPublishEventArgs e);

        /// <summary>
        /// Raised on a dispatch thread, in arrival order, for each PUBLISH the broker sends.
        /// </summary>
        public event MqttMsgPublishEventHandler MqttMsgPublishReceived;

        private const ushort KEEP_ALIVE_S = 60;
        private const int ACK_TIMEOUT_MS = 10000;

        private readonly string m_strHost;
        private readonly int m_iPort;
        private TcpClient m_tcp;
        private NetworkStream m_stream;
        private readonly object m_sendLock = new object();
        private ushort m_packetId;
        private readonly AutoResetEvent m_ack = new AutoResetEvent(false);
        private BlockingCollection<MqttMsgPublishEventArgs> m_received;
        private Timer m_keepAlive;

        public bool IsConnected { get; private set; }

        public MqttClient(string brokerHostName, int brokerPort, bool secure, X509Certificate caCert, X509Certificate clientCert, MqttSslProtocols sslProtocol)
        {
            // This stub refuses any secure link, unlike M2Mqtt, which connects over TLS with the
            // given certificates.
            if (secure) throw new NotSupportedException("TLS is not supported");
            m_strHost = brokerHostName;
            m_iPort = brokerPort;
        }

        public byte Connect(string clientId)
        {
            return Connect(clientId, null, null);
        }

        /// <summary>
        /// Opens the TCP link and sends CONNECT (clean session); returns the CONNACK return code (0 = accepted).
        /// </summary>
        public byte Connect(string clientId, string username, string password)
        {
            m_tcp = new TcpClient();
            m_tcp.Connect(m_strHost, m_iPort);
            m_stream = m_tcp.GetStream();

            MemoryStream body = new MemoryStream();
            writeString(body, "MQTT");
            body.WriteByte(4);
            byte flags = 0x02;
            if (!string.IsNullOrEmpty(username)) flags |= 0x80;
            if (!string.IsNullOrEmpty(password)) flags |= 0x40;
            body.WriteByte(flags);
            body.WriteByte(KEEP_ALIVE_S >> 8);
            body.WriteByte(KEEP_ALIVE_S & 0xFF);
            writeString(body, clientId);
            if (!string.IsNullOrEmpty(username)) writeString(body, username);
            if (!string.IsNullOrEmpty(password)) writeString(body, password);
            send(0x10, body.ToArray());

            byte header;
            byte[] ack = readPacket(out header);
            if ((header >> 4) != 2 || ack.Length < 2)
            {
                close();
                throw new IOException("MQTT broker did not answer CONNECT with CONNACK");
            }
            if (ack[1] != 0)
            {
                close();
                return ack[1];
            }

            IsConnected = true;
            m_received = new BlockingCollection<MqttMsgPublishEventArgs>();
            BlockingCollection<MqttMsgPublishEventArgs> queue = m_received;
            new Thread(() => readLoop(queue)) { IsBackground = true, Name = "MqttReader" }.Start();
            new Thread(() => dispatchLoop(queue)) { IsBackground = true, Name = "MqttDispatch" }.Start();
            m_keepAlive = new Timer(_ => { try { send(0xC0, new byte[0]); } catch { } }, null, KEEP_ALIVE_S * 500, KEEP_ALIVE_S * 500);
            return 0;
        }

        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            ushort id = nextId();
            MemoryStream body = new MemoryStream();
            writeId(body, id);
            for (int i = 0; i < topics.Length; i++)
            {
                writeString(body, topics[i]);
                body.WriteByte(qosLevels[i]);
            }
            send(0x82, body.ToArray());
            // The subscription is live once SUBACK is back, so callers may rely on it on return.
            m_ack.WaitOne(ACK_TIMEOUT_MS);
            return id;
        }

        public ushort Unsubscribe(string[] topics)
        {
            ushort id = nextId();
            MemoryStream body = new MemoryStream();
            writeId(body, id);
            foreach (string topic in topics)
            {
                writeString(body, topic);
            }
            send(0xA2, body.ToArray());
            m_ack.WaitOne(ACK_TIMEOUT_MS);
            return id;
        }

        public ushort Publish(string topic, byte[] message, byte qosLevel, bool retain)
        {
            ushort id = 0;
            MemoryStream body = new MemoryStream();
            writeString(body, topic);
            if (qosLevel > 0)
            {
                id = nextId();
                writeId(body, id);
            }
            body.Write(message, 0, message.Length);
            // QoS 1 and 2 messages are sent once and never resent here. The broker's
            // acknowledgements are not tracked, unlike M2Mqtt, which keeps them in flight until
            // acknowledged.
            send((byte)(0x30 | (qosLevel << 1) | (retain ? 1 : 0)), body.ToArray());
            return id;
        }

        public void Disconnect()
        {
            try { send(0xE0, new byte[0]); } catch { }
            close();
        }

        private void close()
        {
            IsConnected = false;
            m_keepAlive?.Dispose();
            m_received?.CompleteAdding();
            try { m_tcp?.Close(); } catch { }
        }

        private void readLoop(BlockingCollection<MqttMsgPublishEventArgs> queue)
        {
            try
            {
                while (true)
                {
                    byte header;
                    byte[] body = readPacket(out header);
                    int type = header >> 4;
                    if (type == 3)
                    {
                        int qos = (header >> 1) & 0x03;
                        int len = (body[0] << 8) | body[1];
                        string topic = Encoding.UTF8.GetString(body, 2, len);
                        int pos = 2 + len;
                        if (qos > 0)
                        {
                            byte[] id = { body[pos], body[pos + 1] };
                            pos += 2;
                            send((byte)(qos == 1 ? 0x40 : 0x50), id);
                        }
                        byte[] payload = new byte[body.Length - pos];
                        Array.Copy(body, pos, payload, 0, payload.Length);
                        queue.Add(new MqttMsgPublishEventArgs(topic, payload));
                    }
                    else if (type == 5)
                    {
                        send(0x62, new byte[] { body[0], body[1] });
                    }
                    else if (type == 6)
                    {
                        send(0x70, new byte[] { body[0], body[1] });
                    }
                    else if (type == 9 || type == 11)
                    {
                        m_ack.Set();
                    }
                }
            }
            catch
            {
                // link closed
            }
            // A dropped link only clears IsConnected and ends dispatch. This stub raises no
            // ConnectionClosed event, unlike M2Mqtt.
            close();
        }

        private void dispatchLoop(BlockingCollection<MqttMsgPublishEventArgs> queue)
        {
            foreach (MqttMsgPublishEventArgs e in queue.GetConsumingEnumerable())
            {
                try { MqttMsgPublishReceived?.Invoke(this, e); } catch { }
            }
        }

        private ushort nextId()
        {
            lock (m_sendLock)
            {
                m_packetId = (ushort)(m_packetId == ushort.MaxValue ? 1 : m_packetId + 1);
                return m_packetId;
            }
        }

        private void send(byte header, byte[] body)
        {
            MemoryStream packet = new MemoryStream();
            packet.WriteByte(header);
            int length = body.Length;
            do
            {
                byte digit = (byte)(length % 128);
                length /= 128;
                if (length > 0) digit |= 0x80;
                packet.WriteByte(digit);
            } while (length > 0);
            packet.Write(body, 0, body.Length);
            byte[] bytes = packet.ToArray();
            lock (m_sendLock)
            {
                m_stream.Write(bytes, 0, bytes.Length);
            }
        }

        private byte[] readPacket(out byte header)
        {
            header = readByte();
            int length = 0, multiplier = 1;
            byte digit;
            do
            {
                digit = readByte();
                length += (digit & 0x7F) * multiplier;
                multiplier *= 128;
            } while ((digit & 0x80) != 0);
            byte[] body = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = m_stream.Read(body, read, length - read);
                if (n <= 0) throw new IOException("MQTT link closed");
                read += n;
            }
            return body;
        }

        private byte readByte()
        {
            int b = m_stream.ReadByte();
            if (b < 0) throw new IOException("MQTT link closed");
            return (byte)b;
        }

        private static void writeString(Stream s, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            s.WriteByte((byte)(bytes.Length >> 8));
            s.WriteByte((byte)(bytes.Length & 0xFF));
            s.Write(bytes, 0, bytes.Length);
        }

        private static void writeId(Stream s, ushort id)
        {
            s.WriteByte((byte)(id >> 8));
            s.WriteByte((byte)(id & 0xFF));
        }
    }
}
