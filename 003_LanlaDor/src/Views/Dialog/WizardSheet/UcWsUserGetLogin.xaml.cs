/*
 * Collects a new user's login and password, entered twice, as one sheet of a wizard, and hands
 * them on as an ExtendedUser. The constructor builds the three labelled fields and wires their
 * events. It fills a login blacklist from existing users' display names plus "admin", applies the
 * configured theme, then sets localized texts. The Next button runs the checks and either asks the
 * host to move to the UcWsUserGetInfos sheet or shows an error dialog.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Error;
using LanlaDor.Model.User;
using LanlaDor.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

#pragma warning disable WPF0001

namespace LanlaDor.Views.Dialog.WizardSheet
{
	/// <summary>
	/// Logique d'interaction pour UcWsUserGetLogin.xaml
	/// </summary>
	public partial class UcWsUserGetLogin : UserControl, IWizardBase
	{

		public event CancellationEventHandler? evCancellation;
		public event NextStepAskedEventHandler? evNextStep;
		public event PreviousStepAskedEventHandler? evPreviousStep;
		public event FinishWizardAskedEventhandler? evFinish;

		/// <summary>
		/// Accepts 6 to 40 characters drawn from letters, digits, apostrophe, @, &amp;, #, dot and
		/// whitespace, so "abc12" fails and "abc 123" passes; the same pattern text drives the
		/// password field's live validation.
		/// </summary>
		private static readonly Regex STR_PASSWORD_VALIDATION = new(@"^[a-zA-Z0-9'@&#.\s]{6,40}$");

		#region "Attributlayers"
		private LabelizedTextbox m_login = new();
		private LabelizedPassword m_password = new();
		private LabelizedPassword m_passwordConfirm = new();

		/// <summary>
		/// Compared with List.Contains, so a login is rejected only on an exact, case-sensitive
		/// match.
		/// </summary>
		private List<String> m_lForbiddenUserName = new();
		#endregion

		#region "Constructors"
		public UcWsUserGetLogin()
		{
			InitializeComponent();
			initializeInternalComponents();
			localizeComponents();
		}

		#endregion

		#region "callbacks"
		/// <summary>
		/// Runs the blacklist check, then the password pattern, then equality with the
		/// confirmation, and returns false at the first failure.
		/// </summary>
		private bool CheckInformations()
		{
			if (m_lForbiddenUserName.Contains(m_login.getValue())) return false;
			if (!STR_PASSWORD_VALIDATION.Match(m_password.getValue()).Success) return false;

			if (!m_password.getValue().Equals(m_passwordConfirm.getValue())) return false;

			return true;
		}
		#endregion

		#region "evcallbacks"
		/// <summary>
		/// On failure a modal error dialog is shown and the wizard stays on this sheet; on success
		/// the next sheet is requested by type, and nothing happens if no handler is attached.
		/// </summary>
		private void btnActionFunction_evClick(object sender)
		{
			if (CheckInformations())
			{
				evNextStep?.Invoke(this, typeof(UcWsUserGetInfos));
			}
			else
			{
				BaseError err = new() { StrErrorMessage = Properties.Resources.UcWsUserGetLogin_InvalidInformation };

				WizardFactory.getInstance().getErrorDisplay(err, null).ShowDialog();

			}
		}

		/// <summary>
		/// This handler and the confirmation one both set the state on the confirmation field only,
		/// so its indicator follows edits on either side.
		/// </summary>
		private void M_password_PasswordChanged(object sender, RoutedEventArgs e)
		{
			String pass = m_password.getValue();
			m_passwordConfirm.setValidationState(pass.Equals(m_passwordConfirm.getValue()));
		}

		private void M_passwordConfirm_PasswordChanged(object sender, RoutedEventArgs e)
		{
			String pass = m_password.getValue();
			m_passwordConfirm.setValidationState(pass.Equals(m_passwordConfirm.getValue()));
		}

		#endregion

		#region "IWizardBase"
		/// <summary>
		/// Builds a new object from the current field values on each call, whether or not
		/// CheckInformations passed.
		/// </summary>
		public object? getResult()
		{
			return new ExtendedUser() { StrLogin = this.m_login.getValue(), StrUserPassword = this.m_password.getValue() };
		}

		public void initializeInternalComponents()
		{
			m_login.Margin = new Thickness(5);
			m_password.Margin = new Thickness(5);
			m_passwordConfirm.Margin = new Thickness(5);

			stackedEntries.Children.Add(m_login);
			stackedEntries.Children.Add(m_password);
			stackedEntries.Children.Add(m_passwordConfirm);

			btnActionFunction.evClick += new ClickHandler(btnActionFunction_evClick);

			// Cleared first so a repeated call does not duplicate names.
			m_lForbiddenUserName.Clear();

			List<UserDisplayItem> lUser = UsersToolbox.getUsersForDisplay();
			foreach (UserDisplayItem itm in lUser)
			{
				m_lForbiddenUserName.Add(itm.StrDisplayName);
			}
			// "admin" is forbidden even when no existing user has that name.
			m_lForbiddenUserName.Add("admin");

			m_login.setValidationBlacklist(m_lForbiddenUserName);

            m_password.setValidationRegex(STR_PASSWORD_VALIDATION.ToString());

            m_password.PasswordChanged += M_password_PasswordChanged;
			m_passwordConfirm.PasswordChanged += M_passwordConfirm_PasswordChanged;
			m_passwordConfirm.setColumValidityVisible(true);

			updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
		}

		public void localizeComponents()
		{
			lblTitle.Content = Properties.Resources.UcWsUserGetLogin_lblTitle;
			lblDescription.Content = Properties.Resources.UcWsUserGetLogin_lblDescription;

			m_login.setDisplayLabel(Properties.Resources.UcWsUserGetLogin_login_displayLabel);
			m_password.setDisplayLabel(Properties.Resources.UcWsUserGetLogin_password_displayLabel);
			m_passwordConfirm.setDisplayLabel(Properties.Resources.UcWsUserGetLogin_passwordConfirm_displayLabel);

			btnActionFunction.setButtonText(Properties.Resources.UcWsUserGetLogin_btnAction_Next);
		}

		/// <summary>
		/// Only the login is pre-filled; any other argument type leaves the fields untouched.
		/// </summary>
		public void start(object? o)
		{
			if (o is ExtendedUser)
			{
				m_login.setValue((o as ExtendedUser)!.StrLogin);
			}
		}

		public void release()
		{
		}

		#endregion

		#region "IUserTheme"
		/// <summary>
		/// Only the theme's main UI part is used.
		/// </summary>
		public void updateUserTheme(UserTheme theme)
		{
			updateUserTheme(theme.main);
		}
		public void updateUserTheme(UITheme uitheme)
		{
			lblTitle.Foreground = ColorAdapter.getBrush(uitheme.text_main);
			lblDescription.Foreground = ColorAdapter.getBrush(uitheme.text_main);
			m_login.updateUserTheme(uitheme);
			m_password.updateUserTheme(uitheme);
			m_passwordConfirm.updateUserTheme(uitheme);
			btnActionFunction.updateUserTheme(uitheme);
		}
		#endregion

	}
}
