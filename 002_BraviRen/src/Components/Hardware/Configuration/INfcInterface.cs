/*
 * Raises NFC read, write and watch requests as events, and accepts configuration string updates
 * and write-completion notices.
 */
namespace BraviRen.Components.Hardware.Configuration
{
	public interface INfcInterface
	{
		event NfcReadRequestClickHandler evReadNfcRequest;

		event NfcWriteRequestClickHandler evWriteNfcRequest;

		event NfcWatchRequestClickHandler evWatchNfcrequest;

		bool updateNfcConfiguration(string config, string values);

		void reportWriteFinished();
	}
}
