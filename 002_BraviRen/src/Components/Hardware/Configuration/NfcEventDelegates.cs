using System;
using JalnotorTagClassLibrary.JalnotorTags.Nfc;

namespace BraviRen.Components.Hardware.Configuration
{
	/// <summary>
	/// Delegate for Readrequest of the Nfc data
	/// </summary>
	/// <param name="sender"></param>
	public delegate void NfcReadRequestClickHandler(object sender);

	/// <summary>
	/// WriteRequest of the Nfc data
	/// </summary>
	/// <param name="config"></param>
	public delegate void NfcWriteRequestClickHandler(object sender, object config, object values);

	/// <summary>
	/// WatchRequest of the Nfc data
	/// 
	/// target_state_enable : 
	/// + true : target the enabled state of the observe fucntion
	/// + false : target the disabled state of the observefunction
	/// state_watch: 
	/// + true : enable observe
	/// + false : diable observe 
	/// </summary>
	/// <param name="target_state_enable"></param>
	/// <param name="state_watch"></param>
	public delegate void NfcWatchRequestClickHandler(object sender, bool target_state_enable, bool state_watch);

	/// <summary>
	/// Has the same shape as ReadRequestEventHandler and differs from it only by name.
	/// </summary>
	public delegate void ReadRequestClickHandler(object sender);

	public delegate void ReadRequestEventHandler(object sender);

	public delegate void WatchRequestEventHandler(object sender);

	/// <summary>
	/// The jsonconfig flag tells the handler whether config holds JSON or the plain format.
	/// </summary>
	public delegate void WriteRequestEventhandler(object sender, string config, string value, bool jsonconfig);

	/// <summary>
	/// Delegate when a notifyConfigurationItemValueChanged event is triggered.
	/// </summary>
	/// <param name="sender"></param>
	public delegate void NotifyConfigurationItemValueChanged(object sender);

	public delegate void EraseRequestEventHandler(object sender);

	public delegate void ReadLockStateEventhandler(object sender);

	/// <summary>
	/// The security infos go with the lock state so the handler can lock or unlock the tag.
	/// </summary>
	public delegate void WriteLockStateEventHandler(object sender, bool lockedState, NfcSecurityInfos si);

	public delegate void WriteRequestClickHandler(object sender, object config, object values);

	/// <summary>
	/// bFull selects whether the whole configuration is shown or only part of it.
	/// </summary>
	public delegate void FullConfigClickHandler(object sender, bool bFull);

	public delegate void WriteBluetoothRequestClickHandler(object sender, object config);

	/// <summary>
	/// Requests the raw mapping; the result is delivered elsewhere, not through this delegate.
	/// </summary>
	public delegate void ReadRawMAppingRequestEventHandler(object sender);

	/// <summary>
	/// The mapping goes to the handler as raw bytes with no length or format check here.
	/// </summary>
	public delegate void WriteRawMAppingRequestEventHandler(object sender, byte[] mapping);
}
