// Stands in for the Windows Runtime Windows.Storage.Streams.DataReader (reads the bytes of an IBuffer).
using System;

namespace Windows.Storage.Streams
{
    public class DataReader : IDisposable
    {
        private readonly byte[] m_bytes;
        private int m_position;

        private DataReader(byte[] bytes)
        {
            m_bytes = bytes;
        }

        public static DataReader FromBuffer(IBuffer buffer)
        {
            return new DataReader(((ByteBuffer)buffer).m_bytes);
        }

        public void ReadBytes(byte[] value)
        {
            Array.Copy(m_bytes, m_position, value, 0, value.Length);
            m_position += value.Length;
        }

        public void Dispose() { }
    }
}
