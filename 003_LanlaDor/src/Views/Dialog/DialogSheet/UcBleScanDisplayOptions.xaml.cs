/*
 * Dialog panel with one combo box that chooses between KEY_ALL_ELA devices only and all tags in a
 * BLE scan. setValues maps a ScannerOptions onto the selection, and getValues maps the selection
 * back. evObjectUpdated is raised only when onNotifyUpdate is called from outside.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Model.ReadWrite;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Interaction logic for UcBleScanDisplayOptions.xaml
    /// </summary>
    public partial class UcBleScanDisplayOptions : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        /// <summary>
        /// These strings are both the combo box items and the keys compared in getValues and
        /// setValues, so they must match exactly.
        /// </summary>
        public static readonly string KEY_ALL_TAGS = "All";
        public static readonly string KEY_ALL_ELA = "ELA Only";

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public UcBleScanDisplayOptions()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
            // KEY_ALL_ELA comes first, so selecting index 0 makes the restricted view the default.
            List<string> displaylist = new List<string>() { KEY_ALL_ELA, KEY_ALL_TAGS };
            this.cbSelectionOptions.addValues(displaylist);
            this.cbSelectionOptions.setSelectedIndex(0);
        }
        public void localizeComponents()
        {
            this.cbSelectionOptions.setDisplayLabel( LanlaDor.Properties.Resources.UcBleScanDisplayOptions_cbSelectionOptions);
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.component);
        }
        public void updateUserTheme(UITheme uitheme)
        {
            gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            cbSelectionOptions.updateUserTheme(uitheme);
        }


        public object getValues()
        {
            // Any selection other than KEY_ALL_ELA counts as showing all tags.
            return new ScannerOptions() { BDisplayAllTags = !this.cbSelectionOptions.getSelectedValue().Equals(KEY_ALL_ELA) };
        }

        public void onNotifyUpdate(object target)
        {
            this.evObjectUpdated?.Invoke(this, target);
        }

        public void setValues(object values)
        {
            // Null or any other type leaves the current selection unchanged.
            if (values != null && values is ScannerOptions)
            {
                if ((values as ScannerOptions).BDisplayAllTags)
                {
                    cbSelectionOptions.setSelectedValue(KEY_ALL_TAGS);
                }
                else {  cbSelectionOptions.setSelectedValue(KEY_ALL_ELA); }
            }
        }
    }
}
