/*
 * Holds the server's network settings: IP address, enrollment port, allowed port range, connection
 * limit and a BLE logger flag. Each setting starts at a built-in default, and
 * loadConfigurationFromFile can overwrite them from one INI section. Callers are expected to
 * construct the object, optionally load a file, then read the properties. Numeric keys that the
 * parser cannot return as integers keep their defaults, but the IP address is copied from the
 * parser with no fallback.
 */
using System.Configuration;
using System.IO;

namespace DeviceManagerService.Core.Configuration
{
	public class ServerConfiguration
	{
		/// <summary>
		/// Every field starts at its default, so an instance whose load was never called, or whose
		/// file was missing, reports these values.
		/// </summary>
		private string m_strIpServer = DEFAULT_ServerIpAdress;
		private int m_iPortEnrollementServer = DEFAULT_EnrollmentPort;
		private int m_iPortRangeConnectionAllowedStart = DEFAULT_PortRangeStart;
		private int m_iPortRangeConnectionAllowedEnd = DEFAULT_PortRangeEnd;
		private int m_iMaxConnectionAllowed = DEFAULT_MaxConnection;
		private int m_iBleLoggerEnable = DEFAULT_BleLoggerEnable;

		/// <summary>
		/// All keys below are read from this single section of the INI file.
		/// </summary>
		private const string STR_SECTION_NAME					= "ServerConfiguration";
		private const string STR_KEY_IP_SERVER					= "ServerIpAdress";
		private const string STR_KEY_ENROLLMENT_PORT			= "EnrollmentPort";
		private const string STR_KEY_PORT_RANGE_ALLOWED_START	= "PortRangeStart";
		private const string STR_KEY_PORT_RANGE_ALLOWED_END		= "PortRangeEnd";
		private const string STR_KEY_MAX_CONNECTIONS			= "MaxConnection";
		private const string STR_KEY_BLE_LOGGER_ENABLE = "BleLoggerEnable";

		private const string              DEFAULT_ServerIpAdress           = "127.0.0.1";
		private const int                 DEFAULT_EnrollmentPort           = 31001;
		private const int                 DEFAULT_PortRangeStart           = 31002;
		private const int                 DEFAULT_PortRangeEnd             = 35000;
		private const int                 DEFAULT_MaxConnection            = 20	;
		private const int                 DEFAULT_BleLoggerEnable          = 0;
		

		public ServerConfiguration()
		{ }

		public string StrIpServer
		{
			get { return m_strIpServer; }
			set { m_strIpServer = value; }
		}

		public int IPortEnrollementServer
		{
			get { return m_iPortEnrollementServer; }
			set { m_iPortEnrollementServer = value; }
		}

		public int IPortRangeConnectionAllowedStart
		{
			get { return m_iPortRangeConnectionAllowedStart; }
			set { m_iPortRangeConnectionAllowedStart = value; }
		}

		public int IPortRangeConnectionAllowedEnd
		{
			get { return m_iPortRangeConnectionAllowedEnd; }
			set { m_iPortRangeConnectionAllowedEnd = value; }
		}

		public int IMaxConnectionAllowed
		{
			get { return m_iMaxConnectionAllowed; }
			set { m_iMaxConnectionAllowed = value; }
		}

		public int IBleLoggerEnable
		{
			get { return m_iBleLoggerEnable; }
			set { m_iBleLoggerEnable = value; }
		}


		/// <summary>
		/// Returns false and leaves every field unchanged when the path does not exist. Otherwise
		/// it overwrites all six fields and returns true, even if some keys were absent.
		/// </summary>
		public bool loadConfigurationFromFile(string _inifilepath)
		{
			if (!File.Exists(_inifilepath)) return false;

			SyvoMex.Tools.Files.Ini.InifileParser _serverIni = new SyvoMex.Tools.Files.Ini.InifileParser(_inifilepath);

			// Unlike the numeric settings, this value is assigned without a null check, so it
			// holds whatever the parser returns for a missing key, not DEFAULT_ServerIpAdress.
			m_strIpServer               = _serverIni.get(STR_SECTION_NAME, STR_KEY_IP_SERVER);
			int? iPortEnrollementServer = _serverIni.getInteger(STR_SECTION_NAME, STR_KEY_ENROLLMENT_PORT);
			int? iPortRangeAllowedStart = _serverIni.getInteger(STR_SECTION_NAME, STR_KEY_PORT_RANGE_ALLOWED_START);
			int? iPortRangeAllowedEnd   = _serverIni.getInteger(STR_SECTION_NAME, STR_KEY_PORT_RANGE_ALLOWED_END);
			int? iMaxConnections        = _serverIni.getInteger(STR_SECTION_NAME, STR_KEY_MAX_CONNECTIONS);
			int? iBleLoggerEnable = _serverIni.getInteger(STR_SECTION_NAME, STR_KEY_BLE_LOGGER_ENABLE);

			// When getInteger yields null, the default is used. For example, if PortRangeEnd is
			// absent, the end of the range becomes 35000 while the other keys keep their file
			// values.
			m_iPortEnrollementServer = (iPortEnrollementServer != null) ? (int)iPortEnrollementServer : DEFAULT_EnrollmentPort;
			m_iPortRangeConnectionAllowedStart = (iPortRangeAllowedStart != null) ? (int)iPortRangeAllowedStart : DEFAULT_PortRangeStart;
			m_iPortRangeConnectionAllowedEnd = (iPortRangeAllowedEnd != null) ? (int)iPortRangeAllowedEnd : DEFAULT_PortRangeEnd;
			m_iMaxConnectionAllowed = (iMaxConnections != null) ? (int)iMaxConnections : DEFAULT_MaxConnection;
			m_iBleLoggerEnable = (iBleLoggerEnable != null) ? (int)iBleLoggerEnable : DEFAULT_BleLoggerEnable;

			return true;
		}

	}


}
