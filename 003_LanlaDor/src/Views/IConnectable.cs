/*
 * Contract, visible only inside this assembly, for views that subscribe to a named hardware
 * connection and unsubscribe.
 */
namespace LanlaDor.Views
{
    internal interface IConnectable
    {
        void subscribeConnection(string hardwareName);
        void unsubscribeConnection();
    }
}
