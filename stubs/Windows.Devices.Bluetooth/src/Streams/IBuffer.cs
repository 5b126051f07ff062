// Stands in for the Windows Runtime Windows.Storage.Streams.IBuffer (a block of bytes).
namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; }
    }
}
