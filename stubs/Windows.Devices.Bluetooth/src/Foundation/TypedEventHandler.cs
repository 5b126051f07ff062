// Stands in for the Windows Runtime Windows.Foundation.TypedEventHandler delegate.
namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}
