/*
 * Holds one communication channel's description, hardware id and port as public strings, which are
 * null until set.
 */
namespace LanlaDor.Model.Communication.OldCoreClassLib
{
    public struct StCommAvailableChannels
    {
        public string description;
        public string hardware_id;
        public string port;
    }
}
