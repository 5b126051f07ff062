/*
 * Shows the result of a raw tag read and offers six round buttons in sectionRaw. Read, write,
 * watch and clear do no tag work here; they only raise events for whoever subscribes. updateData
 * and watchingButtonState are how a read result and the watch state get back into the control.
 * Save and copy work locally on the text of the two record blocks. The constructor runs
 * InitializeComponent first, because the later steps use XAML elements such as wTitle and
 * sectionRaw.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using BraviRen.Components.Basics;
using BraviRen.Dialog;
using BraviRen.Dialog.Controls;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace BraviRen.Components.Hardware.Configuration
{



    /// <summary>
    /// For NFC we want to be able to access and write any kind of tags.
    /// </summary>
    public partial class TagReadRaw : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Each event is raised with this control as sender, and only when a handler is attached,
        /// because of the ?. calls below.
        /// </summary>
        public event ReadRequestEventHandler evReadRequest;
        public event WriteRequestEventhandler evWriteRequest;
        public event WatchRequestEventHandler evWatchrequest;
        public event EraseRequestEventHandler evEraseRequest;
        /// <summary>
        /// For SaveFileDialog: the text before the bar is the label, and the text after it is the
        /// file pattern.
        /// </summary>
        private const string FILTER_SAVE = "JSON Files | *.json";

        /// <summary>
        /// Owner window for the write dialog, which centers on it; it is null when the
        /// constructor's default argument is used.
        /// </summary>
        Window m_owner;
        CircleButton btnCopyContent = new CircleButton();
        CircleButton btnClearAllRecords = new CircleButton();
        CircleButton btnSaveRecords = new CircleButton();
        CircleButton btnRead = new CircleButton();
        CircleButton btnWrite = new CircleButton();
        CircleButton btnWatch = new CircleButton();

        public TagReadRaw(Window parent = null)
        {
            InitializeComponent();
            m_owner = parent;
            // initializeInternalComponents sets pictograms and handlers, shows the empty state and
            // applies the default theme; localizeComponents then fills in the titles and tooltips.
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            wTitle.setPictogram(SyvoMex.Icons.SegeoPictogram.List);
            wTitle.setUnpinButtonVisible(false);
            btnClearAllRecords.setPictogram(SyvoMex.Icons.SegeoPictogram.EraseTool);
            btnClearAllRecords.evCircleButtonClick += BtnClearAllRecords_evCircleButtonClick;

            btnRead.setPictogram(SyvoMex.Icons.SegeoPictogram.Refresh);
            btnRead.evCircleButtonClick += BtnRead_evCircleButtonClick;

            btnWrite.setPictogram(SyvoMex.Icons.SegeoPictogram.PenTips);
            btnWrite.evCircleButtonClick += BtnWrite_evCircleButtonClick;

            btnWatch.setPictogram(SyvoMex.Icons.SegeoPictogram.Rotate);
            btnWatch.evCircleButtonClick += BtnWatch_evCircleButtonClick;
            

            btnSaveRecords.setPictogram(SyvoMex.Icons.SegeoPictogram.Save);
            btnSaveRecords.evCircleButtonClick += BtnSaveRecords_evCircleButtonClick;

            btnCopyContent.setPictogram(SyvoMex.Icons.SegeoPictogram.Copy);
            btnCopyContent.evCircleButtonClick += BtnCopyContent_evCircleButtonClick;
            
            
            sectionRaw.addFeatures(btnCopyContent);
            sectionRaw.addFeatures(btnSaveRecords);
            sectionRaw.addFeatures(btnClearAllRecords);
            sectionRaw.addFeatures(btnRead);
            sectionRaw.addFeatures(btnWrite);
            sectionRaw.addFeatures(btnWatch);

            // An empty config puts the control in its no-data state: stackedDisplayNoData is shown
            // and stackedInfos is hidden until a real read arrives.
            updateData(string.Empty, string.Empty, 0, 0);

            //update user color theme
            this.updateUserTheme(new UserTheme().component);
        }


        public void localizeComponents()
        {
            // The locale is taken from the current thread's culture name, such as "fr-FR", before
            // the lookups below.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            btnRead.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Erase"));
            btnRead.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("NfcReadRaw_Erase_explanation"));

            btnRead.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Read"));
            btnRead.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("NfcReadRaw_Read_explanation"));

            btnClearAllRecords.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("NfcReadRaw_btnClearAllRecords"));
            btnClearAllRecords.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("NfcReadRaw_btnClearAllRecords_explanation"));

            btnWrite.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Write"));
            btnWrite.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("NfcReadRaw_Write_explanation"));

            btnWatch.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("NfcReadRaw_AutoRead"));
            btnWatch.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("NfcReadRaw_AutoRead_explanation"));

            btnSaveRecords.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnSaveConfig"));
            btnSaveRecords.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_cbtnSaveConfig_explanation"));

            btnCopyContent.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_btnCopyContent"));
            btnCopyContent.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_btnCopyContent_explanation"));

            wTitle.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("NfcReadRaw_ReadRaw_Configuration"));
            sectionRaw.setSectionName(LibLocalization.getInstance().TranslationDictionnary.get("NfcReadRaw_sectionRaw"));

           
        }

        public void updateUserTheme(UserTheme theme)
        {
            
            // Takes the theme's component and hands it to the UITheme overload, which does the
            // coloring.
            this.updateUserTheme(theme.component);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            //updates all background colors
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            // Child controls apply the theme themselves; text blocks and the border use text_main,
            // and the grid uses background.
            wTitle.updateUserTheme(uitheme);
            btnClearAllRecords.updateUserTheme(uitheme);
            btnSaveRecords.updateUserTheme(uitheme);
            btnRead.updateUserTheme(uitheme);
            btnWrite.updateUserTheme(uitheme);
            btnWatch.updateUserTheme(uitheme);
            btnCopyContent.updateUserTheme(uitheme);

            tbDisplayTiming.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbDisplaySize.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbDisplayRecord1.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbDisplayRecord2.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            borderStacked.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
            tbPictoNo.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbSoftwareName.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            

            sectionRaw.updateUserTheme(uitheme);
        }

        public void updateData(string config, string value, long ellapsed, long lSizeRead)
        {
            // config must not be null, since Equals is called on it.
            if (!config.Equals(string.Empty))
            {
                stackedDisplayNoData.Visibility = Visibility.Collapsed;
                stackedInfos.Visibility = Visibility.Visible;
                // ellapsed is shown in ms and lSizeRead in octets, for example "Ellapsed Read Time
                // : 120 ms".
                tbDisplayTiming.Text = $"Ellapsed Read Time : {ellapsed} ms";
                tbDisplaySize.Text = $"Schema Size : {lSizeRead} octets";
                tbDisplayRecord1.Text = config;
                tbDisplayRecord2.Text = value;

            }
            else
            {
                // Only the panel visibility changes here; the timing, size and record text blocks
                // keep their previous text, which Save and Copy still read.
                stackedDisplayNoData.Visibility = Visibility.Visible;
                stackedInfos.Visibility = Visibility.Collapsed;
            }
        }

        public void watchingButtonState(bool bWatchingState)
        {
            // true shows the Stop pictogram while watching; false restores Rotate, the one set at
            // startup.
            if (!bWatchingState)
            {
                btnWatch.setPictogram(SyvoMex.Icons.SegeoPictogram.Rotate);
                return;
            }
            btnWatch.setPictogram(SyvoMex.Icons.SegeoPictogram.Stop);
            return;
        }



        #region EventHandler

        private void BtnRead_evCircleButtonClick(object sender)
        {
            evReadRequest?.Invoke(this);
        }

        private void BtnWrite_evCircleButtonClick(object sender)
        {
            // Write opens a modal DialogOkCancel, centered on m_owner, that hosts a JsonRecords
            // control.
            DialogOkCancel dialog = new DialogOkCancel(m_owner);
            dialog.setPictogram(SyvoMex.Icons.SegeoPictogram.Tag);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("JsonRecords_Dialog_Title"));
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            JsonRecords jsonRecords = new JsonRecords();
            dialog.addUserControl(jsonRecords);
            var result = dialog.ShowDialog();
            // ShowDialog returns bool?, so only true continues; false and null leave without
            // raising evWriteRequest.
            if (result == true)
            {
                var objectResult = jsonRecords.getValues();
                // getValues returns object. Only a Tuple<string, string, bool> is forwarded, with
                // its three items passed in order after this control; any other result is dropped
                // without notice.
                if (objectResult is Tuple<string, string, bool> cTresult)
                {
                    //call the user defined event to request modification on the tag.
                    evWriteRequest?.Invoke(this, cTresult.Item1, cTresult.Item2, cTresult.Item3);
                }
            }
        }
        private void BtnWatch_evCircleButtonClick(object sender)
        {
            // The pictogram does not change here; it changes only when watchingButtonState is
            // called.
            evWatchrequest?.Invoke(this);
        }
        private void BtnClearAllRecords_evCircleButtonClick(object sender)
        {
            evEraseRequest?.Invoke(this);
        }

        private void BtnSaveRecords_evCircleButtonClick(object sender)
        {
            //save each non empty record to its own file.
            string records1 = tbDisplayRecord1.Text;
            string records2 = tbDisplayRecord2.Text;

            // Each non-empty record gets its own SaveFileDialog, record 1 first. Cancelling the
            // first dialog does not stop the second, and an empty record opens no dialog.
            if(!records1.Equals(string.Empty))
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog.Filter = FILTER_SAVE;
                var saveFileResult = saveFileDialog.ShowDialog();

                if (saveFileResult == true)
                {
                    // WriteAllText creates or overwrites the chosen file with the record text as
                    // it is; the .json filter only narrows the dialog's listing.
                    System.IO.File.WriteAllText(saveFileDialog.FileName, records1);
                }
            }

            if (!records2.Equals(string.Empty))
            {
                Microsoft.Win32.SaveFileDialog saveFileDialogRecord2 = new Microsoft.Win32.SaveFileDialog();
                saveFileDialogRecord2.Filter = FILTER_SAVE;
                var saveFileResult = saveFileDialogRecord2.ShowDialog();

                if (saveFileResult == true)
                {
                    System.IO.File.WriteAllText(saveFileDialogRecord2.FileName, records2);
                }
            }
        }
       

        private void BtnCopyContent_evCircleButtonClick(object sender)
        {
            string sResult = string.Empty;
            try
            {
                // Only record 1 is copied; passing true keeps the text on the clipboard after the
                // application exits.
                Clipboard.SetDataObject(tbDisplayRecord1.Text, true);
                sResult = LibLocalization.getInstance().TranslationDictionnary.get("Generic_Copy");
                
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                // ExternalException is raised when the clipboard cannot be opened, for example
                // while another process holds it; any other failure falls to the general catch.
                sResult = LibLocalization.getInstance().TranslationDictionnary.get("Error_Base_External_Exception_Copy");
            }
            catch
            {
                sResult = LibLocalization.getInstance().TranslationDictionnary.get("Error_Base_Exception_Copy");
            }

            // A notification is shown whatever the outcome, carrying the success text or one of
            // the two error texts, and using disposes the popup after notifyUser returns.
            using (NotificationPopup popUp = new NotificationPopup(EnuPopupNotificationLevel.Information))
            {
                popUp.setMessage(sResult);
                popUp.notifyUser();
            }
        }







        #endregion







    }

}
