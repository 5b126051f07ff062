/*
 * Shows tag hardware in a page built on UcBaseHardwareDisplay: displayCurrentItem either shows the
 * shared all-tags summary or looks up a map item and shows its main controller. The page creates
 * one main controller per hardware name on first display and caches it in m_mainControllers.
 * Cached controllers raise notify, pin, unpin and delete events back into this page, which updates
 * the summary, rebuilds tabs and redraws. The quick-start wizard's callback is relayed outward
 * through evQuickStartFinish. Dispose detaches the pin and unpin handlers, unsubscribes
 * connectable associated components and empties the cache.
 */
using BraviRen.Components.Basics;
using LanlaDor.Views.Dialog;
using LanlaDor.Views.Dialog.WizardSheet;
using LanlaDor.Controller.Factory;
using LanlaDor.Model;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Users;
using DmCommonClassLibrary.Model.Bluetooth;
using System;
using System.Windows;
using ControllerObjectMapItem = LanlaDor.Controller.Mapping.ObjectMapItem;
using LanlaDor.Properties;
using LanlaDor.Configuration;
using LanlaDor.Views.Hardware.Tags;

namespace LanlaDor.Views.Navigation.Pages
{
    public class UcTagsDisplay : UcBaseHardwareDisplay, IDisposable, IUserManagement
    {
        /// <summary>
        /// Raised with whatever object the quick-start wizard reports through its callback, with
        /// this page as sender.
        /// </summary>
        public event QuickStartFinishedEventHandler evQuickStartFinish;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="parent"></param>
        public UcTagsDisplay(Window parent = null) : base(EnuGuiAllowedFunction.Tags, parent)
        {
            intializeTagComponents();
        }
        
        //### Private method ###
        /// <summary>
        /// Handle internal component for this UI 
        /// </summary>
        private void intializeTagComponents()
        {
            btnQuickStart.evCircleButtonClick += new ClickHandler(BtnQuickStart_evCircleButtonClick);
        }

        /// <summary>
        /// On quickstart button click event
        /// </summary>
        /// <param name="sender"></param>
        private void BtnQuickStart_evCircleButtonClick(object sender)
        {
            // The wizard receives Wiz_evNotifyCoreMapItemAvailable as its callback and m_owner as
            // its owner, and ShowDialog blocks until it closes.
            WizardFactory.getInstance().getQuickStartTags(Wiz_evNotifyCoreMapItemAvailable, m_owner).ShowDialog();
        }

        /// <summary>
        /// On quickstart complete, propagate item
        /// </summary>
        /// <param name="item"></param>
        private void Wiz_evNotifyCoreMapItemAvailable(Object item)
        {
            evQuickStartFinish?.Invoke(this, item);
        }

        /// <summary>
        /// Returns true only when a named map item is found and shown; the all-hardware key shows
        /// the summary but still returns false. Both panels are cleared first so that repeated
        /// redraws do not stack duplicate widgets.
        /// </summary>
        protected override bool displayCurrentItem(string _strHardwareName)
        {
            bool result = false;
            gridWikiDisplay.Children.Clear();
            stackDisplayWidgets.Children.Clear();
            // Calls Equals on the argument, so a null name throws here; the empty string used
            // after a delete takes the else branch.
            if (_strHardwareName.Equals(KEY_ALL_HARDWARE))
            {
                stackDisplayWidgets.Children.Add(m_AllSummary);
            }
            else
            {
                ControllerObjectMapItem item = getDisplayedMapItem(_strHardwareName);
                if (item == null)
                {
                    // Clearing the displayed name makes later notify events skip their redraw,
                    // because Compo_evNotify checks for an empty name.
                    m_strDisplayedHardwareName = string.Empty;
                    result = false;
                }
                else
                {
                    // Reuse path: the cached controller is refreshed with the current item, and
                    // its associated components are added after it. The cast assumes every cached
                    // controller is a UcTagsController.
                    if (m_mainControllers.ContainsKey(_strHardwareName))
                    {
                        var _comp = m_mainControllers[_strHardwareName];
                        _comp.updateComponent(item);
                        stackDisplayWidgets.Children.Add(_comp);
                        foreach (var _uccomp in ((Views.Hardware.Tags.UcTagsController)_comp).AssociatedComponents)
                        {
                            stackDisplayWidgets.Children.Add(_uccomp.Value);
                        }
                    }
                    else
                    {
                        // First display: handlers are attached only here, at creation, so reusing
                        // the cache keeps each controller from being subscribed twice.
                        var _comp = TagsFactory.getInstance().getTagsMainController(_strHardwareName, item, m_owner);
                        _comp.evPinApplication += Compo_evPinApplication;
                        _comp.evNotify += Compo_evNotify;
                        _comp.evUnpinApplication += Compo_evUnpinApplication;
                        _comp.evDeleteObject += Compo_evDeleteObject;
                        m_mainControllers.Add(_strHardwareName, _comp);
                        stackDisplayWidgets.Children.Add(_comp);
                    }
                    m_strDisplayedHardwareName = _strHardwareName;
                    tabs.setActiveTabItem(_strHardwareName);
                    result = true;
                }
            }
            // Nothing was added, for example for an unknown name, so a placeholder is shown in the
            // wiki grid.
            if (stackDisplayWidgets.Children.Count <= 0)
            {
                gridWikiDisplay.Children.Add(new UcEmptyController(EnuGuiAllowedFunction.Tags));
            }
            return result;
        }

        /// <summary>
        /// The three type checks are separate ifs, so each matching type adds its summary entry
        /// independently.
        /// </summary>
        private void Compo_evNotify(object sender, string key, object associatedObject)
        {
            if (associatedObject is Views.Hardware.Tags.UcTagSummary)
            {
                m_AllSummary.addTagSummary(((Views.Hardware.Tags.UcTagSummary)associatedObject).getDevice());
            }
            if (associatedObject is BleDevice)
            {
                m_AllSummary.addTagSummary((BleDevice)associatedObject);
            }
            if (associatedObject is string)
            {
                m_AllSummary.addTagSummary((string)associatedObject);
            }
            // Redraws only when a specific hardware is displayed. An empty name or the
            // all-hardware key leaves the view as it is.
            if (!m_strDisplayedHardwareName.Equals(string.Empty) && !m_strDisplayedHardwareName.Equals(KEY_ALL_HARDWARE))
            {
                // Tabs are rebuilt before the redraw so that displayCurrentItem can activate the
                // tab for the displayed name.
                feedTabs();
                displayCurrentItem(m_strDisplayedHardwareName);
            }
        }
        
        private void Compo_evPinApplication(object sender, string applicationName, string featureName, object assodiatedObject)
        {
            displayCurrentItem(applicationName);
        }

        private void Compo_evUnpinApplication(object sender, string applicationName, string featureName, object assodiatedObject)
        {
            displayCurrentItem(applicationName);
        }

        /// <summary>
        /// Asks for confirmation before removing the object named by key. Any exception from the
        /// dialog or the removal is swallowed, leaving the view unchanged.
        /// </summary>
        private void Compo_evDeleteObject(object sender, string key)
        {
            try
            {
                DialogYesNo dlgyn = new DialogYesNo(null);
                dlgyn.setTitle(LanlaDor.Properties.Resources.UcTagDisplay_DialogDelete_Title);
                dlgyn.setQuestion(string.Format(LanlaDor.Properties.Resources.UcTagDisplay_DialogDelete_Question, key));
                dlgyn.Owner = m_owner;
                dlgyn.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                dlgyn.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
                if (dlgyn.ShowDialog() == true)
                {
                    removeComponent(key);
                    // Redraws with an empty name, which clears the current selection.
                    displayCurrentItem(string.Empty);
                }
            }
            catch { }
        }

        /// <summary>
        /// Only the controller currently displayed gets the new role. Other cached controllers are
        /// not updated here.
        /// </summary>
        public void updateUI(EnuUserType user)
        {
            if (m_mainControllers.ContainsKey(m_strDisplayedHardwareName))
            {
                m_mainControllers[m_strDisplayedHardwareName].updateUI(user);
            }
        }

        public void updateUser(UserBase user)
        {
            updateUI(user.ERole);
        }

        public void Dispose()
        {
            foreach (var _item in m_mainControllers)
            {
                _item.Value.evPinApplication -= Compo_evPinApplication;
                _item.Value.evUnpinApplication -= Compo_evUnpinApplication;
                // Associated components that implement IConnectable drop their connection
                // subscriptions before the list is cleared.
                foreach (var _component in ((UcTagsController)_item.Value).AssociatedComponents)
                {
                    if (_component.Value is IConnectable)
                    {
                        ((IConnectable)_component.Value).unsubscribeConnection();
                    }
                }
                ((UcTagsController)_item.Value).AssociatedComponents.Clear();
            }
            // The shared summary is disposed last, after every controller has released its
            // components.
            m_AllSummary.Dispose();
            stackDisplayWidgets.Children.Clear();
            m_mainControllers.Clear();
        }
    }
}
