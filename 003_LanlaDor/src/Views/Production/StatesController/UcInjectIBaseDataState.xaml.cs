/*
 * A WPF control for one production state. It shows a title bar, a parameters section and a
 * progress indicator, all themed from the user configuration when the control is built. The state
 * machine drives it through its callbacks. Only string progress objects move the percentage. On
 * completion, a Tuple<int,int> with a positive second item shows the result and a count message;
 * anything else raises an error dialog.
 */
using System;
using System.Windows.Controls;
using LanlaDor.Controller.StateMachine;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Error;
using LanlaDor.Views.Dialog.WizardSheet;
using Microsoft.Win32;
using SyvoMex.Interfaces;
using SyvoMex.Icons;


namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Interaction logic for UcProdStateDataBaseRecord.xaml
    /// </summary>
    public partial class UcProdStateDataBaseRecord : UserControl, IUserControlBase, IUserTheme, IStateMachineUserControl
    {

        public UcProdStateDataBaseRecord()
        {
            // Creates the named XAML elements such as wTitle and stateProgression, so it must run
            // before the two setup calls below.
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
            this.wTitle.setUnpinButtonVisible(false);
            this.wTitle.setPictogram(SegeoPictogram.Tag);
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.sectionParameters.SectionTitle = LanlaDor.Properties.Resources.UcProdStateDataBaseRecord_section_Parameters;
            this.wTitle.setTitle(LanlaDor.Properties.Resources.UcProdStateDataBaseRecord_Title);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UserTheme theme)
        {
            // Passes the theme's component to the UITheme overload, which themes the child
            // controls.
            this.updateUserTheme(theme.component);
        }
        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            this.wTitle.updateUserTheme(uitheme);
            this.sectionParameters.updateUserTheme(uitheme);
            this.stateProgression.updateUserTheme(uitheme);
        }
        public object get()
        {
            return null;
        }
        public void set(object o)
        {
            
        }
        public void setTitle(string title)
        {
            
        }
        public void update(StateMachineStateObject so)
        {
            this.set(so.OCurrentStateObject);
        }
        public void startProcess(object startObject)
        {
            
        }
        public void reportProcessProgression(int purcentage, object progressionObject)
        {
            // Any string moves the bar, but its text is not displayed.
            if (progressionObject is string)
            {
                this.setProgressionPurcentage(purcentage);
            }
        }
        public void completedProcess(bool bResult, object completedObject)
        {
            // Tuple(3, 5) shows bResult and the message "3 / 5". Tuple(3, 0), or any other object,
            // skips the result and opens an error dialog with the nothing-sent message.
            if (completedObject is Tuple<int,int> && (completedObject as Tuple<int, int>).Item2 > 0)
            {
                this.stateProgression.setResultState(bResult, true);
                this.setProgressionMessage(string.Format("{0} / {1}", (completedObject as Tuple<int, int>).Item1, (completedObject as Tuple<int, int>).Item2));
            }
            else
            {
                BaseError error = new BaseError();
                error.StrErrorMessage = Properties.Resources.UcProdStateDataBaseRecord_NothingSent;
                WizardFactory.getInstance().getErrorDisplay(error, null).ShowDialog();
            }
        }

        public void setProgressionPurcentage(double dPurcent)
        {
            this.stateProgression.setProgressionPurcentage(dPurcent);
        }
        public void setProgressionMessage(string progressionMessage)
        {
            this.stateProgression.setProgressionMessage(progressionMessage);
        }

        public void templateComponent()
        {
            // Gives, for example, "Template
            // LanlaDor.Views.Production.StatesController.UcProdStateDataBaseRecord".
            this.wTitle.setTitle(string.Format("Template {0}", this.GetType().ToString()));
        }

        public void setGuiAdapterFile(string filename)
        {
        }
    }
}
