/*
 * Shows the read/write programmer panel for the chosen hardware name and lets that panel pin extra
 * NFC tool controls beneath it in the same stack. Every shown control is kept in
 * m_displayedComponents, keyed by its Type, so each kind of control can be shown at most once.
 * displayCurrentItem builds a new panel when the name changes, and re-adds the cached controls
 * when the same name is shown again. The panel's pin event creates a tool control for a
 * configuration key, and the tool's unpin event removes it again by its runtime type. A role
 * change drops every pinned tool but keeps the main panel, while theme changes reach the panel and
 * the base page.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller.Factory;
using LanlaDor.Model;
using LanlaDor.Views.Dialog;
using LanlaDor.Views.Dialog.WizardSheet;
using LanlaDor.Views.Hardware;
using LanlaDor.Views.Hardware.ReadWrite;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using SelsaVio.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Navigation.Pages
{
    public class UcProgrammerDisplay : UcBaseHardwareDisplay, IUserTheme, IUserManagement
    {
        public event QuickStartFinishedEventHandler evQuickStartFinish;

        /// <summary>
        /// Created up front so that theme updates arriving before the first display have a panel to
        /// reach. It is replaced each time a different hardware name is displayed.
        /// </summary>
        private UcReadWriteMain controllerProgrammer = new UcReadWriteMain();

        public UcProgrammerDisplay(Window parent = null) : base(EnuGuiAllowedFunction.Programmers, parent)
        {
            intializeProgrammerComponents();
        }

        private void intializeProgrammerComponents()
        {
            btnQuickStart.evCircleButtonClick += BtnQuickStart_evCircleButtonClick;
        }
        /// <summary>
        /// Both visible containers are cleared first, so each call rebuilds what is shown from the
        /// state this class keeps.
        /// </summary>
        protected override bool displayCurrentItem(string _strHardwareName)
        {
            gridWikiDisplay.Children.Clear();
            stackDisplayWidgets.Children.Clear();
            // Same name as before: the cached controls, including any pinned tools, are re-added
            // in dictionary order rather than rebuilt.
            if (m_strDisplayedHardwareName.Equals(_strHardwareName))
            {
                stackDisplayWidgets.Children.Clear();
                foreach(KeyValuePair<Type,UserControl> pair in m_displayedComponents)
                {
                    stackDisplayWidgets.Children.Add(pair.Value);
                }
            }
            else
            {
                // A new name throws away the pinned tools along with the old panel, because their
                // entries are cleared here and the stack was already cleared above.
                m_displayedComponents.Clear();
                controllerProgrammer = new UcReadWriteMain();
                controllerProgrammer.HorizontalAlignment = HorizontalAlignment.Stretch;
                controllerProgrammer.VerticalAlignment = VerticalAlignment.Top;
                controllerProgrammer.setPictogram(SegeoPictogram.Code);
                controllerProgrammer.setTitle(_strHardwareName);
                controllerProgrammer.evPinTagConfiguration += Compo_evPinTagConfiguration;
                // Loads the panel with no map item, unlike the reader page, which passes one.
                controllerProgrammer.updateComponent(null);

                m_displayedComponents.Add(typeof(UcReadWriteMain), controllerProgrammer);
                stackDisplayWidgets.Children.Add(controllerProgrammer);
                m_strDisplayedHardwareName = _strHardwareName;
            }
            
            

            // Every path in this method returns true. The result does not depend on whether
            // anything was shown.
            bool bSuccess = true;
            // A new name always adds the panel, so this fallback is reached only when the name is
            // unchanged and no controls are cached.
            if(stackDisplayWidgets.Children.Count <= 0)
            {
                gridWikiDisplay.Children.Add(new UcEmptyController(EnuGuiAllowedFunction.Programmers));
            }
            
            return bSuccess;
        }
        /// <summary>
        /// Acts only when the role actually changes. Pinned tools are removed, since some are built
        /// with the previous user's role, and the main panel is reloaded.
        /// </summary>
        public void updateUI(EnuUserType user)
        {

            if (!user.Equals(m_userCurrentRole))
            {
                removePinableComponents();
                UcReadWriteMain embeddedController = getReadWriteController();
                if(embeddedController != null)
                {
                    embeddedController.updateComponent(null);
                }
                
                m_userCurrentRole = user;
            }
        }

        public void updateUser(UserBase user)
        {
            updateUI(user.ERole);
        }

        /// <summary>
        /// Maps a pin key to the control type it would create, for the duplicate check. Any key not
        /// listed here, including KEY_CONFIGURATION_BASE_CONFIG, falls through to NfcConfiguration.
        /// For example, KEY_CONFIGURATION_TAG_LOCKER gives NfcLocker, and if an NfcLocker is
        /// already cached the pin request is refused.
        /// </summary>
        private Type getComponentType(string key)
        {
            if (key.Equals(UcReadWriteMain.KEY_CONFIGURATION_RAW_CONFIG))
            {
                return typeof(NfcReadRaw);
            }
            else if (key.Equals(UcReadWriteMain.KEY_CONFIGURATION_RAW_MAPPING_CONFIG))
            {
                return typeof(NfcReadRawMapping);
            }
            else if (key.Equals(UcReadWriteMain.KEY_CONFIGURATION_POWER_ON_COMPONENT))
            {
                return typeof(NfcTagEnable);
            }
            else if (key.Equals(UcReadWriteMain.KEY_CONFIGURATION_TAG_LOCKER))
            {
                return typeof(NfcLocker);
            }
            else if (key.Equals(UcReadWriteMain.KEY_CONFIGURATION_TAG_CUSTOM_FRAME))
            {
                return typeof(NfcCustomFrames);
            }
            else if (key.Equals(UcReadWriteMain.KEY_CONFIGURATION_TAG_INTELLIGENT_MODE))
            {
                return typeof(NfcIntelligentMode);
            }
            else
            {
                return typeof(NfcConfiguration);
            }
        }

        /// <summary>
        /// The main panel type is skipped, so only pinned tools are removed and the programmer
        /// panel stays in place.
        /// </summary>
        protected void removePinableComponents()
        {
            foreach(Type test in getControlsType())
            {
                if(!test.Equals(typeof(UcReadWriteMain)))
                {
                    remonvePinableType(test);
                }
            }
        }

        /// <summary>
        /// Detaching the unpin handler and clearing the pin state keeps a removed control from
        /// raising this page's unpin handler again. A non-null entry is dropped from the dictionary
        /// even if it is not in the stack, whereas a null entry is left in place.
        /// </summary>
        protected void remonvePinableType(Type t)
        {
            if (m_displayedComponents.ContainsKey(t))
            {
                UserControl compo = m_displayedComponents[t];
                if (compo != null)
                {
                    if (stackDisplayWidgets.Children.Contains(compo))
                    {
                        stackDisplayWidgets.Children.Remove(compo);
                        if(compo is IPinnableControl)
                        {
                            (compo as IPinnableControl).evUnpinApplication -= NewCompoToPin_evUnpinApplication;
                            (compo as IPinnableControl).setComponentPinState(false);
                        }
                    }
                    m_displayedComponents.Remove(t);
                }
            }
        }

        /// <summary>
        /// Raised by the main panel with a configuration key. The method creates the matching tool,
        /// attaches it, and registers it under its exact type.
        /// </summary>
        private void Compo_evPinTagConfiguration(object sender, string key)
        {
            // Refuses a second copy of a tool already on screen. Without this check,
            // Dictionary.Add below would throw on the duplicate type key.
            if (isComponentDisplayed(getComponentType(key)))
            {
                using NotificationWindow wiz = new NotificationWindow(EnuNotificationLevel.Information);
                {
                    // Main Windows is owner
                    wiz.Owner = Application.Current.MainWindow;
                    wiz.setTitle(LanlaDor.Properties.Resources.UcProgrammerDisplay_alreadyPinnded);
                    wiz.setMessage(LanlaDor.Properties.Resources.UcProgrammerDisplay_alreadyPinnded_message);
                    wiz.notifyUser();
                }
                return;
            }

            double height = scrollDisplayWidgets.Height;
            double width = scrollDisplayWidgets.Width;

            // Builds a user object that carries only the role, which is passed to
            // NfcConfiguration. An invalid session user is given the role None.
            UserBase userInfo = new UserBase();
            UserBase currentSessionUser = DmConfiguration.getInstance().CfgUser.CurrentUser;
            if (DmConfiguration.getInstance().isValidUser(currentSessionUser))
            {
                string roleTranslated = UserRoles.getTranslatedString(currentSessionUser.ERole);
                // The role is converted to its translated string and then read back into a role
                // value.
                userInfo.ERole = UserRoles.getRole(roleTranslated);
            }
            else
            {
                userInfo.ERole = EnuUserType.None;
            }

            // Each branch follows the same pattern: the tool starts 550 wide, its unpin event goes
            // to this page, it is added to the stack and to the dictionary under its own type, and
            // it is marked pinned and themed. A key that matches no branch creates nothing.
            if (key.Equals(UcReadWriteMain.KEY_CONFIGURATION_RAW_CONFIG))
            {
                NfcReadRaw newCompo = new NfcReadRaw(m_owner);
                newCompo.HorizontalAlignment = HorizontalAlignment.Stretch;
                newCompo.VerticalAlignment = VerticalAlignment.Top;
                newCompo.evUnpinApplication += NewCompoToPin_evUnpinApplication;
                newCompo.setUnpinButtonVisible(true);
                newCompo.Width = 550;
                stackDisplayWidgets.Children.Add(newCompo);
                m_displayedComponents.Add(typeof(NfcReadRaw), newCompo);
                newCompo.setComponentPinState(true);
                newCompo.updateUserTheme(m_currentTheme);
                
            }
            else if (key.Equals(UcReadWriteMain.KEY_CONFIGURATION_RAW_MAPPING_CONFIG))
            {
                NfcReadRawMapping newCompo = new NfcReadRawMapping(m_owner);
                newCompo.HorizontalAlignment = HorizontalAlignment.Stretch;
                newCompo.VerticalAlignment = VerticalAlignment.Top;
                newCompo.evUnpinApplication += NewCompoToPin_evUnpinApplication;
                newCompo.setUnpinButtonVisible(true);
                newCompo.Width = 550;
                stackDisplayWidgets.Children.Add(newCompo);
                m_displayedComponents.Add(typeof(NfcReadRawMapping), newCompo);
                newCompo.setComponentPinState(true);
                newCompo.updateUserTheme(m_currentTheme);

            }
            else if (key.Equals(UcReadWriteMain.KEY_CONFIGURATION_BASE_CONFIG))
            {
                // Only this tool listens for full/compact changes. It is also refreshed and given
                // the role-only user before it is added to the stack.
                NfcConfiguration newCompo = new NfcConfiguration(m_owner);
                newCompo.HorizontalAlignment = HorizontalAlignment.Stretch;
                newCompo.VerticalAlignment = VerticalAlignment.Top;
                newCompo.evUnpinApplication += NewCompoToPin_evUnpinApplication;
                newCompo.evFullConfigChange += NewCompoToPin_evFullConfigChange;
                newCompo.setUnpinButtonVisible(true);
                newCompo.Width = 550;
                newCompo.update();
                newCompo.updateUser(userInfo);
                newCompo.updateUserTheme(m_currentTheme);
                stackDisplayWidgets.Children.Add(newCompo);
                m_displayedComponents.Add(typeof(NfcConfiguration), newCompo);
                newCompo.setComponentPinState(true);
            }
            else if (key.Equals(UcReadWriteMain.KEY_CONFIGURATION_POWER_ON_COMPONENT))
            {
                NfcTagEnable newCompo = new NfcTagEnable(m_owner);
                newCompo.HorizontalAlignment = HorizontalAlignment.Stretch;
                newCompo.VerticalAlignment = VerticalAlignment.Top;
                newCompo.evUnpinApplication += NewCompoToPin_evUnpinApplication;
                newCompo.setUnpinButtonVisible(true);
                newCompo.Width = 550;
                stackDisplayWidgets.Children.Add(newCompo);
                m_displayedComponents.Add(typeof(NfcTagEnable), newCompo);
                newCompo.setComponentPinState(true);
                newCompo.updateUserTheme(m_currentTheme);
            }
            else if (key.Equals(UcReadWriteMain.KEY_CONFIGURATION_TAG_LOCKER))
            {
                // Matches the other branches, except that the unpin button is enabled before the
                // layout is set. The order has no visible effect here.
                NfcLocker newCompo = new NfcLocker(m_owner);
                newCompo.setUnpinButtonVisible(true);
                newCompo.HorizontalAlignment = HorizontalAlignment.Stretch;
                newCompo.VerticalAlignment = VerticalAlignment.Top;
                newCompo.evUnpinApplication += NewCompoToPin_evUnpinApplication;
                newCompo.Width = 550;
                stackDisplayWidgets.Children.Add(newCompo);
                m_displayedComponents.Add(typeof(NfcLocker), newCompo);
                newCompo.setComponentPinState(true);
                newCompo.updateUserTheme(m_currentTheme);
            }
            else if (key.Equals(UcReadWriteMain.KEY_CONFIGURATION_TAG_CUSTOM_FRAME))
            {
                NfcCustomFrames newCompo = new NfcCustomFrames(m_owner);
                newCompo.setUnpinButtonVisible(true);
                newCompo.HorizontalAlignment = HorizontalAlignment.Stretch;
                newCompo.VerticalAlignment = VerticalAlignment.Top;
                newCompo.evUnpinApplication += NewCompoToPin_evUnpinApplication;
                newCompo.Width = 550;
                // Custom frames receive the real session user rather than the role-only copy.
                newCompo.updateUser(currentSessionUser);
                stackDisplayWidgets.Children.Add(newCompo);
                m_displayedComponents.Add(typeof(NfcCustomFrames), newCompo);
                newCompo.setComponentPinState(true);
                newCompo.updateUserTheme(m_currentTheme);
            }
            else if (key.Equals(UcReadWriteMain.KEY_CONFIGURATION_TAG_INTELLIGENT_MODE))
            {
                NfcIntelligentMode newCompo = new NfcIntelligentMode(m_owner);
                newCompo.setUnpinButtonVisible(true);
                newCompo.HorizontalAlignment = HorizontalAlignment.Stretch;
                newCompo.VerticalAlignment = VerticalAlignment.Top;
                newCompo.evUnpinApplication += NewCompoToPin_evUnpinApplication;
                newCompo.Width = 550;
                stackDisplayWidgets.Children.Add(newCompo);
                m_displayedComponents.Add(typeof(NfcIntelligentMode), newCompo);
                newCompo.setComponentPinState(true);
                newCompo.updateUserTheme(m_currentTheme);
            }
        }

        /// <summary>
        /// The sender's runtime type is used as the key. This works because every branch above
        /// stores the tool under the same type it constructs. Any exception raised during removal
        /// is ignored.
        /// </summary>
        private void NewCompoToPin_evUnpinApplication(object sender, string applicationName, string featureName, object assodiatedObject)
        {
            try
            {
                Type t = sender.GetType();
                remonvePinableType(t);

            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Switches a pinned tool between full width (1100) and compact width (550), but only if it
        /// is still registered under its type.
        /// </summary>
        private void NewCompoToPin_evFullConfigChange(object sender, bool bFull)
        {
            if(m_displayedComponents.ContainsKey(sender.GetType()))
            {
                UserControl compo = m_displayedComponents[sender.GetType()];
                if(compo != null)
                {
                    if(bFull)
                    {
                        compo.Width = 1100;
                    }
                    else
                    {
                        compo.Width = 550;
                    }
                }
            }
        }

        private void BtnQuickStart_evCircleButtonClick(object sender)
        {
            // The quick-start wizard is modal, so this call returns only after the wizard closes.
            // Its result arrives through the callback below.
            WizardFactory.getInstance().getQuickStartProgrammers(Wiz_evNotifyCoreMapItemAvailable, m_owner).ShowDialog();
        }
        /// <summary>
        /// Passes the wizard's item on to subscribers of evQuickStartFinish, with this page as the
        /// sender.
        /// </summary>
        private void Wiz_evNotifyCoreMapItemAvailable(object item)
        {
            evQuickStartFinish?.Invoke(this, item);
        }


        /// <summary>
        /// The panel is themed before the base page. Because the field is initialised at
        /// construction, it is never null here.
        /// </summary>
        public override void updateUserTheme(UserTheme theme)
        {
            controllerProgrammer.updateUserTheme(theme);
            base.updateUserTheme(theme);
        }

        public override void updateUserTheme(UITheme uitheme)
        {
            controllerProgrammer.updateUserTheme(uitheme);
            base.updateUserTheme(uitheme);
        }
    }
}
