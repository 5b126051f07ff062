// Stands in for the Windows Runtime buffer behind Windows.Storage.Streams.IBuffer: a byte array.
namespace Windows.Storage.Streams
{
    public class ByteBuffer : IBuffer
    {
        internal readonly byte[] m_bytes;

        public ByteBuffer(byte[] bytes)
        {
            m_bytes = bytes;
        }

        public uint Length
        {
            get { return (uint)m_bytes.Length; }
        }
    }
}
