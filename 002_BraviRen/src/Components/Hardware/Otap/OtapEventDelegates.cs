using System;

namespace BraviRen.Components.Hardware.Otap
{
	/// <summary>
	/// Delegate for a page control request
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="key"></param>
	public delegate void ChangePageRequestEventHandler(object sender, string key);

	/// <summary>
	/// Starts discovery of devices that can take an over-the-air update.
	/// </summary>
	public delegate void StartDiscoverRequest(object sender);

	/// <summary>
	/// Targets one device by MAC address; the password is passed as plain string.
	/// </summary>
	public delegate void StartOtapRequest(object sender, string target_mac_address, string target_password);
}
