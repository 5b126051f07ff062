/*
 * Configures an NFC program loop: an ordered sequence of .rawnfc files, a once or infinite loop
 * condition, and a wait in seconds between repetitions. The buttons add files through a file
 * dialog or clear the whole sequence. setValues loads an NfcProgramLoopConfiguration into the
 * inputs, and getValues builds a new configuration from them. The default wait comes from a
 * freshly built configuration, both when the box is seeded and when its text cannot be parsed.
 */
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Logique d'interaction pour NfcProgramLoop.xaml
    /// </summary>
    public partial class NfcProgramLoop : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        public NfcProgramLoop()
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
            this.btnAddRawFile.setPictogram(SegeoPictogram.Add);
            this.btnClearSelection.setPictogram(SegeoPictogram.Clear);

            this.btnAddRawFile.evCircleButtonClick += BtnAddRawFile_evCircleButtonClick;
            this.btnClearSelection.evCircleButtonClick += BtnClearSelection_evCircleButtonClick;

            // once is listed first, so index 0 makes it the default, which matches the fallback in
            // getValues.
            List<string> conditionValues = new List<string>();
            conditionValues.Add(NfcProgramLoopConfiguration.eLoopConition.once.ToString());
            conditionValues.Add(NfcProgramLoopConfiguration.eLoopConition.infinite.ToString());
            this.cbbLoopCondition.addValues(conditionValues);
            this.cbbLoopCondition.setSelectedIndex(0);

            // The box is seeded with the wait default of a new configuration, the same value
            // getValues keeps when the text is not a number.
            this.tbRepetitionWait.setValue(new NfcProgramLoopConfiguration().wait_loop_seconds.ToString());

            this.updateUserTheme(new UserTheme());

        }

        public void localizeComponents()
        {
            this.cbbLoopCondition.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("NfcProgramLoop_cbbLoopCondition"));
            this.tbRepetitionWait.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("NfcProgramLoop_tbRepetitionWait"));
        }

        private void BtnClearSelection_evCircleButtonClick(object sender)
        {
            // Clears the entire sequence, not just the selected entries.
            this.lvSequenceItems.Items.Clear();
        }

        private void BtnAddRawFile_evCircleButtonClick(object sender)
        {
            // The filter offers only .rawnfc files. ShowDialog returns a nullable bool, so
            // comparing it with true treats cancel and null alike and adds nothing. The same path
            // can be added more than once.
            OpenFileDialog opfDialog = new OpenFileDialog();
            opfDialog.Filter = "Raw NFC Files | *.rawnfc";

            if (true == opfDialog.ShowDialog())
            {
                this.lvSequenceItems.Items.Add(opfDialog.FileName);
            }
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        /// <summary>
        /// Only the two buttons receive the theme.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            this.btnAddRawFile.updateUserTheme(uitheme);
            this.btnClearSelection.updateUserTheme(uitheme);
        }

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public object getValues()
        {

            // A new configuration is built on each call. The condition is infinite only when the
            // selected text exactly matches that enum name; anything else gives once.
            NfcProgramLoopConfiguration nfcLoopConfiguration = new NfcProgramLoopConfiguration();

            if (this.cbbLoopCondition.getSelectedValue().Equals(NfcProgramLoopConfiguration.eLoopConition.infinite.ToString()))
            {
                nfcLoopConfiguration.condition = NfcProgramLoopConfiguration.eLoopConition.infinite;
            }
            else
            {
                nfcLoopConfiguration.condition = NfcProgramLoopConfiguration.eLoopConition.once;
            }

            // Files are copied in the order they appear in the list.
            foreach (string file in this.lvSequenceItems.Items)
            {
                nfcLoopConfiguration.files.Add(file);
            }

            int iTmp = nfcLoopConfiguration.wait_loop_seconds;
            // If the text is "30" the wait becomes 30. If it is "abc" or empty, TryParse fails and
            // the configuration keeps its default.
            if (int.TryParse(this.tbRepetitionWait.getValue(), out iTmp))
            {
                nfcLoopConfiguration.wait_loop_seconds = iTmp;
            }

            return nfcLoopConfiguration;

        }

        public void setValues(object values)
        {
            // Values of any other type are ignored. The file list is replaced, not appended to.
            if (values is NfcProgramLoopConfiguration)
            {
                NfcProgramLoopConfiguration loopConfiguration = values as NfcProgramLoopConfiguration;

                this.lvSequenceItems.Items.Clear();
                foreach (string file in loopConfiguration.files)
                {
                    this.lvSequenceItems.Items.Add(file);
                }

                // The wait time is loaded into the box so getValues returns the stored value.
                this.tbRepetitionWait.setValue(loopConfiguration.wait_loop_seconds.ToString());
                // The condition is selected by its enum name, the same strings the combo box was
                // filled with.
                this.cbbLoopCondition.setSelectedValue(loopConfiguration.condition.ToString());
            }

        }

        public void onNotifyUpdate(object target)
        {
            // The target argument is not used; subscribers receive a newly built configuration.
            this.evObjectUpdated?.Invoke(this, this.getValues());
        }
    }
}
