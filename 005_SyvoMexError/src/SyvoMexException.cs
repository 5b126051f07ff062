using System;

namespace SyvoMex.Error {
	/// <summary>
	/// Generic Exception for all error codes and error datas
	/// </summary>
	public class SyvoMexException : Exception {

		private const string MSG_SYVOMEX_NAME = "Exception caught by SyvoMexException.";
		private const string UNKNOWN_VERSION = "version_unknown_0.0.0.0";
		private const string UNKNOWN_FRAMEWORK = "framework_unknown_0.0.0.0";

		private string m_version = string.Empty;
		private string m_framework = string.Empty;
		/// <summary>
		/// Kept at 2 when the exception wraps another exception; only the error code constructor
		/// replaces it.
		/// </summary>
		private uint m_errorCode = 2u;

		/// <summary>
		/// Constructor with an exception that contains every application exceptions casted : this is not an interface
		/// </summary>
		/// <param name="ex">exception which launched SyvoMexException</param>
		public SyvoMexException(Exception ex)
			: base(SyvoMexException.MSG_SYVOMEX_NAME, ex) {
			this.init();
		}

		/// <summary>
		/// Constructor with an error code
		/// </summary>
		/// <param name="errorCode">error code to launch the exception</param>
		public SyvoMexException(uint errorCode)
			: base(ErrorServiceHandlerBase.getErrorMessage(errorCode)) {

			// The message is already resolved from the same code in the base constructor.
			this.m_errorCode = errorCode;
			this.init();
		}

		/// <summary>
		/// Information about SyvoMex version
		/// </summary>
		public string Version => m_version;
		
		/// <summary>
		/// Framework SyvoMex is built on
		/// </summary>
		public string Framework => m_framework;
		
		/// <summary>
		/// Error code found when exception has been created
		/// </summary>
		public uint ErrorCode => m_errorCode;

		private void init() {
			// Reading the version must not throw from inside an exception constructor, so any
			// failure falls back to the unknown values.
			try {
				this.m_version = SyvoMex.Version.getVersion();
				this.m_framework = SyvoMex.Version.getFramework();
			} catch (Exception) {
				// A failure in either call resets both fields, so Version and Framework are never
				// a mix of a real value and an unknown one.
				this.m_version = SyvoMexException.UNKNOWN_VERSION;
				this.m_framework = SyvoMexException.UNKNOWN_FRAMEWORK;
			}
		}
	}
}
