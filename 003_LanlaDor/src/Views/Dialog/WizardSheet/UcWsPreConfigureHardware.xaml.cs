/*
 * Turns the mapping chosen on an earlier wizard sheet into a finished result, doing the work off
 * the UI thread. start puts a spinning progress control into gridDisplay and hands its argument to
 * a BackgroundWorker. DoWork inspects the mapping's MappingObject, and RunWorkerCompleted removes
 * the spinner and raises evFinish with the result. A CoreMapItem selects the named NFC reader and
 * yields an (Nfc, name) tuple, while an ApplicationMapItem yields the same mapping with its name
 * copied into AdditionnalConfigurationInput. The cancel button steps back through evPreviousStep,
 * and getResult returns nothing because results travel only through evFinish.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model.Communication;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Interaktionslogik für UcWsPreConfigureHardware.xaml
    /// </summary>
    public partial class UcWsPreConfigureHardware : System.Windows.Controls.UserControl, IUserControlBase, IUserTheme, IWizardBase
    {
        #region Instance Objects
        /// <summary>
        /// One spinner instance is reused across runs: startProgress adds it to gridDisplay,
        /// stopProgress removes it, and updateUserTheme recolors it even while it is not shown.
        /// </summary>
        private CircularProgress circularProgress = new CircularProgress();

        /// <summary>
        /// DoWork runs on a pool thread, while ProgressChanged and RunWorkerCompleted come back on
        /// the thread that called RunWorkerAsync, which is why only those two handlers touch
        /// gridDisplay.
        /// </summary>
        private BackgroundWorker backgroundConfiguration = new BackgroundWorker();
        #endregion Instance Objects

        public event CancellationEventHandler evCancellation;

        public event NextStepAskedEventHandler evNextStep;

        public event PreviousStepAskedEventHandler evPreviousStep;

        public event FinishWizardAskedEventhandler evFinish;


        public UcWsPreConfigureHardware()
        {
            InitializeComponent();
            initializeInternalComponents();

            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            this.btnCancelFunction.evClick += BtnCancelFunction_evClick;

            // Assigning null drops every handler subscribed to these two events so far; from the
            // constructor there are none yet, but a later call would also remove the host's
            // subscriptions.
            evCancellation = null;
            evNextStep = null;

            backgroundConfiguration.DoWork += BackgroundConfiguration_DoWork;
            backgroundConfiguration.ProgressChanged += BackgroundConfiguration_ProgressChanged;
            backgroundConfiguration.RunWorkerCompleted += BackgroundConfiguration_RunWorkerCompleted;

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.lblHelloUser.Content = LanlaDor.Properties.Resources.UcWsPreConfigureHardware_lblHelloUser;
            this.lblDescription.Text = LanlaDor.Properties.Resources.UcWsPreConfigureHardware_lblDescription;
            this.btnCancelFunction.setButtonText(LanlaDor.Properties.Resources.UcWsPreConfigureHardware_btnCancelFunction);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.lblHelloUser.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.lblDescription.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.btnCancelFunction.updateUserTheme(uitheme);
            this.circularProgress.setColor(ColorAdapter.getBrush(uitheme.text_main));
        }

        private void startProgress()
        {
            // Clearing first leaves the spinner as the only child, so an error TextBlock left by
            // an earlier run disappears when the next run starts.
            this.gridDisplay.Children.Clear();
            this.gridDisplay.Children.Add(this.circularProgress);
            this.circularProgress.Start();
        }

        private void stopProgress()
        {
            // The exact-type check clears the grid only while the spinner is its first child; once
            // ProgressChanged has replaced it with a TextBlock, the later call from
            // RunWorkerCompleted leaves that message visible.
            if(this.gridDisplay.Children.Count > 0 && this.gridDisplay.Children[0].GetType().Equals(typeof(CircularProgress))) {
                this.gridDisplay.Children.Clear();
            }

            // Stop is called only on a running spinner, so ProgressChanged followed by
            // RunWorkerCompleted does not stop it twice.
            if (this.circularProgress.BStartedState) {
                this.circularProgress.Stop();
            }
        }

        public void start(object o)
        {
            //--OLD
            if (o.GetType().Equals(typeof(string)))
            {
                System.Windows.MessageBox.Show("STRING IS DEC+PRECATED!!!");
                string scanDevice = (string)o;

                startProgress();

                // DoWork acts only on a WizardStepByStepMapping argument, so for a string the
                // result stays null and completion raises no event.
                backgroundConfiguration.RunWorkerAsync(scanDevice);
            }

            //--NEW
            if (o is WizardStepByStepMapping)
            {
                startProgress();
                // RunWorkerAsync throws InvalidOperationException while the worker is busy, so
                // start must not be called again before RunWorkerCompleted has run.
                backgroundConfiguration.RunWorkerAsync(o);
            }


        }

        public object getResult()
        {
            // Always null; this step's outcome is delivered only through evFinish.
            return null;
        }

        public void release()
        {

        }

        #region EventSinks
        private void BtnCancelFunction_evClick(object sender)
        {
            // Goes back one step instead of raising evCancellation.
            this.evPreviousStep?.Invoke(this);
        }
        #endregion EventSinks

        #region BackgroundWorker
        private void BackgroundConfiguration_DoWork(object sender, DoWorkEventArgs e)
        {
            // Null is the default outcome, kept for any argument that is not a mapping holding a
            // CoreMapItem or an ApplicationMapItem.
            e.Result = null;

            if(e.Argument is WizardStepByStepMapping)
            {
                // wsrMapping is the very object passed to start, so the changes below are visible
                // to anyone still holding that mapping.
                WizardStepByStepMapping wsrMapping = e.Argument as WizardStepByStepMapping;

                if((e.Argument as WizardStepByStepMapping).MappingObject is CoreMapItem)
                {
                    string NameOfNfcDevice = ((e.Argument as WizardStepByStepMapping).MappingObject as CoreMapItem).StrObjectName;
                    // Runs on the worker thread; if it throws, the exception arrives as e.Error
                    // and no evFinish follows. Example: StrObjectName "R1" yields the tuple (Nfc,
                    // "R1").
                    NFCReaderController.getInstance().setCurrentReader(NameOfNfcDevice);
                    e.Result = new Tuple<EnumCommAvailable, string>(EnumCommAvailable.Nfc, NameOfNfcDevice);
                }else if ((e.Argument as WizardStepByStepMapping).MappingObject is ApplicationMapItem)
                {
                    // manageApplicationMapItem returns the MappingObject it was given, so this
                    // keeps the item and only adds AdditionnalConfigurationInput.
                    wsrMapping.MappingObject = manageApplicationMapItem((e.Argument as WizardStepByStepMapping));

                    e.Result = wsrMapping;
                }
             }
        }

        /// <summary>
        /// The selected reader is an option the connected device manager service runs
        /// (BLUETOOTH_SERVER, WIREPAS_GATEWAY, an MQTT host), not an application to connect: its
        /// name is handed on for the Readers page to open the tab that holds it.
        /// </summary>
        private object manageApplicationMapItem(WizardStepByStepMapping mapping)
        {
            mapping.AdditionnalConfigurationInput = (mapping.MappingObject as ApplicationMapItem).StrObjectName;
            return mapping.MappingObject;
        }

        private void BackgroundConfiguration_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A progress report replaces the spinner with a TextBlock showing e.UserState in the
            // theme's error color; UserState must be a string or null, or the cast throws.
            stopProgress();

            TextBlock txtNfcReaderResult = new TextBlock();
            txtNfcReaderResult.Text = (string)e.UserState;
            txtNfcReaderResult.Foreground = ColorAdapter.getBrush(DmConfiguration.getInstance().CfgUser.UserTheme.main.state_error);
            txtNfcReaderResult.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            txtNfcReaderResult.VerticalAlignment = VerticalAlignment.Stretch;
            this.gridDisplay.Children.Add(txtNfcReaderResult);

            backgroundConfiguration.WorkerReportsProgress = false;
        }

        private void BackgroundConfiguration_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The spinner is removed on every completion, including failures and null results.
            stopProgress();

            // e.Error is tested first because reading e.Result throws when an error is set; only
            // the two result shapes built in DoWork are passed on to the host.
            if (e.Error == null && e.Result != null) {
                if (e.Result is WizardStepByStepMapping || e.Result is Tuple<EnumCommAvailable, string>) {
                     this.evFinish?.Invoke(this, e.Result);
                }
            }
        }
        #endregion BackgroundWorker
    }
}
