/*
 * Lets an operator send a command to tags through a production state machine step and mark each
 * tag's response as valid or not. reportProcessProgression acts on the runtime type of its object.
 * A string fills the command label, a List<int> builds one UcUserActionnerCommandResult row per
 * tag key, and a Tuple<int, string> sends a message to the row whose key matches. The send button
 * and each row's verdict event call back into every current production step that is a
 * SmiBluePuckSendCommand. Each step is taken with getThreadSafe and handed back with
 * releaseThreadSafe.
 */
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachine.BluePuck;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using BraviRen.Tools;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using LanlaDor.Views.Production.StatesController.UserActionner;

namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Interaction logic for UcProdStateSendCommand.xaml
    /// </summary>
    public partial class UcProdStateSendCommand : UserControl, IUserControlBase, IUserTheme, IStateMachineUserControl
    {
        #region VARIABLES
        /// <summary>
        /// Copy of the last applied theme, used to style result rows created at runtime in
        /// reportProcessProgression.
        /// </summary>
        private UITheme m_currentTheme = new UITheme();
        #endregion

        #region CONSTRUCTEUR
        public UcProdStateSendCommand()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region METHODES
        public void initializeInternalComponents()
        {
            wTitle.setUnpinButtonVisible(false);
            wTitle.setPictogram(SyvoMex.Icons.SegeoPictogram.Tag);

            btnSendCommand.setPictogram(SyvoMex.Icons.SegeoPictogram.Send);
            // Subscribed once from the constructor; clicking sends the command to every current
            // SmiBluePuckSendCommand step.
            btnSendCommand.evCircleButtonClick += BtnSendCommand_evCircleButtonClick;

            // Uses the UserTheme overload, which passes theme.component on to the UITheme
            // overload.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            sectionSendCommand.SectionTitle = Properties.Resources.UcProdStateSendCommand_sectionSendCommand;

            lblSendCommand.setDisplayLabel(Properties.Resources.UcProdStateSendCommand_lblSendCommand);

            btnSendCommand.setTooltipTitle(Properties.Resources.UcProdStateSendCommand_btnSendCommand_Title);
            btnSendCommand.setTooltipExplanation(Properties.Resources.UcProdStateSendCommand_btnSendCommand_Explanation);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
            wTitle.updateUserTheme(uitheme);
            sectionSendCommand.updateUserTheme(uitheme);

            lblSendCommand.updateUserTheme(uitheme);

            btnSendCommand.updateUserTheme(uitheme);

            // Rows already in stackedUserComponents are not restyled; only rows built afterwards
            // use this copy.
            m_currentTheme = new UITheme(uitheme);
        }


        public object get()
        {
            // This control keeps no state object, so get always returns null.
            return null;
        }

        public void set(object o)
        {
            // Anything that is not a string is ignored.
            if(o is string)
            {
                lblSendCommand.setValue(o as string);
            }
        }

        public void setTitle(string title)
        {
            wTitle.setTitle(title);
        }

        public void update(StateMachineStateObject so)
        {
            // so must not be null; its current object goes through the same string-only filter as
            // set.
            this.set(so.OCurrentStateObject);
        }

        public void startProcess(object startObject)
        {
        }

        public void reportProcessProgression(int purcentage, object progressionObject)
        {
            if(progressionObject is string)
            {
                lblSendCommand.setValue(progressionObject as string);
            }
            else if(progressionObject is List<int>)
            {
                // A new key list replaces all previous rows, so verdicts and messages shown on the
                // old rows are discarded.
                stackedUserComponents.Children.Clear();
                foreach(int iKey in progressionObject as List<int>)
                {
                    UcUserActionnerCommandResult _componentActionner = new UcUserActionnerCommandResult();
                    _componentActionner.updateUserTheme(m_currentTheme);
                    // Keys are stored as text, e.g. 12 becomes "12"; both the Tuple routing and
                    // the verdict handler rely on this form.
                    _componentActionner.setKey(iKey.ToString());
                    // Each row's verdict event is routed to ActionnerCommand_evActionnerCommand,
                    // which parses this key back to an int.
                    _componentActionner.evActionnerCommand += ActionnerCommand_evActionnerCommand;
                    stackedUserComponents.Children.Add(_componentActionner);
                }
            }
            else if(progressionObject is Tuple<int, string>)
            {
                // Every row whose key text equals Item1 gets Item2; if no row matches, the message
                // is dropped, so the List<int> must arrive first.
                foreach(UIElement _element in stackedUserComponents.Children)
                {
                    if(_element is UcUserActionnerCommandResult)
                    {
                        if ((_element as UcUserActionnerCommandResult).getKey().Equals((progressionObject as Tuple<int, string>).Item1.ToString()))
                        {
                            (_element as UcUserActionnerCommandResult).set((progressionObject as Tuple<int, string>).Item2);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Completion does not change the display here.
        /// </summary>
        public void completedProcess(bool bResult, object completedObject)
        {
            
        }

        public void templateComponent()
        {
            wTitle.setTitle(String.Format("Template {0}", this.GetType().ToString()));
        }

        public void setGuiAdapterFile(string filename)
        {
        }

        private void BtnSendCommand_evCircleButtonClick(object sender)
        {

            // Walks all current process keys; steps of other types are skipped.
            foreach( string _currentProcess in ProductionController.getInstance().getCurrents() )
            {
                if(ProductionController.getInstance().getStepFromKey(_currentProcess) is SmiBluePuckSendCommand)
                {
                    // Old messages are cleared from every row before each matching step sends, so
                    // new replies start on empty rows.
                    foreach(UIElement _element in stackedUserComponents.Children)
                    {
                        if(_element is UcUserActionnerCommandResult)
                        {
                            ((UcUserActionnerCommandResult)_element).clearMessage();
                        }
                    }

                    // The step is taken again under getThreadSafe rather than reusing the
                    // getStepFromKey result.
                    SmiBluePuckSendCommand _step = ProductionController.getInstance().getThreadSafe(_currentProcess) as SmiBluePuckSendCommand;
                    // Each getThreadSafe is paired with a releaseThreadSafe in the same iteration.
                    // The release also runs if sendCommand throws.
                    try
                    {
                        _step.sendCommand();
                    }
                    finally
                    {
                        ProductionController.getInstance().releaseThreadSafe();
                    }
                }
            }
        }

        /// <summary>
        /// Passes an operator verdict from a row to the matching steps: the row key is parsed back
        /// to an int and given to setTagValid with bValid.
        /// </summary>
        private void ActionnerCommand_evActionnerCommand(object sender, bool bValid)
        {
            if (sender is UcUserActionnerCommandResult)
            {
                string strKey = (sender as UcUserActionnerCommandResult).getKey();
                foreach (string _currentProcess in ProductionController.getInstance().getCurrents())
                {
                    int iKey;
                    // If the key text does not parse as an Int32, no step is called and nothing is
                    // acquired or released.
                    if (ProductionController.getInstance().getStepFromKey(_currentProcess) is SmiBluePuckSendCommand &&
                        Int32.TryParse(strKey, out iKey))
                    {
                        (ProductionController.getInstance().getThreadSafe(_currentProcess) as SmiBluePuckSendCommand).setTagValid(iKey, bValid);
                        // Each acquisition in this loop is followed by a release before the next
                        // process key is checked.
                        ProductionController.getInstance().releaseThreadSafe();
                    }
                }
            }
        }
        #endregion

    }
}
