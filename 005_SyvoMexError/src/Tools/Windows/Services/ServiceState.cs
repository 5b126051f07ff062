using System;
using System.Runtime.InteropServices;

namespace SyvoMex.Tools.Windows.Services
{
    /// <summary>
    /// Reports the state of a service to the service control manager.
    /// Without a service handle (not run by a service control manager, e.g. under mono-service) nothing is reported.
    /// </summary>
    public class ServiceState
    {
        private const int SERVICE_WIN32_OWN_PROCESS = 0x10;
        private const int SERVICE_STOPPED = 1;
        private const int SERVICE_START_PENDING = 2;
        private const int SERVICE_STOP_PENDING = 3;
        private const int SERVICE_RUNNING = 4;
        private const int SERVICE_ACCEPT_STOP = 0x1;
        private const int SERVICE_ACCEPT_SHUTDOWN = 0x4;
        private const int PENDING_WAIT_HINT_MS = 100000;

        [StructLayout(LayoutKind.Sequential)]
        private struct SERVICE_STATUS
        {
            public int dwServiceType;
            public int dwCurrentState;
            public int dwControlsAccepted;
            public int dwWin32ExitCode;
            public int dwServiceSpecificExitCode;
            public int dwCheckPoint;
            public int dwWaitHint;
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool SetServiceStatus(IntPtr handle, ref SERVICE_STATUS serviceStatus);

        private int m_iCheckPoint = 0;

        /// <summary>
        /// The service is starting
        /// </summary>
        public void setServicePending(IntPtr serviceHandle)
        {
            setState(serviceHandle, SERVICE_START_PENDING);
        }

        /// <summary>
        /// The service is running
        /// </summary>
        public void setServiceRunning(IntPtr serviceHandle)
        {
            setState(serviceHandle, SERVICE_RUNNING);
        }

        /// <summary>
        /// The service is stopping
        /// </summary>
        public void setServiceStopPending(IntPtr serviceHandle)
        {
            setState(serviceHandle, SERVICE_STOP_PENDING);
        }

        /// <summary>
        /// The service is stopped
        /// </summary>
        public void setServiceStopped(IntPtr serviceHandle)
        {
            setState(serviceHandle, SERVICE_STOPPED);
        }

        private void setState(IntPtr serviceHandle, int iState)
        {
            if (serviceHandle == IntPtr.Zero)
            {
                return;
            }

            bool bPending = iState == SERVICE_START_PENDING || iState == SERVICE_STOP_PENDING;
            SERVICE_STATUS status = new SERVICE_STATUS();
            status.dwServiceType = SERVICE_WIN32_OWN_PROCESS;
            status.dwCurrentState = iState;
            status.dwControlsAccepted = iState == SERVICE_RUNNING ? SERVICE_ACCEPT_STOP | SERVICE_ACCEPT_SHUTDOWN : 0;
            status.dwCheckPoint = bPending ? ++m_iCheckPoint : 0;
            status.dwWaitHint = bPending ? PENDING_WAIT_HINT_MS : 0;
            SetServiceStatus(serviceHandle, ref status);
        }
    }
}
