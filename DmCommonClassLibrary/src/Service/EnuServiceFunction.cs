namespace DmCommonClassLibrary.Service
{
    /// <summary>
    /// Functions a dm_client asks of the service.
    /// </summary>
    public enum EnuServiceFunction
    {
        CONNECT,
        DISCONNECT,
        STATUS,
        LEAVE_SERVICE,
        SUBMIT,
        TARGET,
        START_APPLICATION,
        STOP_APPLICATION,
        LIST_CLIENTS
    }
}
