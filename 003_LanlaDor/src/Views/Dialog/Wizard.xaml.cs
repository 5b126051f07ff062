/*
 * A wizard window that shows one registered sheet at a time in gridMainDisplay and moves between
 * them when sheets raise next, previous, cancel or finish events. Sheets are stored by their
 * runtime type, so a next-step request names the type of the sheet to show, and a history list
 * records each shown step with the result handed to it. Sheets implementing IWizardBase get start
 * with the previous step's result and release when the wizard cancels, finishes or closes. A
 * finish result that is not null is passed on through evNotifyCoreMapItemAvailable after the
 * window closes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller.Mapping;
using LanlaDor.Views.Component.Navigation;
using LanlaDor.Views.Dialog.WizardSheet;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
namespace LanlaDor.Views.Dialog
{
    public partial class Wizard : Window, IUserTheme
    {
        #region Constructor
        public Wizard(Window parent = null)
        {
            InitializeComponent();
            this.Owner = parent;
            this.Closing += Wizard_Closing;

            // The window icon comes from the white-mark configuration only when it is enabled and
            // the icon file exists; a failing image load keeps the default icon.
            if (DmConfiguration.getInstance().CfgWhiteMark.BIsEnable && File.Exists(DmConfiguration.getInstance().CfgWhiteMark.SoftwareIcon))
            {
                try
                {
                    this.Icon = new BitmapImage(new Uri(DmConfiguration.getInstance().CfgWhiteMark.SoftwareIcon));
                }
                catch { }
            }

            // Runs before any sheet is added, so at this point only the display background is
            // themed.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        private void Wizard_Closing(object sender, CancelEventArgs e)
        {
            // Cancel and finish call release and then Close, and Close raises Closing, so release
            // is called on the same sheet again here.
            if (m_currentControl != null && m_currentControl is IWizardBase)
            {
                (m_currentControl as IWizardBase).release();
            }
        }


        public void setTitle(string _strTitle)
        {
            this.Title = _strTitle;
        }

        /// <summary>
        /// Sheets that implement IWizardBase have their navigation events wired to this wizard;
        /// other controls can be shown but cannot drive navigation.
        /// </summary>
        public void addSheet(UserControl control)
        {
            //00 manage Wizard inheritance
            if (control is IWizardBase)
            {
                (control as IWizardBase).evCancellation += new CancellationEventHandler(Control_evCancel);
                (control as IWizardBase).evNextStep += new NextStepAskedEventHandler(Wizard_evNextStep);
                (control as IWizardBase).evPreviousStep += new PreviousStepAskedEventHandler(Wizard_evPreviousStep);
                (control as IWizardBase).evFinish += new FinishWizardAskedEventhandler(Wizard_evFinish);
            }
            // Dictionary.Add throws on a second sheet of the same type, so each type can appear
            // only once and is the key next-step requests use.
            m_mapSheets.Add(control.GetType(), control);
        }

        public void clearSheets()
        {
            // Only the map is emptied; the history list and the absolute counter are kept.
            m_mapSheets.Clear();
        }

        /// <summary>
        /// Increases by one for every history entry created, giving each entry a running number
        /// across forward and back moves.
        /// </summary>
        uint m_uiAbscounter = 0;
        UserControl m_currentControl = null;
        public bool startWizard(int _iStartIndex)
        {
            //00 Check if the map provide the kay index
            if (_iStartIndex < 0) return false;
            // The index counts sheets in the dictionary's enumeration order; out-of-range values
            // return false without changing the display.
            if (_iStartIndex >= m_mapSheets.Count) return false;


            //get content from key
            m_currentControl = m_mapSheets.ElementAt(_iStartIndex).Value;


            //set history
            WizardHistoryItem item = new WizardHistoryItem();
            item.UiAbscounter = m_uiAbscounter;
            item.ObjWizardResult = null;
            item.TypeSheetProcessedObject = m_currentControl.GetType();

            // The first entry has no result, and start is called with null for the same reason.
            m_lHistory.Add(item);
            m_uiAbscounter++;


            gridMainDisplay.Children.Clear();
            gridMainDisplay.Children.Add(m_currentControl);

            if (m_currentControl is IWizardBase)
            {
                (m_currentControl as IWizardBase).start(null);
            }

            return true;
        }

        public bool startWizard()
        {
            // Starts on the first sheet in the map's order.
            return startWizard(0);
        }

        #endregion

        #region External Components Connections

        #region inner space
        Dictionary<Type, UserControl> m_mapSheets = new Dictionary<Type, UserControl>();
        /// <summary>
        /// Each entry holds the sheet type shown at that step and the object passed to its start
        /// call, which lets a back move replay that input.
        /// </summary>
        List<WizardHistoryItem> m_lHistory = new List<WizardHistoryItem>();
        #endregion

        #region external events
        public event NotifyNewCoreMapItemEventHandler evNotifyCoreMapItemAvailable;
        public event NotifyNewApplicationMapItemEventHandler evNotifyApplicationMapItemAvailable;
        #endregion

        #region event handler Manager

        private void Control_evCancel(object sender)
        {
            //Manage database release in 
            //All usercontrol
            if (m_currentControl is IWizardBase)
            {
                (m_currentControl as IWizardBase).release();
            }

            // Closing here also raises Closing, where the current sheet is released.
            this.Close();
        }
        private void Wizard_evFinish(object sender, object result)
        {
            //Manage database release in 
            //All usercontrol
            if (m_currentControl is IWizardBase)
            {
                (m_currentControl as IWizardBase).release();
            }

            // Subscribers are notified only after the window has been closed.
            this.Close();

            if (result != null)
            {
                if (evNotifyCoreMapItemAvailable != null) evNotifyCoreMapItemAvailable(result);
            }
        }
        /// <summary>
        /// Going back replaces the last two history entries with a new entry for the earlier step,
        /// so repeated back presses walk further back through the steps.
        /// </summary>
        private void Wizard_evPreviousStep(object sender)
        {
            WizardHistoryItem results = null;
            // Example: history [A#0, B#1, C#2] with C shown and the counter at 3; going back takes
            // B, removes B and C, and adds a new entry for B numbered 3, giving [A#0, B#3]. With a
            // single entry that entry is removed and re-added under a new number, so the same
            // sheet restarts; the history must hold at least one entry.
            if (m_lHistory.Count >= 2)
            {
                results = m_lHistory[m_lHistory.Count - 2];
                m_lHistory.RemoveRange(m_lHistory.Count - 2, 2);
            }
            else
            {
                results = m_lHistory.Last();
                m_lHistory.RemoveAt(m_lHistory.Count - 1);
            }

            WizardHistoryItem item = new WizardHistoryItem(results);
            item.UiAbscounter = m_uiAbscounter;
            m_uiAbscounter++;
            m_lHistory.Add(item);


            //Init _currentSheet from the last input in list
            UserControl spreviouscomponent = m_mapSheets[results.TypeSheetProcessedObject];
            // The earlier sheet is restarted with the same result it received when first reached.
            m_currentControl = spreviouscomponent;

            if (spreviouscomponent is IWizardBase)
            {
                (spreviouscomponent as IWizardBase).start(results.ObjWizardResult);
            }


            gridMainDisplay.Children.Clear();
            gridMainDisplay.Children.Add(spreviouscomponent);
        }
        void Wizard_evNextStep(object sender, Type keyTypeNextStepComponent)
        {
            try
            {
                //Get result from sender
                object result = null;

                // The result comes from the sheet that raised the event, so a sheet must have its
                // result ready before asking for the next step.
                if (sender is IWizardBase)
                {
                    result = (sender as IWizardBase).getResult();
                }

                WizardHistoryItem item = new WizardHistoryItem();
                item.UiAbscounter = m_uiAbscounter;
                item.ObjWizardResult = result;
                // The entry records the sheet about to be shown, paired with the result it
                // receives; Wizard_evPreviousStep relies on this pairing.
                item.TypeSheetProcessedObject = keyTypeNextStepComponent;
                m_lHistory.Add(item);

                //Init _currentSheet from by identifying key
                UserControl snextcomponent = m_mapSheets[keyTypeNextStepComponent];
                m_currentControl = snextcomponent;
                gridMainDisplay.Children.Clear();
                gridMainDisplay.Children.Add(snextcomponent);

                if (snextcomponent is IWizardBase)
                {
                    (snextcomponent as IWizardBase).start(result);
                }

                m_uiAbscounter++;


            }
            catch (Exception ex)
            {
                // A type that was never registered with addSheet makes the lookup throw; the
                // exception is caught here and logged as an error.
                Uc404Page oError = new Uc404Page("Cannot find the next step for wizard type", ex);
                LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("Cannot find the next step for wizard type : {0}", ex.Message), EnuLogLevel.Error, EnuLogOrigin.APPLICATION));             
            }
        }
        #endregion

        #region user theme
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.gridMainDisplay.Background = ColorAdapter.getBrush(uitheme.background);

            // Every registered sheet that implements IUserTheme is re-themed with the same UI
            // theme.
            foreach (KeyValuePair<Type, UserControl> innerUserControl in m_mapSheets)
            {
                if(innerUserControl.Value is IUserTheme) (innerUserControl.Value as IUserTheme).updateUserTheme(uitheme);
            }

        }
        #endregion
        #endregion
    }
}
