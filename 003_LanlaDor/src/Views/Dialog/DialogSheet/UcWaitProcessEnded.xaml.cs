/*
 * Shows a spinning CircularProgress inside a dialog sheet while waiting for a process to finish,
 * with start and stop driven through setValues. Passing a StopWait removes and stops the spinner,
 * then forwards that same object through evObjectUpdated. Passing a StartWait shows and restarts
 * it. The single progress instance is created with the control and reused for every start.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    public partial class UcWaitProcessEnded : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        /// <summary>
        /// Marker types: setValues acts on the type of the object passed, not on these strings.
        /// </summary>
        public class StopWait
        {
            public readonly string StopHandle = "STOP";
        }
        public class StartWait
        {
            public readonly string StartHandle = "START";
        }

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;
        private CircularProgress circularProgress = new CircularProgress();

        public UcWaitProcessEnded()
        {
            this.InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public object getValues()
        {
            return null;
        }

        public void initializeInternalComponents()
        {
            // The spinner runs as soon as the control is built, without waiting for a StartWait.
            startProgress();
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.lblDescription.Text = LanlaDor.Properties.Resources.UcWaitProcessEnded_WaitMessage;
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            circularProgress.setColor(ColorAdapter.getBrush(uitheme.text_main));
        }

        public void onNotifyUpdate(object target)
        {

        }

        public void setValues(object values)
        {
            if(values is StopWait)
            {
                this.stopProgress();
                // Only stopping notifies listeners; a StartWait starts the spinner silently.
                evObjectUpdated?.Invoke(this, values);
            }
            if(values is StartWait)
            {
                this.startProgress();
            }
        }

        private void startProgress()
        {
            // Clearing first keeps a repeated start from adding the same instance twice, which WPF
            // rejects for an element that already has a parent.
            gridDisplay.Children.Clear();
            gridDisplay.Children.Add(circularProgress);

            circularProgress.Start();
        }

        private void stopProgress()
        {
            // The grid is cleared only when its first child is the spinner.
            if(gridDisplay.Children.Count > 0 && gridDisplay.Children[0].GetType().Equals(typeof(CircularProgress)))
            {
                gridDisplay.Children.Clear();
            }

            // Stop is called only on a running spinner, so repeated StopWait calls skip it.
            if(circularProgress.BStartedState)
            {
                circularProgress.Stop();
            }
        }
    }
}
