// Stands in for the NFC reader controller of JalnotorCommunicationLibrary (a PC/SC NFC reader):
// one reader with one presented NFC tag whose memory it holds: 16 header bytes (UID, lock and
// capability bytes, read-only) then 872 bytes of user memory. The JSON configuration is kept in
// the user memory as an NDEF message (TLV 0x03) of two application/json records, the configuration
// then the values; raw writes put their bytes at the start of the user memory, and an Elason
// configuration written there raw is read back as its JSON. An Elason frame written raw on an
// Elason configuration changes the fields it holds and keeps the others, as the tag applies it.
// A locked tag refuses every write until it is unlocked with its password.
// The presented tag is the one of the UID (7 bytes in hexadecimal) in the file named by the
// DM_NFC_TAG_UID_FILE environment variable; when the UID in the file changes, the tag is removed
// and the other one presented (a new UID is a blank tag, a UID presented before comes back as it
// was left) and detected while watching. Without that file the tag 04 1A 2B 3C 4D 5E 6F stays.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper;
using Newtonsoft.Json.Linq;

namespace JalnotorCommunicationLibrary.Nfc.NfcReader
{
    public class NFCReaderController
    {
        private const string STR_READER_NAME = "NFC Reader";
        private const int I_HEADER_SIZE = 16;
        private const int I_USER_MEMORY_SIZE = 872;
        private const string STR_JSON_RECORD_TYPE = "application/json";
        private const string ENV_TAG_UID_FILE = "DM_NFC_TAG_UID_FILE";
        private const int POLL_INTERVAL_MS = 200;

        private static NFCReaderController m_oInstance = null;
        private static readonly object m_oInstanceLock = new object();

        private readonly object m_oLock = new object();
        private readonly List<string> m_lstrReaders = new List<string>() { STR_READER_NAME };
        // UID 04 1A 2B 3C 4D 5E 6F with its check bytes, internal and lock bytes, capability container
        private readonly byte[] m_abHeader = new byte[I_HEADER_SIZE] { 0x04, 0x1A, 0x2B, 0xBD, 0x3C, 0x4D, 0x5E, 0x6F, 0x40, 0x48, 0x00, 0x00, 0xE1, 0x10, 0x6D, 0x00 };
        private readonly byte[] m_abMemory = new byte[I_USER_MEMORY_SIZE];
        private bool m_bLocked = false;
        private string m_strPassword = string.Empty;
        private bool m_bPaused = false;
        private string m_strUid = "041A2B3C4D5E6F";
        // The tags presented before, by UID: their user memory, lock and password
        private readonly Dictionary<string, Tuple<byte[], bool, string>> m_dicTags = new Dictionary<string, Tuple<byte[], bool, string>>();

        public event NfcTagEventHandler evTagDetected;
        public event NfcTagEventHandler evTagRemoved;

        public string NfcReaderCurrent { get; private set; } = string.Empty;
        public bool BNfcIsWatching { get; private set; } = false;
        public long ILastSizeRead { get; private set; } = 0;

        private NFCReaderController()
        {
            string strFile = Environment.GetEnvironmentVariable(ENV_TAG_UID_FILE);
            if (string.IsNullOrEmpty(strFile)) return;
            presentTag(strFile);
            new Thread(delegate ()
            {
                while (true)
                {
                    Thread.Sleep(POLL_INTERVAL_MS);
                    // A paused watch is handling the tag in the field, which stays there until it resumes
                    if (!(BNfcIsWatching && m_bPaused) && presentTag(strFile) && BNfcIsWatching)
                    {
                        evTagRemoved?.Invoke(this);
                        evTagDetected?.Invoke(this);
                    }
                }
            }) { IsBackground = true, Name = "NfcTagUidFile" }.Start();
        }

        /// <summary>
        /// Presents the tag of the UID in the file, keeping the state of the tag it replaces; false
        /// when the file names no UID or the tag already in the field.
        /// </summary>
        private bool presentTag(string strFile)
        {
            string strUid;
            try
            {
                strUid = Regex.Replace(File.ReadAllText(strFile), "[^0-9A-Fa-f]", string.Empty).ToUpperInvariant();
            }
            catch (IOException)
            {
                return false;
            }
            lock (m_oLock)
            {
                if (strUid.Length != 14 || strUid.Equals(m_strUid)) return false;
                m_dicTags[m_strUid] = Tuple.Create((byte[])m_abMemory.Clone(), m_bLocked, m_strPassword);
                Tuple<byte[], bool, string> tag;
                if (!m_dicTags.TryGetValue(strUid, out tag)) tag = Tuple.Create(new byte[I_USER_MEMORY_SIZE], false, string.Empty);
                Array.Copy(tag.Item1, m_abMemory, I_USER_MEMORY_SIZE);
                m_bLocked = tag.Item2;
                m_strPassword = tag.Item3;
                m_strUid = strUid;
                // UID bytes 0-2, their check byte, UID bytes 3-6, their check byte
                byte[] abUid = new byte[7];
                for (int i = 0; i < 7; i++) abUid[i] = Convert.ToByte(strUid.Substring(2 * i, 2), 16);
                Array.Copy(abUid, 0, m_abHeader, 0, 3);
                m_abHeader[3] = (byte)(0x88 ^ abUid[0] ^ abUid[1] ^ abUid[2]);
                Array.Copy(abUid, 3, m_abHeader, 4, 4);
                m_abHeader[8] = (byte)(abUid[3] ^ abUid[4] ^ abUid[5] ^ abUid[6]);
                return true;
            }
        }

        public static NFCReaderController getInstance()
        {
            lock (m_oInstanceLock)
            {
                if (m_oInstance == null)
                {
                    m_oInstance = new NFCReaderController();
                }
                return m_oInstance;
            }
        }

        /*  Readers
         */
        public List<string> getNfcReaderAllowed()
        {
            return new List<string>(m_lstrReaders);
        }

        public bool setCurrentReader(string strReader)
        {
            if (strReader == null || !m_lstrReaders.Contains(strReader)) return false;
            NfcReaderCurrent = strReader;
            return true;
        }

        public void release()
        {
            stoptWatch();
            NfcReaderCurrent = string.Empty;
        }

        /*  Watching: the presented tag is detected when watching starts, unless the watch is paused
         */
        public void startWatch()
        {
            if (NfcReaderCurrent.Equals(string.Empty) || BNfcIsWatching) return;
            BNfcIsWatching = true;
            m_bPaused = false;
            ThreadPool.QueueUserWorkItem(delegate
            {
                if (BNfcIsWatching && !m_bPaused) evTagDetected?.Invoke(this);
            });
        }

        public void stoptWatch()
        {
            BNfcIsWatching = false;
        }

        public void pausetWatch()
        {
            m_bPaused = true;
        }

        public void continuetWatch()
        {
            m_bPaused = false;
        }

        /*  JSON configuration
         */
        public Tuple<string, string, long> readJson()
        {
            Stopwatch watch = Stopwatch.StartNew();
            lock (m_oLock)
            {
                if (NfcReaderCurrent.Equals(string.Empty)) return new Tuple<string, string, long>(string.Empty, string.Empty, -1);
                int iSize;
                List<string> lRecords = readNdefRecords(out iSize) ?? readElasonRecord(out iSize);
                ILastSizeRead = iSize;
                if (lRecords == null || lRecords.Count == 0)
                {
                    return new Tuple<string, string, long>(string.Empty, string.Empty, watch.ElapsedMilliseconds);
                }
                return new Tuple<string, string, long>(lRecords[0], lRecords.Count > 1 ? lRecords[1] : string.Empty, watch.ElapsedMilliseconds);
            }
        }

        public Tuple<bool, long> writeJson(string strConfig, string strValues)
        {
            if (strConfig == null) return new Tuple<bool, long>(false, -1);
            List<byte> lMessage = new List<byte>();
            lMessage.AddRange(getNdefRecord(strConfig, true, false));
            lMessage.AddRange(getNdefRecord(strValues ?? string.Empty, false, true));

            List<byte> lTlv = new List<byte>() { 0x03 };
            if (lMessage.Count < 0xFF)
            {
                lTlv.Add((byte)lMessage.Count);
            }
            else
            {
                lTlv.AddRange(new byte[] { 0xFF, (byte)(lMessage.Count >> 8), (byte)lMessage.Count });
            }
            lTlv.AddRange(lMessage);
            lTlv.Add(0xFE);
            return writeMemory(lTlv.ToArray(), true);
        }

        /// <summary>
        /// One NDEF record of the JSON text: MIME type, short record when the text fits in 255 bytes.
        /// </summary>
        private static byte[] getNdefRecord(string strJson, bool bFirst, bool bLast)
        {
            byte[] abType = Encoding.ASCII.GetBytes(STR_JSON_RECORD_TYPE);
            byte[] abPayload = Encoding.UTF8.GetBytes(strJson);
            bool bShort = abPayload.Length < 0x100;
            List<byte> lRecord = new List<byte>();
            lRecord.Add((byte)(0x02 | (bFirst ? 0x80 : 0) | (bLast ? 0x40 : 0) | (bShort ? 0x10 : 0)));
            lRecord.Add((byte)abType.Length);
            if (bShort)
            {
                lRecord.Add((byte)abPayload.Length);
            }
            else
            {
                lRecord.AddRange(new byte[] { (byte)(abPayload.Length >> 24), (byte)(abPayload.Length >> 16), (byte)(abPayload.Length >> 8), (byte)abPayload.Length });
            }
            lRecord.AddRange(abType);
            lRecord.AddRange(abPayload);
            return lRecord.ToArray();
        }

        /// <summary>
        /// The texts of the records of the NDEF message at the start of the user memory; null when the
        /// memory holds no well-formed NDEF message. iSize is the size of the message block read.
        /// </summary>
        private List<string> readNdefRecords(out int iSize)
        {
            iSize = 0;
            try
            {
                if (m_abMemory[0] != 0x03) return null;
                int iStart = 2;
                int iLength = m_abMemory[1];
                if (iLength == 0xFF)
                {
                    iLength = (m_abMemory[2] << 8) | m_abMemory[3];
                    iStart = 4;
                }
                int iEnd = iStart + iLength;
                if (iEnd > m_abMemory.Length) return null;

                List<string> lRecords = new List<string>();
                int iPos = iStart;
                while (iPos < iEnd)
                {
                    byte bHeader = m_abMemory[iPos++];
                    int iTypeLength = m_abMemory[iPos++];
                    int iPayloadLength;
                    if ((bHeader & 0x10) != 0)
                    {
                        iPayloadLength = m_abMemory[iPos++];
                    }
                    else
                    {
                        iPayloadLength = (m_abMemory[iPos] << 24) | (m_abMemory[iPos + 1] << 16) | (m_abMemory[iPos + 2] << 8) | m_abMemory[iPos + 3];
                        iPos += 4;
                    }
                    int iIdLength = (bHeader & 0x08) != 0 ? m_abMemory[iPos++] : 0;
                    iPos += iTypeLength + iIdLength;
                    if (iPayloadLength < 0 || iPos + iPayloadLength > iEnd) return null;
                    lRecords.Add(Encoding.UTF8.GetString(m_abMemory, iPos, iPayloadLength));
                    iPos += iPayloadLength;
                    if ((bHeader & 0x40) != 0) break;
                }
                iSize = iEnd;
                return lRecords;
            }
            catch (IndexOutOfRangeException)
            {
                return null;
            }
        }

        /// <summary>
        /// The JSON of the Elason configuration frame written raw at the start of the user memory;
        /// null when the memory holds no valid Elason frame.
        /// </summary>
        private List<string> readElasonRecord(out int iSize)
        {
            iSize = 0;
            try
            {
                string strJson = ElasonWrapper.getInstance().wrap(m_abMemory);
                iSize = m_abMemory.Length;
                return new List<string>() { strJson };
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /*  Tag objects, through the JSON configuration
         */
        public Tuple<object, object, long> readTag()
        {
            Tuple<string, string, long> json = readJson();
            if (json.Item1.Equals(string.Empty)) return new Tuple<object, object, long>(null, null, json.Item3);
            Tuple<object, object> tag = TagFactory.getInstance().getTagProperties(json.Item1, json.Item2);
            return new Tuple<object, object, long>(tag?.Item1, tag?.Item2, json.Item3);
        }

        public Tuple<bool, long> writeTag(object config, object values = null)
        {
            if (config == null) return new Tuple<bool, long>(false, -1);
            return writeJson(TagFactory.getInstance().getJson(config),
                values != null ? TagFactory.getInstance().getJson(values) : string.Empty);
        }

        /*  Raw memory
         */
        public Tuple<byte[], long> readRawByte()
        {
            Stopwatch watch = Stopwatch.StartNew();
            lock (m_oLock)
            {
                if (NfcReaderCurrent.Equals(string.Empty)) return new Tuple<byte[], long>(new byte[0], -1);
                byte[] abMap = new byte[I_HEADER_SIZE + I_USER_MEMORY_SIZE];
                Array.Copy(m_abHeader, abMap, I_HEADER_SIZE);
                Array.Copy(m_abMemory, 0, abMap, I_HEADER_SIZE, I_USER_MEMORY_SIZE);
                ILastSizeRead = abMap.Length;
                return new Tuple<byte[], long>(abMap, watch.ElapsedMilliseconds);
            }
        }

        public Tuple<bool, long> writeRawConfiguration(byte[] abConfiguration)
        {
            lock (m_oLock)
            {
                return writeMemory(mergeElason(abConfiguration) ?? abConfiguration, true);
            }
        }

        /// <summary>
        /// The Elason configuration in the user memory with the fields of the Elason frame set, as
        /// a frame; null when the frame or the memory holds no Elason configuration.
        /// </summary>
        private byte[] mergeElason(byte[] abFrame)
        {
            int iSize;
            List<string> lCurrent = readElasonRecord(out iSize);
            if (abFrame == null || lCurrent == null) return null;
            try
            {
                JObject config = JObject.Parse(lCurrent[0]);
                config.Merge(JObject.Parse(ElasonWrapper.getInstance().wrap(abFrame)), new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
                return ElasonWrapper.getInstance().unwrap(config.ToString(), ElasonWrapper.EnuCommandMode.rawOutput);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes an NDEF formatted user memory image (the map without its header).
        /// </summary>
        public Tuple<bool, long> writeRawNdefFormatted(byte[] abMapping)
        {
            return writeMemory(abMapping, false);
        }

        public Tuple<bool, long> clearRawConfiguration()
        {
            return writeMemory(new byte[0], true);
        }

        /// <summary>
        /// Writes the bytes at the start of the user memory; bClearRest zeroes the memory after them.
        /// Fails with no reader, on a locked tag, or when the bytes do not fit.
        /// </summary>
        private Tuple<bool, long> writeMemory(byte[] abData, bool bClearRest)
        {
            Stopwatch watch = Stopwatch.StartNew();
            lock (m_oLock)
            {
                if (abData == null || NfcReaderCurrent.Equals(string.Empty) || m_bLocked || abData.Length > m_abMemory.Length)
                {
                    return new Tuple<bool, long>(false, -1);
                }
                Array.Copy(abData, 0, m_abMemory, 0, abData.Length);
                if (bClearRest) Array.Clear(m_abMemory, abData.Length, m_abMemory.Length - abData.Length);
                return new Tuple<bool, long>(true, watch.ElapsedMilliseconds);
            }
        }

        /*  Lock and password
         */
        public Tuple<bool, long> enablePassword(bool bEnable, string strPassword, string strPack)
        {
            Stopwatch watch = Stopwatch.StartNew();
            lock (m_oLock)
            {
                // A locked tag only takes a new state from the password it was locked with.
                if (NfcReaderCurrent.Equals(string.Empty) || (m_bLocked && !m_strPassword.Equals(strPassword ?? string.Empty)))
                {
                    return new Tuple<bool, long>(false, -1);
                }
                m_bLocked = bEnable;
                m_strPassword = bEnable ? (strPassword ?? string.Empty) : string.Empty;
                return new Tuple<bool, long>(true, watch.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// Null when no reader is selected, so no tag can be asked.
        /// </summary>
        public bool? isLocked()
        {
            lock (m_oLock)
            {
                if (NfcReaderCurrent.Equals(string.Empty)) return null;
                return m_bLocked;
            }
        }
    }
}
