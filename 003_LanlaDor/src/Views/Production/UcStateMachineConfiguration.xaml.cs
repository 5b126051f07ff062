/*
 * Lets the user choose one of the trusted state machines, load it and edit it, then save it back
 * to the configured folder. At start-up the headers found in the folder are filtered against the
 * trusted list and shown in a combo box. Selecting a name goes through updateGui. updateGui
 * optionally saves the previous machine, loads the new one through StateMachineController and
 * ProductionController, and rebuilds one expander per container. It also fills the header labels
 * and the record-file boxes, and for Wirepas machines the allowed tag roles. Every editing handler
 * first changes currentStateMachine and then calls updateGui again, and m_bIsUpdatingGui keeps
 * those refreshes from nesting. Incremental entries and the working role list are copied back into
 * the machine only by save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model;
using LanlaDor.Model.Production;
using LanlaDor.Views.Dialog;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Production.Definition;
using LanlaDor.Views.Production.StatesConfiguration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Icons;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using System.IO;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using JalnotorTagClassLibrary.JalnotorTags.Common.Items;


namespace LanlaDor.Views.Production
{
    /// <summary>
    /// Logica di interazione per UcStateMachineConfiguration.xaml
    /// </summary>
    public partial class UcStateMachineConfiguration : UserControl, IUserControlBase, IUserTheme, IProductionConfigurationComponents
    {
        /**
         *  PRIVATE ATTRIBUTES
         */   
        private List<StateMachineHeader> headers = new List<StateMachineHeader>();
        /// <summary>
        /// State machine being edited. It is replaced on each updateGui call and is null when the
        /// lookup by key returns nothing. Most handlers below dereference it directly, so they
        /// assume a machine is already loaded.
        /// </summary>
        private StateMachine currentStateMachine;
        /// <summary>
        /// Working copy of the allowed tag roles. The add and delete role handlers keep it in step
        /// with currentStateMachine.TagRoles, updateGui rebuilds it from the machine, and
        /// updateStateMachine copies it back before saving.
        /// </summary>
        private List<EnuTagRole> m_lTagRoles = new List<EnuTagRole>();

        /// <summary>
        /// Re-entry guard for updateGui. While it is true, any further call to updateGui returns at
        /// once without doing anything.
        /// </summary>
        private bool m_bIsUpdatingGui;

        /// <summary>
        /// Path of record file zero. Besides being shown, it is the only record whose content is
        /// parsed by updateFileVersion to derive the firmware version and the techno.
        /// </summary>
        private string m_strRecordZeroFile = string.Empty;
        /// <summary>
        /// Path of record file one. It is pushed to ProductionController together with record zero,
        /// always as the second element of LstrRecords.
        /// </summary>
        private string m_strRecordOneFile = string.Empty;

        /**
         * Button to be displayed in DisplaySection to allow user to add tag type 
         */
        private CircleButton btnAddTagTypes = new CircleButton();

        /**
         * Button to remove statemachine
         */
        private CircleButton btnDeleteStateMachine = new CircleButton();

        /**
         * Button to be displayed in DisplaySection to allow user to add State wrt SMC rules
         */
        private CircleButton btnAddState = new CircleButton();

        /**
         * Button to be displayed in DisplaySection to allow user to remove all state defined in the StateMachine
         */
        private CircleButton btnDeleteState = new CircleButton();


        /// <summary>
        /// Both buttons are placed in the allowed tag roles section by
        /// initializeInternalComponents. That section is only visible for Wirepas machines.
        /// </summary>
        private CircleButton btnAddTagRole = new CircleButton();
        private CircleButton btnDeleteTagRole = new CircleButton();

        /**
         *  CONSTRUCTOR
         */
        /// <summary>
        /// Default constructor
        /// </summary>
        public UcStateMachineConfiguration()
        {
            // The XAML controls must exist before initializeInternalComponents uses them.
            // Localization runs last because the tooltip targets include buttons that are created
            // during initialization.
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        /**
         *  PUBLIC METHODS
         */
        /// <summary>
        /// Invoked to initialize internal components of the IHM
        /// </summary>
        public void initializeInternalComponents()
        {
            // Opens the state machine configuration folder in Explorer; see
            // BtnOpenFolder_evCircleButtonClick.
            this.btnOpenFolder.setPictogram(SegeoPictogram.OpenInNewWindow);
            this.btnOpenFolder.evCircleButtonClick += BtnOpenFolder_evCircleButtonClick;

            this.btnSave.setPictogram(SegeoPictogram.Save);
            this.btnSave.evCircleButtonClick += BtnSave_evCircleButtonClick;

            // All headers found in the folder are kept in this.headers. updateGui later searches
            // them by name to find the key of the selected machine.
            this.headers = StateMachineController.getInstance().getHeadersFromFolder();
            List<string> names = new List<string>();
            // Only headers whose key plus ".xml" appears in LTrustedStateMachinesFolder are
            // offered. For example, key "SM01" is listed only if "SM01.xml" is in the trusted
            // list. Names keep the order of the headers.
            foreach (StateMachineHeader header in this.headers.Where((StateMachineHeader header) => { return DmConfiguration.getInstance().CfgProduction.LTrustedStateMachinesFolder.Contains(header.StrStateMachineKey + ".xml"); }))
            {
                names.Add(header.StrStateMachineName);
            }
            // The first trusted name is selected. This happens before the selection-changed
            // handler is attached, so it does not trigger a load by itself.
            this.cbbTargetStateMachine.addValues(names);
            this.cbbTargetStateMachine.setSelectedIndex(0);
            // The first machine is loaded directly, and only when at least one trusted name
            // exists. With none, currentStateMachine stays null.
            if(names.Count > 0)
            { 
                updateGui(this.cbbTargetStateMachine.getSelectedValue());
            }
            // Subscribed only after the initial load, so later selections reload through
            // CbbTargetStateMachine_evSelectionChanged.
            this.cbbTargetStateMachine.evSelectionChanged += CbbTargetStateMachine_evSelectionChanged;

            // The record boxes are not editable by typing. Their text comes from updateGui and the
            // clear buttons, while the input-change handlers below keep ProductionController in
            // step.
            this.ltbRecordZeroFile.setEnable(false);
            this.ltbRecordOneFile.setEnable(false);
            this.ltbRecordZeroFile.evInputChange += LtbRecordZeroFile_evInputChange;
            this.ltbRecordOneFile.evInputChange += LtbRecordOneFile_evInputChange;

            btnClearFileZero.setPictogram(SegeoPictogram.Delete);
            btnClearFileZero.evCircleButtonClick += BtnClearFileZero_evCircleButtonClick;

            btnClearFileOne.setPictogram(SegeoPictogram.Delete);
            btnClearFileOne.evCircleButtonClick += BtnClearFileOne_evCircleButtonClick;

            //instanciate and initialize button delete in  sm representation
            btnDeleteState = new CircleButton();
            btnDeleteState.setPictogram(SegeoPictogram.Delete);
            btnDeleteState.evCircleButtonClick += BtnDelete_evCircleButtonClick;
            // Delete and add state buttons go in the representation section. Delete clears all
            // containers after a confirmation.
            sectionSmRepresentation.addFeatures(btnDeleteState);

            //instanciate and initialize button add in sm representation
            btnAddState = new CircleButton();
            btnAddState.setPictogram(SegeoPictogram.Add);
            btnAddState.evCircleButtonClick += BtnAddState_evCircleButtonClick;
            sectionSmRepresentation.addFeatures(btnAddState);

            // Instanciate and initialize button delete statemachine
            btnDeleteStateMachine = new CircleButton();
            btnDeleteStateMachine.setPictogram(SegeoPictogram.Delete);
            btnDeleteStateMachine.evCircleButtonClick += BtnDeleteStateMachine_evCircleButtonClick; ;
            // The state machine delete button and the tag type button go in the main information
            // section.
            sectionSmMainInformations.addFeatures(btnDeleteStateMachine);

            // Instanciate and initialize button Add tag types
            btnAddTagTypes = new CircleButton();
            btnAddTagTypes.setPictogram(SegeoPictogram.Tag);
            btnAddTagTypes.evCircleButtonClick += BtnAddTagTypes_evCircleButtonClick;
            sectionSmMainInformations.addFeatures(btnAddTagTypes);

            // Instanciate and initialize button delete tag role
            btnDeleteTagRole = new CircleButton();
            btnDeleteTagRole.setPictogram(SegeoPictogram.Delete);
            btnDeleteTagRole.evCircleButtonClick += BtnDeleteTagRole_evCircleButtonClick;
            // The delete role button clears every allowed role at once. The add button appends the
            // role chosen in cbbAllowedTagRoles.
            sectionSmAllowedTagRoles.addFeatures(btnDeleteTagRole);

            // Instanciate and initialize button Add tag role
            btnAddTagRole = new CircleButton();
            btnAddTagRole.setPictogram(SegeoPictogram.Add);
            btnAddTagRole.evCircleButtonClick += BtnAddTagRole_evCircleButtonClick; ;
            sectionSmAllowedTagRoles.addFeatures(btnAddTagRole);

            // Applied after all buttons exist, so the ones created above are themed as well.
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// Invoked to localize user interface
        /// </summary>
        public void localizeComponents()
        {
            // Section names, field labels and tooltips come from the resource strings.
            this.sectionSmMainInformations.setSectionName(Properties.Resources.UcStateMachineConfiguration_sectionSmMainInformations);
            this.cbbTargetStateMachine.setDisplayLabel(Properties.Resources.UcStateMachineConfiguration_cbbTargetStateMachine);
            this.lblAssociatedDescription.setDisplayLabel(Properties.Resources.UcStateMachineConfiguration_lblAssociatedDescription);
            this.lblVersion.setDisplayLabel(Properties.Resources.UcStateMachineConfiguration_lblVersion);
            this.lblNumberState.setDisplayLabel(Properties.Resources.UcStateMachineConfiguration_lblNumberState);
            this.lblTargetFirmwareVersion.setDisplayLabel(Properties.Resources.UcStateMachineConfiguration_lblTargetFirmwareVersion);
            this.lblAssociatedTechno.setDisplayLabel(Properties.Resources.UcStateMachineConfiguration_setDisplayLabel);
            this.lblAssociatedSensorsType.setDisplayLabel(Properties.Resources.UcStateMachineConfiguration_lblAssociatedSensorsType);

            this.ltbRecordZeroFile.setDisplayLabel(Properties.Resources.UcSmcProdStateNfcConfiguration_ltbRecordZeroFile);
            this.ltbRecordOneFile.setDisplayLabel(Properties.Resources.UcSmcProdStateNfcConfiguration_ltbRecordOneFile);

            this.sectionSmRepresentation.setSectionName(Properties.Resources.UcStateMachineConfiguration_sectionsectionSmRepresentation);
            this.sectionSmAllowedIncrementalValues.setSectionName(Properties.Resources.UcStateMachineConfiguration_sectionSmAllowedIncrementalValues);
            this.sectionSmAllowedTagRoles.setSectionName(Properties.Resources.UcStateMachineConfiguration_sectionSmAllowedTagRoles);

            this.btnSave.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnSave_title);
            this.btnSave.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnSave_explain);

            // The tooltip of btnDeleteState is set twice. The pair set just below it replaces this
            // one.
            this.btnDeleteState.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnDelete_title);
            this.btnDeleteState.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnDelete_explain);
            this.btnAddState.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnAddState);
            this.btnAddState.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnAddState_explain);
            this.btnDeleteState.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnDeleteState);
            this.btnDeleteState.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnDeleteState_explain);

            this.btnAddTagTypes.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnAddTagTypes );
            this.btnAddTagTypes.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnAddTagTypes_explain);

            this.btnAddTagRole.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnAddTagRole);
            this.btnAddTagRole.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnAddTagRole_explain);

            this.btnDeleteTagRole.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnDeleteTagRole);
            this.btnDeleteTagRole.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnDeleteTagRole_explain);

            this.btnDeleteStateMachine.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnDeleteStateMachine);
            this.btnDeleteStateMachine.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnDeleteStateMachine_explain);
            // Label of the combo offering the roles that updateGui fills for Wirepas machines.
            this.cbbAllowedTagRoles.setDisplayLabel(Properties.Resources.UcStateMachineConfiguration_cbbAllowedTagRoles);
        }

        #region userTheme

        /// <summary>
        /// Invoked to update User theme settings
        /// </summary>
        /// <param name="theme">The theme to apply</param>
        public void updateUserTheme(UserTheme theme)
        {
            // Only the main part of the user theme is applied to this control.
            this.updateUserTheme(theme.main);
        }

        /// <summary>
        /// Invoked to update control variables corresponding to User theme
        /// </summary>
        /// <param name="uitheme">The theme to be applied</param>
        public void updateUserTheme(UITheme uitheme)
        {
            // The title brush comes from the theme's main text color. The sections, labels, inputs
            // and buttons below restyle themselves from the same theme.
            this.lblTitleProdConfiguration.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.sectionSmMainInformations.updateUserTheme(uitheme);
            this.sectionSmRepresentation.updateUserTheme(uitheme);
            this.sectionSmAllowedIncrementalValues.updateUserTheme(uitheme);
            this.sectionSmAllowedTagRoles.updateUserTheme(uitheme);

            this.cbbTargetStateMachine.updateUserTheme(uitheme);
            this.lblAssociatedDescription.updateUserTheme(uitheme);
            this.lblVersion.updateUserTheme(uitheme);
            this.lblNumberState.updateUserTheme(uitheme);
            this.lblTargetFirmwareVersion.updateUserTheme(uitheme);
            this.lblAssociatedTechno.updateUserTheme(uitheme);
            this.lblAllowedTagRoles.updateUserTheme(uitheme);
            this.lblAssociatedSensorsType.updateUserTheme(uitheme);

            this.ltbRecordZeroFile.updateUserTheme(uitheme);
            this.btnClearFileZero.updateUserTheme(uitheme);
            this.ltbRecordOneFile.updateUserTheme(uitheme);
            this.btnClearFileOne.updateUserTheme(uitheme);

            this.btnDeleteStateMachine.updateUserTheme(uitheme);
            this.btnDeleteTagRole.updateUserTheme(uitheme);

            this.btnOpenFolder.updateUserTheme(uitheme);
            this.btnSave.updateUserTheme(uitheme);
            this.btnDeleteState.updateUserTheme(uitheme);
            this.btnAddState.updateUserTheme(uitheme);
            this.btnDeleteState.updateUserTheme(uitheme);
            this.btnAddTagTypes.updateUserTheme(uitheme);
            this.btnAddTagRole.updateUserTheme(uitheme);
            this.btnDeleteTagRole.updateUserTheme(uitheme);

            this.tagSequenceallowed.updateUserTheme(uitheme);
            this.cbbAllowedTagRoles.updateUserTheme(uitheme);
        }
        #endregion userTheme

        /**
         *  PRIVATE METHODS
         **/ 
        /// <summary>
        /// Invoked to update GUI, load configuration of a specific StateMachine identified by name
        /// </summary>
        /// <param name="name">State Machine name</param>
        private void updateGui(string name)
        {
            // Nested calls are ignored while a refresh runs. The flag is cleared only at the end
            // of the block.
            if(!this.m_bIsUpdatingGui)
            {
                this.m_bIsUpdatingGui = true;
                // Treated as a new file unless a machine with the same name is already loaded.
                // That is the case on the first load and when the previous lookup failed.
                bool bNewFile = true;
                //Before switching the state machine we give the opportunity to user to save current source
                if(this.currentStateMachine != null && this.currentStateMachine.Header != null && this.currentStateMachine.Header.StrStateMachineKey != null)
                {
                    // Reselecting the same name is a plain refresh. In that case the user is not
                    // asked to save and the file is not reopened.
                    bNewFile = !this.currentStateMachine.Header.StrStateMachineName.Equals(name);
                    if (bNewFile)
                    {
                        // When switching to another machine, the user may save the current one to
                        // the configured folder first. Declining skips the save and proceeds with
                        // the switch.
                        DialogYesNo yesNo = new DialogYesNo(null);
                        yesNo.setTitle(Properties.Resources.UcStateMachineConfiguration_DialogSave_Title);
                        yesNo.setQuestion(Properties.Resources.UcStateMachineConfiguration_DialogSave_Question);
                        if (yesNo.ShowDialog() == true)
                        {
                            this.currentStateMachine.save(DmConfiguration.getInstance().CfgProduction.StrConfigurationStateMachineFolder);
                        }
                    }
                }
                // The combo is aligned with the requested name because the key lookup below reads
                // the combo's selected value.
                this.cbbTargetStateMachine.setSelectedValue(name);
                string sKey = string.Empty;
                // The first header whose name equals the selection supplies the key. If no header
                // matches, the empty key is passed to getStateMachine.
                foreach (StateMachineHeader header in this.headers)
                {
                    if (this.cbbTargetStateMachine.getSelectedValue().Equals(header.StrStateMachineName))
                    {
                        sKey = header.StrStateMachineKey;
                        break;
                    }
                }

                // A null result skips the container rebuild and hides the role section, but the
                // header labels keep their previous values.
                this.currentStateMachine = StateMachineController.getInstance().getStateMachine(sKey);
                // Only for a newly chosen machine, its XML file is opened in ProductionController
                // and its absolute ids are reinitialized.
                if(bNewFile && this.currentStateMachine != null)
                {
                    //Fill dynamic section
                    string strFile = this.currentStateMachine.Header.StrStateMachineKey + ".xml";
                    // Folder and file name are joined with no separator, so the folder setting
                    // must end with one. For example, "C:\Sm\" and key "A" give "C:\Sm\A.xml".
                    string sPath = string.Format("{0}{1}", DmConfiguration.getInstance().CfgProduction.StrConfigurationStateMachineFolder, strFile);
                    ProductionController.getInstance().open(sPath);
                    this.currentStateMachine.reInitAbsoluteId();
                }
                if (this.currentStateMachine != null)
                {
                    // Runs on every refresh, not only for new files. The machine is synchronized
                    // with ProductionController before the expanders are rebuilt.
                    this.currentStateMachine.getFromProductionController();
                    List<Tuple<string, bool>> lExpanded = new List<Tuple<string, bool>>();
                    // Before the expanders are discarded, their expanded flags are collected,
                    // nested expanders included, in depth-first order.
                    for (int ii = 0; ii < this.stackedStateMachineItems.Children.Count; ii++)
                    {
                        if (this.stackedStateMachineItems.Children[ii] is UcExpanderStateMachineItem)
                        {
                            foreach (Tuple<string, bool> status in this.getExpandedState(this.stackedStateMachineItems.Children[ii] as UcExpanderStateMachineItem))
                            {
                                lExpanded.Add(status);
                            }
                        }
                    }
                    // Each old expander is released before the panel is cleared.
                    foreach (UIElement element in this.stackedStateMachineItems.Children)
                    {
                        if (element is UcExpanderStateMachineItem)
                        { 
                            (element as UcExpanderStateMachineItem).release();
                        }
                    }
                    this.stackedStateMachineItems.Children.Clear();

                    // Position in the flattened list of expanded flags. Flags are reapplied by
                    // index, not by key.
                    int iNumber = 0;
                    foreach (StateMachineContainer container in this.currentStateMachine.Containers)
                    {
                        // The factory builds the editor for the container. When it implements
                        // IProdConfiguration, it gets the container key and reports edits back
                        // through UcStateMachineConfiguration_evNotifyComponentChange.
                        UserControl uc = ProductionConfigurationFactory.get(container);
                        if(uc is IProdConfiguration)
                        {
                            (uc as IProdConfiguration).evNotifyComponentChange += UcStateMachineConfiguration_evNotifyComponentChange;
                            (uc as IProdConfiguration).setSMStepKey(container.StrKey);
                        }
                        UcExpanderStateMachineItem uesmi = new UcExpanderStateMachineItem();
                        uesmi.StrKey = container.StrKey;
                        // Title format is step type, then the container key. For example, a
                        // container of type X with key "K1" shows "X - K1".
                        uesmi.setTitle(string.Format("{0} - {1}", container.ETypeStep.ToString(), container.StrKey));
                        uesmi.setSubtitle("");
                        uesmi.UcConfigurationController = uc;
                        // Deletion and move requests from the expander are applied to the machine
                        // by key, then the whole list is rebuilt.
                        uesmi.evNotifyDeletion += Expander_evNotifyDeletion;
                        uesmi.evNotifyMove += Expander_evNotifyMove;
                        // Previous flags are reused only when the same machine is refreshed; a
                        // newly loaded machine keeps default expansion. The index is checked
                        // against the number of flags collected.
                        if (!bNewFile && iNumber < lExpanded.Count())
                        {
                            uesmi.IsExpanded = lExpanded[iNumber].Item2;
                        }

                        this.stackedStateMachineItems.Children.Add(uesmi);
                        iNumber++;
                    }

                    this.lblAssociatedDescription.setValue(this.currentStateMachine.Header.StrStateMachineDescription);
                    this.lblVersion.setValue(this.currentStateMachine.Header.IVersion.ToString());
                    // INumberSmi is shown as the number of states.
                    this.lblNumberState.setValue(this.currentStateMachine.INumberSmi.ToString());

                    // Index 0 is record zero and index 1 is record one. When the list is shorter,
                    // the stored paths and text boxes keep whatever values they had before.
                    List<string> lstrRecord = this.currentStateMachine.LstrRecord;
                    if (lstrRecord.Count > 0)
                    {
                        this.m_strRecordZeroFile = lstrRecord[0];
                        // Record zero is analysed before it is displayed, so the firmware and
                        // techno labels match it.
                        this.updateFileVersion(this.m_strRecordZeroFile);
                        this.ltbRecordZeroFile.setValue(this.m_strRecordZeroFile);
                    }
                    if (lstrRecord.Count > 1)
                    {
                        this.m_strRecordOneFile = lstrRecord[1];
                        this.ltbRecordOneFile.setValue(this.m_strRecordOneFile);
                    }
                    // Shows the tag types as formatted by ProductionController.
                    this.lblAssociatedSensorsType.setValue(ProductionController.getInstance().getFormattedTagTypes());
                }

                // A missing state machine leaves the incremental entries shown as they were.
                if (this.currentStateMachine != null)
                {
                    // Replaces the entries shown in the incremental section with those stored in
                    // the machine.
                    this.tagSequenceallowed.setIncrementalEntries(this.currentStateMachine.TagIncrementalEntries);
                }
                // Tag roles apply only to Wirepas machines. Other technos, or no machine at all,
                // collapse the role section in the else branch.
                if (this.currentStateMachine != null && this.currentStateMachine.ETechno.Equals(JalnotorTagTechno.Wirepas))
                {
                    // The tag configuration is extracted before it is read. Item1 is then tried as
                    // TagWleConfig, TagWle and TagElasonBase, in that order, and the first with a
                    // role property supplies the roles.
                    ProductionController.getInstance().extractTagConfig();
                    Tuple<object, object> config =  ProductionController.getInstance().getTagConfiguration();
                    TagWleConfig tagWleConfig = config.Item1 as TagWleConfig;
                    if (tagWleConfig != null && tagWleConfig.properties.v100_role != null)
                    {
                        List<string> roles = new List<string>();
                        // When the configuration enumerates roles, each value is mapped to
                        // EnuTagRole and translated. Otherwise the two default roles below are
                        // offered.
                        if (tagWleConfig.properties.v100_role.enumeration != null && tagWleConfig.properties.v100_role.enumeration.Count > 0)
                        {
                            foreach (string eRole in tagWleConfig.properties.v100_role.enumeration)
                            {
                                roles.Add(TagRoleTranslate.getTranslated(TagRoleTranslate.getTagRole(eRole)));
                            }
                        }
                        else
                        {
                            roles.Add(TagRoleTranslate.getTranslated(EnuTagRole.Anchor));
                            roles.Add(TagRoleTranslate.getTranslated(EnuTagRole.Blind));
                        }
                        // Translated role names are added to the choices of cbbAllowedTagRoles.
                        this.cbbAllowedTagRoles.addValues(roles);
                    }
                    else
                    {
                        TagWle tagWle = config.Item1 as TagWle;
                        if (tagWle != null && tagWle.properties.Role != null)
                        {
                            List<string> roles = new List<string>();
                            if (tagWle.properties.Role.items != null && tagWle.properties.Role.items.Count > 0)
                            {
                                foreach (object eRole in tagWle.properties.Role.items)
                                {
                                    // The items are converted to upper case before the role
                                    // lookup. The TagWleConfig and Elason branches pass their
                                    // values unchanged.
                                    roles.Add(TagRoleTranslate.getTranslated(TagRoleTranslate.getTagRole(eRole.ToString().ToUpper())));
                                }
                            }
                            else
                            {
                                // Defaults used when the TagWle role property lists no items.
                                roles.Add(TagRoleTranslate.getTranslated(EnuTagRole.WleAnchor));
                                roles.Add(TagRoleTranslate.getTranslated(EnuTagRole.WleBlind));
                                roles.Add(TagRoleTranslate.getTranslated(EnuTagRole.WleMobileAnchor));
                                roles.Add(TagRoleTranslate.getTranslated(EnuTagRole.WleTag));
                            }
                            this.cbbAllowedTagRoles.addValues(roles);
                        }
                        else
                        {
                            // Third candidate, tried only when Item1 is neither a TagWleConfig nor
                            // a TagWle carrying a role property.
                            TagElasonBase tagElason = config.Item1 as TagElasonBase;
                            if (tagElason != null && tagElason.properties.tag_wp_role != null)
                            {
                                List<string> roles = new List<string>();
                                if (tagElason.properties.tag_wp_role.items != null && tagElason.properties.tag_wp_role.items.Count > 0)
                                {
                                    foreach (object eRole in tagElason.properties.tag_wp_role.items)
                                    {
                                        roles.Add(TagRoleTranslate.getTranslated(TagRoleTranslate.getTagRole(eRole)));
                                    }
                                }
                                else
                                {
                                    // Defaults used when the Elason role property lists no items.
                                    roles.Add(TagRoleTranslate.getTranslated(EnuTagRole.ElasonBlind));
                                    roles.Add(TagRoleTranslate.getTranslated(EnuTagRole.ElasonButtonActivatedBlind));
                                    roles.Add(TagRoleTranslate.getTranslated(EnuTagRole.ElasonClockedBlind));
                                    roles.Add(TagRoleTranslate.getTranslated(EnuTagRole.ElasonDeepSleepingBlind));
                                    roles.Add(TagRoleTranslate.getTranslated(EnuTagRole.ElasonDeepSleepingMotionBlind));
                                    roles.Add(TagRoleTranslate.getTranslated(EnuTagRole.ElasonMobilePoweredBlind));
                                    roles.Add(TagRoleTranslate.getTranslated(EnuTagRole.ElasonMotionTag));
                                    roles.Add(TagRoleTranslate.getTranslated(EnuTagRole.ElasonTag));
                                }
                                this.cbbAllowedTagRoles.addValues(roles);
                            }
                        }
                    }

                    // Visible for every Wirepas machine, even when no candidate configuration
                    // supplied roles.
                    this.sectionSmAllowedTagRoles.Visibility = Visibility.Visible;
                    this.stackedTagRoles.Visibility = Visibility.Visible;

                    // The working list and the label are rebuilt from the machine's roles. Entries
                    // after the first are appended with ";" as separator.
                    this.m_lTagRoles.Clear();
                    this.lblAllowedTagRoles.setValue(string.Empty);
                    foreach (EnuTagRole role in this.currentStateMachine.TagRoles)
                    {
                        this.m_lTagRoles.Add(role);
                        if (this.lblAllowedTagRoles.getValue().Equals(string.Empty))
                        {
                            this.lblAllowedTagRoles.setValue(TagRoleTranslate.getTranslated(role));
                        }
                        else
                        {
                            this.lblAllowedTagRoles.setValue(this.lblAllowedTagRoles.getValue() + ";" + role.ToString());
                        }
                    }
                }
                else
                {
                    // Non-Wirepas or missing machine: the role section and its stack are hidden.
                    this.sectionSmAllowedTagRoles.Visibility = Visibility.Collapsed;
                    this.stackedTagRoles.Visibility = Visibility.Collapsed;
                }
                // Reset only here, so updateGui can be called again.
                this.m_bIsUpdatingGui = false;
            }
        }

        /// <summary>
        /// Invoked to obtain list of Tuple containing expanded state indexed by material key
        /// </summary>
        /// <param name="expander">Root expander to start with</param>
        /// <returns>Expanded status corresponding to the looked expander</returns>
        private List<Tuple<string, bool>> getExpandedState(UcExpanderStateMachineItem expander)
        {
            // Depth-first, pre-order list of key and expanded pairs. For example, root R holding
            // X, which holds Y, gives R, X, Y.
            List<Tuple<string, bool>> state = new List<Tuple<string, bool>>();
            
            state.Add(new Tuple<string, bool>(expander.StrKey, expander.IsExpanded));
            // Recursion continues only when the expander's editor returns a
            // ProdConfigurationObject. Its OExpanders items that are expanders are visited in
            // order.
            if (expander.UcConfigurationController is IProdConfiguration &&
                (expander.UcConfigurationController as IProdConfiguration).getValues() is ProdConfigurationObject)
            {
                foreach (object item in ((expander.UcConfigurationController as IProdConfiguration).getValues() as ProdConfigurationObject).OExpanders)
                {
                    if (item is UcExpanderStateMachineItem)
                    {
                        foreach (Tuple<string, bool> _state in this.getExpandedState(item as UcExpanderStateMachineItem))
                        {
                            state.Add(_state);
                        }
                    }
                }
            }
            
            return state;
        }


        /// <summary>
        /// Invoked to update the state machine with incremental entries and tag roles from the GUI
        /// </summary>
        private void updateStateMachine()
        {
            // Actualize statemachine from gui
            this.currentStateMachine.TagIncrementalEntries.Entries.Clear();
            foreach (TagIncrementalEntryBase incrementalEntry in this.tagSequenceallowed.getIncrementalEntries().Entries)
            {
                this.currentStateMachine.TagIncrementalEntries.Entries.Add(incrementalEntry);
            }
            this.currentStateMachine.TagRoles.Clear();
            foreach (EnuTagRole tagrole in m_lTagRoles)
            {
                this.currentStateMachine.TagRoles.Add(tagrole);
            }
        }

        /// <summary>
        /// Invoked to update production controller in order that file version permitted to detect not compatible software version
        /// </summary>
        /// <param name="record">Records to be analysed</param>
        private void updateFileVersion(string record)
        {
            // When the file exists, it is parsed through TagFactory, and the type of Item1 decides
            // where the firmware and the techno come from.
            if(File.Exists(record))
            {
                string sFirmware = string.Empty;
                // Defaults used when parsing returns null or an unlisted type: empty firmware and
                // the enum's default techno.
                JalnotorTagTechno techno = default(JalnotorTagTechno);
                string xml = File.ReadAllText(record);
                object target = TagFactory.getInstance().getTagProperties(xml, string.Empty).Item1;
                if (target != null)
                {
                    // Type tests run in order and the first match wins. Ble and Quuppa read the
                    // title, and a TagWleConfig reads FirmwareVersion.
                    if (target is TagBleBase300)
                    {
                        sFirmware = (target as TagBle).title;
                        techno = JalnotorTagTechno.Ble;
                    }
                    else if (target is TagQp)
                    {
                        sFirmware = (target as TagQp).title;
                        techno = JalnotorTagTechno.Quuppa;
                    }
                    else if (target is TagWleConfig)
                    {
                        sFirmware = (target as TagWleConfig).FirmwareVersion;
                        techno = JalnotorTagTechno.Wirepas;
                    }
                    else if (target is TagWle)
                    {
                        sFirmware = (target as TagWle).title;
                        techno = JalnotorTagTechno.Wirepas;
                    }
                    else if(target is TagElasonBase)
                    {
                        // For Elason tags, both version and techno are obtained from TagFactory
                        // instead of being fixed here.
                        sFirmware = TagFactory.getInstance().getTagVersion(target as TagElasonBase);
                        techno = TagFactory.getInstance().getTagTechno(target as TagElasonBase);
                    }
                }
                // The labels and ProductionController are updated together.
                // BtnAddTagTypes_evCircleButtonClick later relies on the controller's ETechno.
                this.lblTargetFirmwareVersion.setValue(sFirmware);
                this.lblAssociatedTechno.setValue(techno.ToString());
                ProductionController.getInstance().ETechno = techno;
                ProductionController.getInstance().StrVersionFirmware = sFirmware;
            }
            else
            {
                // A missing file resets the controller's techno and firmware, but the two labels
                // keep their previous text.
                ProductionController.getInstance().ETechno = default(JalnotorTagTechno);
                ProductionController.getInstance().StrVersionFirmware = string.Empty;
            }
        }

        /// <summary>
        /// Invoked to save stae machine
        /// </summary>
        /// <param name="folderPath">destination folder path</param>
        /// <returns>TRUE in case of success</returns>
        public bool save(string folderPath)
        {
            // Returns false without touching the machine when the destination folder does not
            // exist.
            if(!Directory.Exists(folderPath))
            {
                return false;
            }
            // The GUI values are copied into the state machine only when one is loaded; otherwise
            // the selected machine is reloaded first.
            if (this.currentStateMachine != null)
            {
                // The GUI-held entries and roles are copied in first, so the saved file includes
                // them.
                this.updateStateMachine();
                return this.currentStateMachine.save(folderPath);
            }
            else
            {
                // With nothing loaded, the selected name is reloaded. The result is saved only if
                // that produced a machine, otherwise false is returned.
                this.updateGui(this.cbbTargetStateMachine.getSelectedValue());
                return this.currentStateMachine != null && this.currentStateMachine.save(folderPath);
            }
        }

        /**
         * Event handler invoked when user click on save btn
         */
        private void BtnSave_evCircleButtonClick(object sender)
        {
            // Saves into the configured state machine folder. The returned success flag is not
            // used here.
            this.save( DmConfiguration.getInstance().CfgProduction.StrConfigurationStateMachineFolder);
        }

        private void BtnOpenFolder_evCircleButtonClick(object sender)
        {
            // Forward slashes are turned into backslashes for Explorer. If starting it with the
            // path throws, Explorer is started with no path.
            try
            {
                string strPath = string.Format("{0}", DmConfiguration.getInstance().CfgProduction.StrConfigurationStateMachineFolder);
                strPath = strPath.Replace('/', '\\');
                System.Diagnostics.Process.Start("explorer.exe", strPath);
            }
            catch
            {
                System.Diagnostics.Process.Start("explorer.exe");
            }
        }

        private void CbbTargetStateMachine_evSelectionChanged(object sender, object item)
        {
            // Only string items trigger a reload.
            if(item is string)
            {
                this.updateGui(item as string);
            }
        }

        /// <summary>
        /// Invoked when sub component useform send notification of an update
        /// </summary>
        /// <param name="sender">component that was updated</param>
        private void UcStateMachineConfiguration_evNotifyComponentChange(object sender)
        {
            // The editor's step key identifies the container to update from the sender. The
            // rebuild that follows recreates every editor, including the sender.
            if (sender is IProdConfiguration)
            {
                string key = (sender as IProdConfiguration).getSMStepKey();
                this.currentStateMachine.updateContainer(key, sender);
                this.updateGui(this.cbbTargetStateMachine.getSelectedValue());
            }
        }

        /**
         * Event handler when user click on "add" button (Contextual menu)
         */
        private void BtnAddState_evCircleButtonClick(object sender)
        {
            // Appends a default container, then rebuilds the list so it appears as a new expander.
            StateMachineContainer container = new StateMachineContainer();
            this.currentStateMachine.addNewContainer(container);
            this.updateGui(this.cbbTargetStateMachine.getSelectedValue());
        }

        /// <summary>
        /// Invoked when user select a new item to be created from structure regarding element creation
        /// </summary>
        /// <param name="sender">The component that notify the event</param>
        /// <param name="target">The new element type to be created</param>
        private void StateMachineItemUpdated_NotifyObjectUpdated(object sender, object target)
        {
            // The type is instantiated with its parameterless constructor. Only instances that are
            // StateMachineContainer are added; others are discarded.
            if (target is System.Type)
            {
                Object instance = Activator.CreateInstance(target as System.Type);

                if (instance is StateMachineContainer)
                {
                    this.currentStateMachine.addNewContainer(instance as StateMachineContainer);
                    this.updateGui(this.cbbTargetStateMachine.getSelectedValue());
                }
            }
        }


        /// <summary>
        /// Invoked when user confirm deletion of a container
        /// </summary>
        /// <param name="sender"></param>
        private void Expander_evNotifyDeletion(object sender)
        {
            if(sender is UcExpanderStateMachineItem)
            {
                // The container is removed by the expander's key, then the list is rebuilt.
                this.currentStateMachine.removeContainer((sender as UcExpanderStateMachineItem).StrKey);
                this.updateGui(this.cbbTargetStateMachine.getSelectedValue());
            }
        }

        /// <summary>
        /// Invoked when an expander was to be moved up or down in the list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="bUpIt"></param>
        private void Expander_evNotifyMove(object sender, bool bUpIt)
        {
            if(sender is UcExpanderStateMachineItem)
            {
                // Up or down is applied by key in the machine. The new order appears after the
                // rebuild.
                if(bUpIt)
                {
                    this.currentStateMachine.moveUpContainer((sender as UcExpanderStateMachineItem).StrKey);
                }
                else
                {
                    this.currentStateMachine.moveDownContainer((sender as UcExpanderStateMachineItem).StrKey);
                }
                this.updateGui(this.cbbTargetStateMachine.getSelectedValue());
            }
        }

        /// <summary>
        /// Invoked when user hit delete button
        /// </summary>
        /// <param name="sender"></param>
        private void BtnDelete_evCircleButtonClick(object sender)
        {
            // Two lines are shown, the warning and the continue question. Only a true dialog
            // result clears all containers of the machine.
            List<string> strings = new List<string>();
            strings.Add(Properties.Resources.UcStateMachineConfiguration_Delete_Configuration_Text);
            strings.Add(Properties.Resources.Generic_Question_ToContinue);

            if(DialogFactory.getInstance().getDisplayTextLines(strings, null).ShowDialog() == true)
            { 
                this.currentStateMachine.clearContainers();
                this.updateGui(this.cbbTargetStateMachine.getSelectedValue());
            }
        }

        /// <summary>
        /// Invoked when user click on btn to add Tag types expected 
        /// </summary>
        /// <param name="sender"></param>
        private void BtnAddTagTypes_evCircleButtonClick(object sender)
        {
            // Builds two lists for the selector dialog: formats already linked to the machine and
            // available formats that are not.
            List<object> pAlreadyLinked = new List<object>();
            List<object> pNotLinked = new List<object>();
            // The family is chosen from ProductionController.ETechno, which updateFileVersion sets
            // from record zero. Wirepas uses WLE formats and every other techno uses BLE formats.
            if(ProductionController.getInstance().ETechno.Equals(JalnotorTagTechno.Wirepas))
            {
                foreach (EnuTagWleFormat format in this.currentStateMachine.TagWleFormat)
                {
                    pAlreadyLinked.Add(format);
                }
                foreach (EnuTagWleFormat format in TagWleFormatTranslate.getAvailableWleTags())
                {
                    // Contains compares boxed enum values, so each available format lands in
                    // exactly one of the two lists.
                    if (!pAlreadyLinked.Contains(format))
                    {
                        pNotLinked.Add(format);
                    }
                }
            }
            else
            { 
                foreach (EnuTagBleFormat format in this.currentStateMachine.TagFormat)
                {
                    pAlreadyLinked.Add(format);
                }
                foreach (EnuTagBleFormat format in TagBleFormatTranslate.getAvailableBleTags())
                {
                    if (!pAlreadyLinked.Contains(format))
                    {
                        pNotLinked.Add(format);
                    }
                }
            }
            // On confirmation the dialog reports the chosen list through
            // DialogAddTagType_NotifyObjectUpdated.
            DialogFactory.getInstance().getItemsListSelector(this.DialogAddTagType_NotifyObjectUpdated, pAlreadyLinked, pNotLinked, null).ShowDialog();
        }

        /// <summary>
        /// Clears the label, the working list and the machine's roles at once, without a
        /// confirmation.
        /// </summary>
        private void BtnDeleteTagRole_evCircleButtonClick(object sender)
        {
            this.lblAllowedTagRoles.setValue(string.Empty);
            this.m_lTagRoles.Clear();
            this.currentStateMachine.TagRoles.Clear();
        }

        private void BtnAddTagRole_evCircleButtonClick(object sender)
        {
            // The combo holds translated names. Each is mapped back to EnuTagRole, and a role
            // already in the working list is ignored.
            string role = this.cbbAllowedTagRoles.getSelectedValue();
            if (!this.m_lTagRoles.Contains(TagRoleTranslate.getEnumeration(role)))
            {
                this.m_lTagRoles.Add(TagRoleTranslate.getEnumeration(role));

                // Appended with ";" after existing text. For example, label "A" plus role "B"
                // becomes "A;B".
                if (!this.lblAllowedTagRoles.getValue().Equals(string.Empty))
                {
                    this.lblAllowedTagRoles.setValue(this.lblAllowedTagRoles.getValue() + ";" + role);
                }
                else
                {
                    this.lblAllowedTagRoles.setValue(role);
                }
                // The machine is updated immediately, unlike incremental entries, which are copied
                // only on save.
                this.currentStateMachine.TagRoles.Add(TagRoleTranslate.getEnumeration(role));
            }
        }

        /// <summary>
        /// Invoked when user get options about List of TagBleFormat to be selected and click on Ok button
        /// </summary>
        /// <param name="sender">component reporting the event</param>
        /// <param name="target">List of EnuTagBleFormat to be analysed</param>
        private void DialogAddTagType_NotifyObjectUpdated(object sender, object target)
        {
            // Only a List<object> is handled, and the first element's type decides whether BLE or
            // WLE formats are replaced.
            if(target is List<object>)
            {
                List<object> selectedFormats = target as List<object>;
                if (selectedFormats.Count > 0)
                {
                    if (selectedFormats[0] is EnuTagBleFormat)
                    {
                        this.currentStateMachine.TagFormat.Clear();

                        foreach (object format in selectedFormats)
                        {
                            this.currentStateMachine.TagFormat.Add(TagBleFormatTranslate.getFromObject(format));
                        }
                        // The controller receives a new list copied from the machine's, so later
                        // changes to one list do not alter the other.
                        ProductionController.getInstance().TagFormat = new List<EnuTagBleFormat>(this.currentStateMachine.TagFormat);
                    }
                    else if(selectedFormats[0] is EnuTagWleFormat)
                    {
                        this.currentStateMachine.TagWleFormat.Clear();

                        foreach (object format in selectedFormats)
                        {
                            this.currentStateMachine.TagWleFormat.Add(TagWleFormatTranslate.getFromObject(format));
                        }
                        ProductionController.getInstance().TagWleFormat = new List<EnuTagWleFormat>(this.currentStateMachine.TagWleFormat);
                    }
                }
                else
                {
                    // An empty selection clears the format list matching the current techno, in
                    // the state machine and in the controller.
                    if (ProductionController.getInstance().ETechno.Equals(JalnotorTagTechno.Wirepas))
                    {
                        this.currentStateMachine.TagWleFormat.Clear();
                        ProductionController.getInstance().TagWleFormat = new List<EnuTagWleFormat>(this.currentStateMachine.TagWleFormat);
                    }
                    else
                    {
                        this.currentStateMachine.TagFormat.Clear();
                        ProductionController.getInstance().TagFormat = new List<EnuTagBleFormat>(this.currentStateMachine.TagFormat);
                    }
                }
                // Rebuilt in every handled case so the sensor type label reflects the new formats.
                this.updateGui(this.cbbTargetStateMachine.getSelectedValue());
            }
        }

        /// <summary>
        /// Invoked when user confirm to delete the current statemachine
        /// </summary>
        /// <param name="sender"></param>
        private void BtnDeleteStateMachine_evCircleButtonClick(object sender)
        {
            List<string> strings = new List<string>();
            strings.Add(Properties.Resources.UcStateMachineConfiguration_Delete_StateMachine_Text);
            strings.Add(Properties.Resources.Generic_Question_ToContinue);


            if (DialogFactory.getInstance().getDisplayTextLines(strings, null).ShowDialog() == true)
            {
                DialogFactory.getInstance().getNotYetAvailable(null).ShowDialog();
            }
        }

        /// <summary>
        /// Invoked when user confirm to delete file zero referenced within Satemachine
        /// </summary>
        /// <param name="sender"></param>
        private void BtnClearFileZero_evCircleButtonClick(object sender)
        {
            // Only the text and the stored path are cleared here. This handler itself does not
            // update ProductionController.LstrRecords.
            this.ltbRecordZeroFile.setValue(string.Empty);
            this.m_strRecordZeroFile = string.Empty;
        }

        /// <summary>
        /// Invoked when user confirm to delete file one referenced within Satemachine
        /// </summary>
        /// <param name="sender"></param>
        private void BtnClearFileOne_evCircleButtonClick(object sender)
        {
            // Only the text and the stored path of record one are cleared here; the controller is
            // not updated by this handler.
            this.ltbRecordOneFile.setValue(string.Empty);
            this.m_strRecordOneFile = string.Empty;
        }

        /// <summary>
        /// Invoked when statemachine file zero is modified
        /// </summary>
        /// <param name="sender"></param>
        private void LtbRecordZeroFile_evInputChange(object sender, string value)
        {
            // The stored path and the detected version are updated first. Then both paths are
            // pushed, zero then one, before the configuration is extracted.
            this.m_strRecordZeroFile = value;
            this.updateFileVersion(this.m_strRecordZeroFile);
            ProductionController.getInstance().LstrRecords = new List<string> { m_strRecordZeroFile, m_strRecordOneFile };
            ProductionController.getInstance().extractTagConfig();
            Tuple<object, object> tagConfiguration = ProductionController.getInstance().getTagConfiguration();
            // The check runs when both items are present, or when only Item1 is present and it is
            // a TagBleBase300, TagQp or TagWle. Any other single Item1 skips it.
            if ((tagConfiguration.Item2 != null && tagConfiguration.Item1 != null) || (tagConfiguration.Item2 == null && tagConfiguration.Item1 != null &&
               (tagConfiguration.Item1 is TagBleBase300 || tagConfiguration.Item1 is TagQp ||tagConfiguration.Item1 is TagWle)))
            {
                ProductionController.getInstance().checkTagConfiguration(); // update tag
            } 
        }

        /// <summary>
        /// Invoked when statemachine file one is modified
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="value"></param>
        private void LtbRecordOneFile_evInputChange(object sender, string value)
        {
            // Record one does not affect the firmware or techno, so updateFileVersion is not
            // called. The controller still gets both paths in zero, one order.
            this.m_strRecordOneFile = value;
            ProductionController.getInstance().LstrRecords = new List<string> { m_strRecordZeroFile, m_strRecordOneFile };
            ProductionController.getInstance().extractTagConfig();
            Tuple<object, object> tagConfiguration = ProductionController.getInstance().getTagConfiguration();
            // Same condition as for record zero: both items present, or a lone Item1 of type
            // TagBleBase300, TagQp or TagWle.
            if ((tagConfiguration.Item2 != null && tagConfiguration.Item1 != null) || (tagConfiguration.Item2 == null && tagConfiguration.Item1 != null &&
               (tagConfiguration.Item1 is TagBleBase300 || tagConfiguration.Item1 is TagQp || tagConfiguration.Item1 is TagWle)))
            {
                ProductionController.getInstance().checkTagConfiguration();
            }
        }

        /// <summary>
        /// A StateMachineEntry reloads the machine of that name through updateGui. Other objects
        /// are ignored.
        /// </summary>
        public void update(object o)
        {
            if (o is StateMachineEntry)
            {
                this.updateGui((o as StateMachineEntry).StrStateMachineName);
            }
        }
    }
}
