/*
 * Edits which steps follow a given production step, and hosts a stack of nested editors for the
 * rest of that step's settings. Clicking add appends the chosen key to the local next list and
 * mirrors the link into ProductionController. Clicking delete undoes every link and empties the
 * list. setValues splits a model step into typed pieces and calls itself so that each piece
 * reaches the stacked child whose exact type matches. getValues gathers the key, the next list and
 * each nested editor's values into one object. Child change notices bubble up through this
 * control's event, muted until construction ends and while setValues runs.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.StateMachine.BluePuck;
using LanlaDor.Controller.StateMachine.Common;
using LanlaDor.Controller.StateMachine.Elason;
using LanlaDor.Controller.StateMachine.Quuppa;
using LanlaDor.Controller.StateMachine.Wirepas;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Controller.StateMachineUpdate.Common;
using LanlaDor.Controller;
using LanlaDor.Model.Production;
using LanlaDor.Views.Production.Definition;
using LanlaDor.Views.Production.StatesController.UserActionner;
using SyvoMex.Icons;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// Logique d'interaction pour UcSmcProdNextStepsAssociation.xaml
    /// </summary>
    public partial class UcSmcProdNextStepsAssociation : UserControl, SyvoMex.Interfaces.IUserControlBase, SyvoMex.Interfaces.IUserTheme, IProdConfiguration
    {
        #region Attributes
        /// <summary>
        /// Stays false until the constructor's last steps. Until then onNotifyComponentChange drops
        /// every notice, so events raised while the XAML and inner components are built never leave
        /// this control.
        /// </summary>
        private bool m_bComponentInitialized;
        /// <summary>
        /// Cleared by setValues for the duration of a load so that nested editors being filled do
        /// not report changes. The add and delete handlers raise the event directly and do not
        /// consult this flag.
        /// </summary>
        private bool m_bComponentNotifyMode;

        private CircleButton btnAddNext = new CircleButton();
        private CircleButton btnDeleteNext = new CircleButton();

        /// <summary>
        /// Keys of the steps that follow m_strKey. After setValues or an add, this can be the very
        /// list object held by the step's LKeyNext, since List assignment copies the reference. Add
        /// and Clear here then change the step's list as well.
        /// </summary>
        private List<string> m_lNext = new List<string>();

        /// <summary>
        /// Key of the step being edited. It starts empty until setSMStepKey or setValues supplies
        /// one, and it is also the key written into the targets' LKeyPrevious.
        /// </summary>
        private string m_strKey = string.Empty;
        #endregion

        #region Events
        /// <summary>
        /// Raised with the control that changed: either a nested editor forwarded through
        /// onNotifyComponentChange, or this control itself after an add or delete.
        /// </summary>
        public event NotifyComponentChangedEventHandler evNotifyComponentChange;
        #endregion

        #region Constructor and dispose
        public UcSmcProdNextStepsAssociation()
        {
            // The XAML parts (sections, labels, combo box, stack panel) must exist before the
            // buttons are attached to them and the labels are localized.
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
            // Both flags are set last, so notices are forwarded only once the control is fully
            // built.
            m_bComponentInitialized = true;
            m_bComponentNotifyMode = true;
        }
        public void initializeInternalComponents()
        {
            // The buttons are created here rather than in XAML. Each is registered as a feature of
            // the next-steps section, delete first and then add.
            btnDeleteNext = new CircleButton();
            btnDeleteNext.setPictogram(SegeoPictogram.Delete);
            btnDeleteNext.evCircleButtonClick += BtnDeleteNext_evCircleButtonClick;
            sectionNextSteps.addFeatures(btnDeleteNext);

            btnAddNext = new CircleButton();
            btnAddNext.setPictogram(SegeoPictogram.Add);
            btnAddNext.evCircleButtonClick += BtnAddNext_evCircleButtonClick;
            sectionNextSteps.addFeatures(btnAddNext);

            // The target combo box starts with every step key ProductionController knows at
            // construction time, with the first entry selected.
            cbbTargetNext.addValues(LanlaDor.Controller.ProductionController.getInstance().getStepsKey());
            // The list is refreshed when the context menu opens, because steps can be added
            // elsewhere after this control was built.
            cbbTargetNext.ContextMenuOpening += CbbTargetNext_ContextMenuOpening;
            cbbTargetNext.setSelectedIndex(0);

            // Applies the stored user theme now that the buttons exist, so they are themed along
            // with the XAML parts.
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }
        public void localizeComponents()
        {
            sectionStepsKey.setSectionName(Properties.Resources.UcSmcProdNextStepsAssociation_sectionStepKey);
            lblStepKey.setDisplayLabel(Properties.Resources.UcSmcProdNextStepsAssociation_lblStepKey);
            // m_strKey is still empty at construction, so this shows an empty value until a key is
            // set.
            lblStepKey.setValue(m_strKey);

            sectionNextSteps.setSectionName(Properties.Resources.UcSmcProdNextStepsAssociation_sectionNextSteps);

            // The tooltips reuse the state machine configuration texts for adding and deleting a
            // state.
            btnAddNext.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnAddState);
            btnAddNext.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnAddState_explain);
            btnDeleteNext.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnDeleteState);
            btnDeleteNext.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnDeleteState_explain);
            cbbTargetNext.setDisplayLabel(Properties.Resources.UcStateMachineConfiguration_cbbTargetNext);
            lblNextSteps.setDisplayLabel(Properties.Resources.UcSmcProdNextStepsAssociation_lblNextSteps);
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the main part of the user theme is used by this control and its parts.
            updateUserTheme(theme.main);
        }
        public void updateUserTheme(UITheme uitheme)
        {
            sectionStepsKey.updateUserTheme(uitheme);
            lblStepKey.updateUserTheme(uitheme);

            sectionNextSteps.updateUserTheme(uitheme);
            btnAddNext.updateUserTheme(uitheme);
            btnDeleteNext.updateUserTheme(uitheme);
            cbbTargetNext.updateUserTheme(uitheme);
            lblNextSteps.updateUserTheme(uitheme);
        }
        #endregion

        #region Interface IProdConfiguration
        /// <summary>
        /// Nested editors are appended in call order. They must be added before setSMStepKey or
        /// setValues is called, since both reach only the children already present.
        /// </summary>
        public void addNewStackedComponent(UserControl control)
        {
            // Only IProdConfiguration children get their change event routed through this control.
            // Any other control is just displayed.
            if (control is IProdConfiguration)
            {
                (control as IProdConfiguration).evNotifyComponentChange += UcSmcProdNextStepsAssociation_evNotifyComponentChange;
            }
            stackedComponents.Children.Add(control);
        }
        /// <summary>
        /// Returns the first child whose runtime type is exactly typeComponent, with no match for
        /// derived types. Returns null when there is none, which the setValues branches treat as
        /// "no editor for this piece".
        /// </summary>
        public object getComponent(Type typeComponent)
        {
            foreach (UIElement elem in stackedComponents.Children)
            {
                if (elem.GetType().Equals(typeComponent))
                {
                    return elem;
                }
            }
            return null;
        }

        private void UcSmcProdNextStepsAssociation_evNotifyComponentChange(object sender)
        {
            this.onNotifyComponentChange(sender);
        }
        /// <summary>
        /// A child's notice is forwarded with the child as sender. It is forwarded only after
        /// construction has finished and outside a setValues load.
        /// </summary>
        protected void onNotifyComponentChange(object sender)
        {
            if (!m_bComponentInitialized)
            {
                return;
            }
            if (!m_bComponentNotifyMode)
            {
                return;
            }
            evNotifyComponentChange?.Invoke(sender);
        }
        #endregion

        #region Callback user controls
        private void BtnAddNext_evCircleButtonClick(object sender)
        {
            // Example: with the list holding B and the label showing "B", choosing C turns the
            // label into "B;C" and the list into B, C.
            string strKeyToAdd = cbbTargetNext.getSelectedValue();
            // Nothing happens when the key is already a next step of this one or is one of the
            // primary steps. Neither the label nor the controller is touched in that case.
            if (!m_lNext.Contains(strKeyToAdd) &&
               !ProductionController.getInstance().getPrimarySteps().Contains(strKeyToAdd))
            {
                // A ";" separator is written only when the label already holds something, so the
                // first key is shown without one.
                if (!lblNextSteps.getValue().Equals(string.Empty))
                {
                    lblNextSteps.setValue(lblNextSteps.getValue() + ";");
                }
                lblNextSteps.setValue(lblNextSteps.getValue() + strKeyToAdd);
                m_lNext.Add(strKeyToAdd);

                // The step's LKeyNext is set to this very list object, so later adds and the
                // delete handler's Clear act on the step's list directly. If m_strKey is not a
                // known step, only the local list changes.
                if (ProductionController.getInstance().isStepKeyContained(m_strKey))
                {
                    ProductionController.getInstance().getStepFromKey(m_strKey).LKeyNext = m_lNext;
                }
                // Records the reverse link: the added step gets m_strKey among its previous keys.
                // This happens only if the added key is a known step.
                if (ProductionController.getInstance().isStepKeyContained(strKeyToAdd))
                {
                    ProductionController.getInstance().getStepFromKey(strKeyToAdd).LKeyPrevious.Add(m_strKey);
                }
                // Raised even while notify mode is off, because this handler does not go through
                // onNotifyComponentChange.
                evNotifyComponentChange?.Invoke(this);
            }
        }

        private void BtnDeleteNext_evCircleButtonClick(object sender)
        {
            // Clears this panel's list and removes this key from the LKeyPrevious of the steps
            // that were linked.
            foreach (string strKeyNext in m_lNext)
            {
                if (ProductionController.getInstance().isStepKeyContained(strKeyNext))
                {
                    // RemoveAll drops every occurrence of m_strKey, so a key that was added more
                    // than once as a previous key is fully unlinked.
                    ProductionController.getInstance().getStepFromKey(strKeyNext).LKeyPrevious.RemoveAll(k => k == m_strKey);
                }
            }
            lblNextSteps.setValue(string.Empty);
            // When m_lNext is shared with the step's LKeyNext, this also empties the step's next
            // list. It is cleared after the loop above has read it.
            m_lNext.Clear();
            evNotifyComponentChange?.Invoke(this);
        }

        private void CbbTargetNext_ContextMenuOpening(object sender, RoutedEventArgs e)
        {
            // Opening the menu on an item inside the drop-down leaves the list as is. Only menus
            // opened on the combo box itself reload the step keys.
            if (e.OriginalSource.GetType() == typeof(ComboBoxItem))
            {
                return;
            }
            cbbTargetNext.clearValues();
            cbbTargetNext.addValues(LanlaDor.Controller.ProductionController.getInstance().getStepsKey());
        }
        #endregion

        #region Accessors
        public string getSMStepKey()
        {
            return m_strKey;
        }

        /// <summary>
        /// Only relabels this control and pushes the key down to every nested IProdConfiguration
        /// editor. The step entries in ProductionController are not re-keyed.
        /// </summary>
        public void setSMStepKey(string key)
        {
            m_strKey = key;
            lblStepKey.setValue(m_strKey);
            if (stackedComponents.Children.Count > 0)
            {
                foreach (UIElement elem in stackedComponents.Children)
                {
                    if (elem is IProdConfiguration)
                    {
                        (elem as IProdConfiguration).setSMStepKey(key);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh snapshot: the key, the next list tagged "next" (the same list object, not
        /// a copy), and one entry per nested IProdConfiguration editor, each filled by that
        /// editor's own getValues.
        /// </summary>
        public object getValues()
        {
            ProdConfigurationObject prodObject = new ProdConfigurationObject();
            
            prodObject.StrKey = m_strKey;
            prodObject.LKeyNext = Tuple.Create<string, List<string>>("next", m_lNext);

            if (stackedComponents.Children.Count > 0)
            {
                foreach (UIElement elem in stackedComponents.Children)
                {
                    if (elem is IProdConfiguration)
                    {
                        prodObject.OConfigurationObject.Add((elem as IProdConfiguration).getValues());
                    }
                    // Expander children are collected as controls, not as values. A child that is
                    // both an expander and an IProdConfiguration lands in both lists.
                    if (elem is UcExpanderStateMachineItem)
                    {
                        prodObject.OExpanders.Add(elem as UcExpanderStateMachineItem);
                    }
                }
            }
            
            return prodObject;
        }

        public void setValues(object o)
        {
            // Muted before any sub-editor is touched. Changes raised by nested editors while they
            // are being filled are then dropped in onNotifyComponentChange. Each call restores
            // the mode it found, so recursive calls keep the whole load muted.
            bool bPreviousNotifyMode = m_bComponentNotifyMode;
            m_bComponentNotifyMode = false;
            if (o != null)
            {
                // A model step is taken apart here. Each part is wrapped in a tuple or passed as
                // its own object and sent back through setValues. The type branches below then
                // route it to the matching nested editor.
                if (o is StateMachineStep)
                {
                    m_strKey = (o as StateMachineStep).StrKey;
                    lblStepKey.setValue(m_strKey);

                    // The step's own next list is kept by reference, not copied, and shown joined
                    // with ", ".
                    m_lNext = (o as StateMachineStep).LKeyNext;
                    lblNextSteps.setValue(string.Join(", ", m_lNext.ToArray()));

                    // Group tags travel as a tuple tagged "group", which the branch below hands to
                    // the group info editor if one is stacked.
                    this.setValues(Tuple.Create<string, List<string>>("group", (o as StateMachineStep).LGroupTag));
                    // Synchronisation steps also carry INumTagTransfo, so they use the three-item
                    // "previous" tuple. Other steps send only the previous keys.
                    if (o is SmiSynchronisation)
                    {
                        this.setValues(Tuple.Create<string, List<string>, int>("previous", (o as StateMachineStep).LKeyPrevious, (o as SmiSynchronisation).INumTagTransfo));
                    }
                    else
                    {
                        this.setValues(Tuple.Create<string, List<string>>("previous", (o as StateMachineStep).LKeyPrevious));
                    }
                    if (o is StateMachineContainer)
                    {
                        // The value sent to the repeat editor depends on the condition. Timeout
                        // sends ITimeout, for example 5000 gives 5000. Batch sends IBatchSize, for
                        // example 10 gives 10. Any other condition sends 0.
                        ulong ulCustomized = 0;
                        if ((o as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Timeout))
                        {
                            ulCustomized = (o as StateMachineContainer).ITimeout;
                        }
                        else if ((o as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                        {
                            ulCustomized = (ulong)(o as StateMachineContainer).IBatchSize;
                        }
                        // The repeat editor gets the condition, the chosen value and
                        // INumTagTransfo. The container editor, if stacked, then receives the
                        // whole container as well.
                        setValues(Tuple.Create<EnuContainerRepeatCondition, ulong, int>((o as StateMachineContainer).ERepeatCondition, ulCustomized, (o as StateMachineContainer).INumTagTransfo));

                        UcSmcStateMachineContainer containerStack = this.getComponent(typeof(UcSmcStateMachineContainer)) as UcSmcStateMachineContainer;
                        if (containerStack != null)
                        {
                            containerStack.setValues(o as StateMachineContainer);
                        }
                    }
                    if (o is StateMachineItem)
                    {
                        // The hardware mapping goes to the hardware association editor through the
                        // ObjectMapItem branch.
                        this.setValues((o as StateMachineItem).OMapItem);

                        // The transition configuration comes first and the GUI adapter file
                        // second. The tuple branch below checks exactly that order and types
                        // before filling the transition editor.
                        List<object> list = new List<object>() { (o as StateMachineItem).TransitionConfiguration, (o as StateMachineItem).StrGuiAdapterFile };
                        this.setValues(Tuple.Create<List<object>, bool>(list, (o as StateMachineItem).BRedoTagsAfterRejection));
                        if (o is SmiBluePuckConfigurationNfc)
                        {
                            this.setValues((o as SmiBluePuckConfigurationNfc).LstrRecords);
                        }
                        else if (o is SmiWirepasConfigureNfc)
                        {
                            this.setValues((o as SmiWirepasConfigureNfc).LstrRecords);
                        }
                        else if (o is SmiBluePuckRecordBlutooth)
                        {
                            this.setValues((o as SmiBluePuckRecordBlutooth).MainExpectation);
                        }
                        else if (o is SmiBluePuckSendCommand)
                        {
                            this.setValues(Tuple.Create<string, string, string>((o as SmiBluePuckSendCommand).StrCommand, 
                                                                                (o as SmiBluePuckSendCommand).StrArgument,
                                                                                (o as SmiBluePuckSendCommand).StrPassword));
                        }
                        else if (o is SmiDisplayuserMessage)
                        {
                            // The display message editor gets the message text first and the
                            // picture second, through the List<string> branch.
                            List<string> list_strings = new List<string>();
                            list_strings.Add((o as SmiDisplayuserMessage).StrUserMessageToDisplay);
                            list_strings.Add((o as SmiDisplayuserMessage).StrUserPictureToDisplay);
                            this.setValues(list_strings);
                        }
                        else if (o is SmiDisplayUserAction)
                        {
                            (this.getComponent(typeof(UcSmcProdActionUser)) as UcSmcProdActionUser).setValues((o as SmiDisplayUserAction));
                        }
                        else if (o is SmiQuuppaConfigurationNfc)
                        {
                            this.setValues((o as SmiQuuppaConfigurationNfc).LstrRecords);
                        }
                        else if (o is SmiElasonConfigurationNfc)
                        {
                            this.setValues((o as SmiElasonConfigurationNfc).LstrRecords);
                        }
                        else if (o is SmiElasonCustomFrameRecord)
                        {
                            this.setValues((o as SmiElasonCustomFrameRecord).MainExpectation);
                        }
                        else if (o is SmiElasonRandomMacRecord)
                        {
                            this.setValues((o as SmiElasonRandomMacRecord).MainExpectation);
                        }
                    }
                }
                // These checks run after the step branch as well. A model step matches none of the
                // tuple or value types below, so only the recursive calls from above and direct
                // callers reach them.
                if (o is Tuple<string, List<string>>)
                {
                    // The tags are compared exactly, so any tag other than "next", "previous" or
                    // "group" is ignored.
                    if ((o as Tuple<string, List<string>>).Item1.Equals("next"))
                    {
                        // Replaces the list outright rather than merging into it. For example, B
                        // and C are shown as "B, C".
                        m_lNext = (o as Tuple<string, List<string>>).Item2;

                        lblNextSteps.setValue(string.Join(", ", m_lNext.ToArray()));
                    }
                    else if ((o as Tuple<string, List<string>>).Item1.Equals("previous"))
                    {
                        // The two-item "previous" form carries only the previous keys. The
                        // synchronisation editor receives it if it is stacked.
                        UcSmcProdSynchronisation previousSynchrostack = this.getComponent(typeof(UcSmcProdSynchronisation)) as UcSmcProdSynchronisation;
                        if (previousSynchrostack != null)
                        {
                            previousSynchrostack.setValues(o as Tuple<string, List<string>>);
                        }
                    }
                    else if ((o as Tuple<string, List<string>>).Item1.Equals("group"))
                    {
                        UcSmcProdGroupInfo groupInfoStack = this.getComponent(typeof(UcSmcProdGroupInfo)) as UcSmcProdGroupInfo;
                        if (groupInfoStack != null)
                        {
                            groupInfoStack.setValues(o as Tuple<string, List<string>>);
                        }
                    }
                }
                else if (o is Tuple<string, List<string>, int>)
                {
                    // The three-item form adds the tag transformation count for synchronisation
                    // steps. Only the "previous" tag is handled here.
                    if ((o as Tuple<string, List<string>, int>).Item1.Equals("previous"))
                    {
                        UcSmcProdSynchronisation previousSynchrostack = this.getComponent(typeof(UcSmcProdSynchronisation)) as UcSmcProdSynchronisation;
                        if (previousSynchrostack != null)
                        {
                            previousSynchrostack.setValues(o as Tuple<string, List<string>, int>);
                        }
                    }
                }
                else if (o is List<UserActionInfos>)
                {
                    UcSmcProdActionUser userActionStack = this.getComponent(typeof(UcSmcProdActionUser)) as UcSmcProdActionUser;
                    if (userActionStack != null)
                    {
                        userActionStack.setValues(o as List<UserActionInfos>);
                    }
                }
                else if (o is ObjectMapItem)
                {
                    UcSmcProdHardwareAssociation hardwareAssociationStack = this.getComponent(typeof(UcSmcProdHardwareAssociation)) as UcSmcProdHardwareAssociation;
                    if (hardwareAssociationStack != null)
                    {
                        hardwareAssociationStack.setValues(o as ObjectMapItem);
                    }
                }
                else if (o is List<string>)
                {
                    // Any List<string> ends up in the display message editor, so its order must
                    // match what that editor expects: the message text first, then the picture.
                    List<string> listStrings = o as List<string>;
                    UcSmcProdUserDisplayMessage displayMessageStack = this.getComponent(typeof(UcSmcProdUserDisplayMessage)) as UcSmcProdUserDisplayMessage;
                    if (displayMessageStack != null)
                    {
                        displayMessageStack.setValues(listStrings);
                    }
                }
                else if (o is BleSensorExpectation)
                {
                    BleSensorExpectation config = o as LanlaDor.Model.Production.BleSensorExpectation;
                    UcSmcProdStateRecordBleSensorConfiguration configStack = this.getComponent(typeof(UcSmcProdStateRecordBleSensorConfiguration)) as UcSmcProdStateRecordBleSensorConfiguration;
                    if (configStack != null)
                    {
                        configStack.setValues(config);
                    }
                }
                else if (o is WleSensorExpectation)
                {
                    LanlaDor.Model.Production.WleSensorExpectation config = o as LanlaDor.Model.Production.WleSensorExpectation;
                    UcSmcProdStateRecordWleSensor configStack = this.getComponent(typeof(UcSmcProdStateRecordWleSensor)) as UcSmcProdStateRecordWleSensor;
                    if (configStack != null)
                    {
                        configStack.setValues(config);
                    }
                }
                else if (o is Tuple<List<object>, bool>)
                {
                    // Needs at least two items. The first must be a non-null
                    // TransitionConfiguration and the second a non-null string, so an item without
                    // a GUI adapter file leaves the transition editor untouched.
                    if (o is Tuple<List<object>, bool> && (o as Tuple<List<object>, bool>).Item1 != null && (o as Tuple<List<object>, bool>).Item1.Count() > 1)
                    {
                        if ((o as Tuple<List<object>, bool>).Item1[0] != null && (o as Tuple<List<object>, bool>).Item1[0] is TransitionConfiguration &&
                            (o as Tuple<List<object>, bool>).Item1[1] != null && (o as Tuple<List<object>, bool>).Item1[1] is string)
                        {
                            UcSmcProdTransitionAssociated transitionStack = this.getComponent(typeof(UcSmcProdTransitionAssociated)) as UcSmcProdTransitionAssociated;
                            if (transitionStack != null)
                            {
                                transitionStack.setValues(o);
                            }
                        }
                    }
                }
                else if (o is Tuple<EnuContainerRepeatCondition, ulong, int>)
                {
                    // Receives the condition, value and tag transformation count built in the
                    // container branch above.
                    UcSmcProdRepeatCondition repeatStack = this.getComponent(typeof(UcSmcProdRepeatCondition)) as UcSmcProdRepeatCondition;
                    if (repeatStack != null)
                    {
                        repeatStack.setValues(o);
                    }
                }
                else if (o is Tuple<bool, bool>)
                {
                    // A pair of booleans is routed to the quick Wirepas configuration editor, if
                    // one is stacked.
                    UcSmcProdWirepasQuickConfig wirepasStack = this.getComponent(typeof(UcSmcProdWirepasQuickConfig)) as UcSmcProdWirepasQuickConfig;
                    if (wirepasStack != null)
                    {
                        wirepasStack.setValues(o);
                    }
                }else if (o is Tuple<string, string, string>)
                {
                    // The BLE send command editor receives the command, argument and password in
                    // that order, as built in the SmiBluePuckSendCommand branch.
                    UcSmcProdStateBleSendCommand bleSendCommandStake = this.getComponent(typeof(UcSmcProdStateBleSendCommand)) as UcSmcProdStateBleSendCommand;
                    if (bleSendCommandStake != null)
                    {
                        bleSendCommandStake.setValues(o);
                    }
                }
            }
            // Restores the previous mode whether or not o matched any branch, including when o is null.
            m_bComponentNotifyMode = bPreviousNotifyMode;
        }
        #endregion
    }
}
