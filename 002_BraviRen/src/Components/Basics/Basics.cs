using System;
using SyvoMex.Model.Users;
using SyvoMex.Model.Themes;

namespace BraviRen.Components.Basics
{
	/// <summary>
	/// Delgate for updateUserTheme
	/// </summary>
	public delegate void UpdateUserThemeEventHandler(object sender, UserTheme theme);

	/// <summary>
	/// Delegate for checkbox event
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="bCheckValue"></param>
	public delegate void CheckHandlerChanged(object sender, bool bCheckValue);

	/// <summary>
	/// Delegate for TabClickEvent
	/// </summary>
	/// <param name="sender"></param>
	public delegate void TabClickEventHandler(object sender);

	/// <summary>
	/// Delegate for LogoutEvent
	/// </summary>
	/// <param name="sender"></param>
	public delegate void ClickLogoutEventHandler(object sender);

	/// <summary>
	/// Raised with only the sender; the handler decides what the next level is.
	/// </summary>
	public delegate void ClickNextLevelEventHandler(object sender);

	public delegate void ClickProfileEventHandler(object sender);

	/// <summary>
	/// Generic click signature with no payload, for controls that need none beyond the sender.
	/// </summary>
	public delegate void ClickHandler(object sender);

	/// <summary>
	/// Menu item eventhandler
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="menuKeyName"></param>
	/// <param name="sectionKeyName"></param>
	/// <param name="targetName"></param>
	public delegate void MenuItemClickEventHandler(object sender, string menuKeyName, string sectionKeyName, string targetName);

	/// <summary>
	/// Carries only the sender, so the handler must read which component to unpin from it.
	/// </summary>
	public delegate void UnpinComponentEventHandler(object sender);

	/// <summary>
	/// Passes the signed-in user as UserBase; handlers cast if they need a derived type.
	/// </summary>
	public delegate void UserSignedInEventHandler(object sender, UserBase user);

	/// <summary>
	/// Text changed event
	/// </summary>
	/// <param name="sender"></param>
	public delegate void TextChangedEventHandler(object sender, string strTextValue);

	/// <summary>
	/// Signals that the menu should be rebuilt; no menu data travels with it.
	/// </summary>
	public delegate void NotifyUpdateMenuEventHandler(object sender);

	/// <summary>
	/// The selected item is passed as object, so handlers must cast it to the bound item type.
	/// </summary>
	public delegate void ComboboxIndexChangedEventHandler(object sender, object item);

	/// <summary>
	/// The item to remove is passed as object and may need a cast by the handler.
	/// </summary>
	public delegate void NotifyRemoveEventHandler(object sender, object selected);

	public delegate void ClickEventHandler(object sender);

	public delegate void NotifyAddEventHandler(object sender);

	public delegate void NotityClearEventHandler(object sender);

	/// <summary>
	/// Raised when a text field becomes empty, separate from the text changed event.
	/// </summary>
	public delegate void TextEmpyEventHandler(object sender);

	/// <summary>
	/// Base event for inputvalue -> value changed
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="value"></param>
	public delegate void InputChangedEventHandler(object sender, string value);

	/// <summary>
	/// The state flag carries the new collapsed state of the section named by sectionKey.
	/// </summary>
	public delegate void CollapsedChangedEventHandler(object sender, string sectionKey, bool state);
}
