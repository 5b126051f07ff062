/*
 * Wraps a round button that opens a modal tag-selection dialog, filtered by a hardware name, and
 * passes the tag the user picks to anyone listening on evNotifyAddTag. Both constructors store the
 * owner window, build the button and set the hardware name before localizing. Theme changes go
 * straight to the button.
 */
using System;
using DmCommonClassLibrary.Model.Bluetooth;
using BraviRen.Components.Basics;
using LanlaDor.Views;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Dialog.WizardSheet;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;

namespace LanlaDor.Controller.Communication.Actionners
{
    /// <summary>
    /// Add a tag to the enumration process.
    /// </summary>
    public class BluetoothAddTag : IUserControlBase, IUserTheme
    {
        public event NotifyNewTagAddedEventHandler evNotifyAddTag;

        #region Internal components
        private CircleButton btnAddTag = new CircleButton();
        #endregion

        #region Private members

        private Window m_owner;

        /// <summary>
        /// the hardware name to filter select tag
        /// </summary>
        private string m_strhardwareName = string.Empty;
        #endregion

        #region Constructors



        public BluetoothAddTag(Window parent=null)
        {
            m_owner = parent;
            initializeInternalComponents();
            // An empty hardware name is what the selection dialog receives from this constructor.
            m_strhardwareName = string.Empty;
            localizeComponents();
        }

        public BluetoothAddTag(string hardwareName, Window parent = null)
        {
            m_owner = parent;
            initializeInternalComponents();
            m_strhardwareName = hardwareName;
            localizeComponents();
        }

        #endregion

        #region Public properties

        public CircleButton BtnAddTag
        {
            get { return btnAddTag; }
        }
        #endregion


        #region Public methods

        /// <summary>
        /// Calling this again replaces the button that BtnAddTag returns. A button already placed
        /// in a view keeps its own click handler.
        /// </summary>
        public void initializeInternalComponents()
        {
            //Add tag to the list
            btnAddTag = new CircleButton();
            btnAddTag.setTooltipTitle(Properties.Resources.TagBluetoothRecorder_AddTag);
            btnAddTag.setTooltipExplanation(Properties.Resources.TagBluetoothRecorder_AddTag_explain);
            btnAddTag.setPictogram(SyvoMex.Icons.SegeoPictogram.AddTo);
            btnAddTag.evCircleButtonClick += BtnAddTag_evCircleButtonClick;
        }

        public void localizeComponents()
        {
        }
        #endregion

        #region Event handler
        private void BtnAddTag_evCircleButtonClick(object sender)
        {
            // ShowDialog blocks until the dialog closes. The selection comes back through
            // DialogAddTag_NotifyObjectUpdated, which is passed as the callback.
            Views.Dialog.DialogSheet.DialogFactory.getInstance().getTagSlection(DialogAddTag_NotifyObjectUpdated, m_strhardwareName, m_owner).ShowDialog();

        }

        /// <summary>
        /// Event listener from the dialog factory, returns the selected Tag(BLeDevice).
        /// </summary>
        /// <param name="target"></param>
        void DialogAddTag_NotifyObjectUpdated(object sender, Object target)
        {
            // Anything other than a BleDevice is dropped silently, so listeners only ever receive
            // a device.
            if (target is BleDevice)
            {
                BleDevice bleDeviceSelected = target as BleDevice;
                //Forward the event
                evNotifyAddTag?.Invoke(this, bleDeviceSelected);
            }
        }
        #endregion

        #region Public membres 
        public void updateUserTheme(UserTheme theme)
        {
            // Only the component part of the user theme is used, through the UITheme overload.
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            btnAddTag.updateUserTheme(uitheme); 
        }
        #endregion

    }
}
