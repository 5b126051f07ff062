/*
 * Shows the production configuration screen with read-only fields for the production folder, the
 * configuration file name and the count of trusted production state machines. It also lists every
 * state machine header found in the folder, flagged as local, in production, validated and up to
 * date. The validated and up-to-date flags come from comparing the versions of the to-validate,
 * shared and local copies of each machine. The Open and Save buttons pass a chosen environment
 * image file and the displayed folder to ProductionManageEnvironnement. evViewStateMachine is
 * forwarded to the list control, so a parent can react when viewing an entry is requested.
 */
using System;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

using SyvoMex.Interfaces;
using SyvoMex.Icons;
using SyvoMex.Log;
using SyvoMex.Model.Themes;

using BraviRen.Tools;
using BraviRen.Components.Basics;
using LanlaDor.Properties;
using LanlaDor.Configuration;
using LanlaDor.Model.Production;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Views.Production.Definition;
using LanlaDor.Views.Navigation.Components;
using LanlaDor.Views.Dialog;

namespace LanlaDor.Views.Production
{
    /// <summary>
    /// Interaction logic for UcProductionConfiguration.xaml
    /// </summary>
    public partial class UcProductionConfiguration : UserControl, IUserControlBase, IUserTheme, IProductionConfigurationComponents
    {
        /// <summary>
        /// These boxes are created during field initialization, so they already exist when
        /// initializeInternalComponents adds them to the panel.
        /// </summary>
        private LabelizedTextbox lblFileSytem = new LabelizedTextbox();
        private LabelizedTextbox lblConfigurationFile = new LabelizedTextbox();
        private LabelizedTextbox lblNumberStateMachine = new LabelizedTextbox();
        /// <summary>
        /// updateStateMachineSection creates a new instance on each call, and evViewStateMachine
        /// subscriptions attach to whichever instance is current at the time of subscribing.
        /// </summary>
        private UcStateMachineAllowed m_machinesAvailable;

        public event UpdateProductionConfigurationEventHandler evUpdateProductionConfiguration;
        /// <summary>
        /// Adds and removes go straight to the list control's event, so subscribing before
        /// updateStateMachineSection has created the list throws a NullReferenceException. The
        /// constructor creates the list, so a subscriber after construction finds it in place
        /// unless creating the list failed.
        /// </summary>
        public event ViewClickedEventHandler evViewStateMachine
        {
            add
            {
                lock (lockThis)
                {
                    m_machinesAvailable.evViewRequested += value;
                }
            }
            remove
            {
                lock (lockThis)
                {
                    m_machinesAvailable.evViewRequested -= value;
                }
            }
        }
        /// <summary>
        /// Field initializers run before the constructor body, so this lock object exists before
        /// any subscription can happen.
        /// </summary>
        private Object lockThis = new Object();
        /// <summary>
        /// Initialization
        /// </summary>
        public UcProductionConfiguration()
        {
            InitializeComponent(); 
            initializeInternalComponents();
            localizeComponents();
        }

        /// <summary>
        /// Update information in the Labelized Textbox
        /// </summary>
        private void updateConfiguration()
        {
            try
            {
                this.lblFileSytem.setValue(DmConfiguration.getInstance().StrProductionFolder);
                this.lblConfigurationFile.setValue(ConfigurationProduction.STR_FILE_PRODUCTION_CONFIG);
                this.lblNumberStateMachine.setValue(DmConfiguration.getInstance().CfgProduction.LTrustedStateMachinesProduction.Count.ToString());
            }
            catch (Exception e)
            {
                // Any exception from the three reads above ends up here. Boxes that were set
                // before the failure keep their new values, and the rest stay as they were.
                LoggerHandler.getInstance().Logger.add(new LogItem(String.Format("No State has been found in UcProductionConfiguration : {0}", e.Message), EnuLogLevel.Critical));
            }
        }

        /// <summary>
        /// Update the state machine section
        /// </summary>
        private void updateStateMachineSection()
        {
            try
            {
                // Clearing first means each call rebuilds the section from scratch rather than
                // appending to it.
                stackedStateMachine.Children.Clear();

                UcSearchForDisplayGrid display = new UcSearchForDisplayGrid();
                display.HorizontalAlignment = HorizontalAlignment.Stretch;
                display.VerticalAlignment = VerticalAlignment.Stretch;

                m_machinesAvailable = new UcStateMachineAllowed();

                display.addComponent(m_machinesAvailable);

                // For each header, the key plus ".xml" is looked up in the configuration's
                // file-name lists, so those lists must hold names that include that extension.
                foreach (StateMachineHeader header in StateMachineController.getInstance().getHeadersFromFolder())
                {
                    StateMachineEntry entry = new StateMachineEntry(header);
                    // Each header triggers its own getStateMachine lookup to obtain the number of
                    // states shown in the entry.
                    entry.IStateMachineNumberState = StateMachineController.getInstance().getStateMachine(header.StrStateMachineKey).INumberSmi;

                    if (DmConfiguration.getInstance().CfgProduction.LTrustedStateMachinesFolder.Contains(header.StrStateMachineKey + ".xml"))
                    {
                        entry.BIsInLocalFolder = true;
                    }
                    else { entry.BIsInLocalFolder = false; }

                    if (DmConfiguration.getInstance().CfgProduction.LTrustedStateMachinesProduction.Contains(header.StrStateMachineKey + ".xml"))
                    {
                        entry.BIsInProductionFile = true;
                    }
                    else { entry.BIsInProductionFile = false; }

                    // Each version stays 0 when the machine is absent from the matching list, so
                    // an absent copy never outranks a present copy with a positive version.
                    int iVersionTovalidate = 0;
                    int iVersionInShared = 0;
                    int iVersionInProd = 0;

                    if (DmConfiguration.getInstance().CfgProduction.LToValidateStateMachines.Contains(header.StrStateMachineKey + ".xml"))
                    {
                        StateMachine stateMachineShared = new StateMachine();
                        // The folder string is joined to the key with no separator in between, so
                        // it must already end with one for the path to land inside that folder.
                        stateMachineShared.open(DmConfiguration.getInstance().CfgProduction.StrToValidateSharedSMFolder + entry.StrStateMachineKey + ".xml");
                        iVersionTovalidate = stateMachineShared.Header.IVersion;
                    }

                    if (DmConfiguration.getInstance().CfgProduction.LTrustedStateMachinesShared.Contains(header.StrStateMachineKey + ".xml"))
                    {
                        StateMachine stateMachineShared = new StateMachine();
                        stateMachineShared.open(DmConfiguration.getInstance().CfgProduction.StrTargetSharedSMFolder + entry.StrStateMachineKey + ".xml");
                        iVersionInShared = stateMachineShared.Header.IVersion;
                    }

                    if (DmConfiguration.getInstance().CfgProduction.LTrustedStateMachinesFolder.Contains(header.StrStateMachineKey + ".xml"))
                    {
                        StateMachine stateMachineProd = new StateMachine();
                        stateMachineProd.open(DmConfiguration.getInstance().CfgProduction.StrConfigurationStateMachineFolder + entry.StrStateMachineKey + ".xml");
                        iVersionInProd = stateMachineProd.Header.IVersion;
                    }

                    // An entry is marked not validated only when the to-validate copy is strictly
                    // newer than both other copies. For example, to-validate 3, shared 2 and local
                    // 1 gives false, while 3, 3 and 1 gives true.
                    if(iVersionTovalidate > iVersionInShared && iVersionTovalidate > iVersionInProd) entry.BIsValidated = false;
                    else entry.BIsValidated = true;

                    // An entry is up to date when the local copy is at least as new as both
                    // others. For example, local 2, shared 2 and to-validate 1 gives true, while
                    // local 1 and shared 2 gives false. A machine listed nowhere has all three
                    // versions at 0 and counts as both validated and up to date.
                    if(iVersionInProd >= iVersionInShared && iVersionInProd >= iVersionTovalidate) entry.BIsUpToDate = true;
                    else entry.BIsUpToDate = false;

                    m_machinesAvailable.addStateMachineEntry(entry);
                }

                // The grid is added only after every entry succeeds. An exception partway through
                // the loop leaves the section empty, because it was cleared above.
                stackedStateMachine.Children.Add(display);
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so the control still finishes
                // constructing without its list.
                LoggerHandler.getInstance().Logger.add(new LogItem(String.Format("Cannot update State Machine section in UcProductionConfiguration : {0}", e.Message), EnuLogLevel.Critical));
            }
            
        }

        public void initializeInternalComponents()
        {
            btnOpen.setPictogram(SegeoPictogram.FolderOpen);
            btnOpen.evCircleButtonClick += BtnOpen_evCircleButtonClick;
            btnSave.setPictogram(SegeoPictogram.Save);
            btnSave.evCircleButtonClick += BtnSave_evCircleButtonClick;
            btnCreate.setPictogram(SegeoPictogram.NewFolder);
            btnCreate.evCircleButtonClick += BtnCreate_evCircleButtonClick;

            lblFileSytem.Margin = new Thickness(5);
            lblFileSytem.MaxWidth = 450;
            // The box is disabled so the path is display-only, but the Open and Save handlers
            // still read its text back.
            lblFileSytem.setEnable(false);

            lblConfigurationFile.Margin = new Thickness(5);
            lblConfigurationFile.MaxWidth = 450;
            lblConfigurationFile.setEnable(false);

            lblNumberStateMachine.Margin = new Thickness(5);
            lblNumberStateMachine.MaxWidth = 450;
            lblNumberStateMachine.setEnable(false);

            stackedFileSystem.Children.Add(lblFileSytem);
            stackedFileSystem.Children.Add(lblConfigurationFile);
            stackedFileSystem.Children.Add(lblNumberStateMachine);

            // Values are filled in after the boxes are in the panel, and localizeComponents sets
            // their labels afterwards from the constructor.
            updateConfiguration();
            updateStateMachineSection();
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            // Focused Circlebuttin
            btnOpen.setTooltipTitle(Properties.Resources.UcProductionConfiguration_btnOpen_title);
            btnOpen.setTooltipExplanation(Properties.Resources.UcProductionConfiguration_btnOpen_explain);
            btnSave.setTooltipTitle(Properties.Resources.UcProductionConfiguration_btnSave_title);
            btnSave.setTooltipExplanation(Properties.Resources.UcProductionConfiguration_btnSave_explain);
            btnCreate.setTooltipTitle(Properties.Resources.UcProductionConfiguration_btnCreate_title);
            btnCreate.setTooltipExplanation(Properties.Resources.UcProductionConfiguration_btnCreate_explain);

            // Sections name
            sectionFileSystem.setSectionName(Properties.Resources.UcProductionConfiguration_FileSystem);
            sectionStateMachine.setSectionName(Properties.Resources.UcProductionConfiguration_StateMachine);

            // Labelized textbox
            lblFileSytem.setDisplayLabel(Properties.Resources.UcProductionConfiguration_lblFileSytem);
            lblConfigurationFile.setDisplayLabel(Properties.Resources.UcProductionConfiguration_lblConfigurationFile);
            lblNumberStateMachine.setDisplayLabel(Properties.Resources.UcProductionConfiguration_lblNumberStateMachine);
        }

        /// <summary>
        /// Update the user theme
        /// </summary>
        /// <param name="theme">The user theme adapted by the Dm_Qualification_CoreManager</param>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// Update the UI theme
        /// </summary>
        /// <param name="uitheme">The UI theme adapted by the Dm_Qualification_CoreManager</param>
        public void updateUserTheme(UITheme uitheme)
        {
            // For each Circlebutton
            btnOpen.updateUserTheme(uitheme);
            btnSave.updateUserTheme(uitheme);
            btnCreate.updateUserTheme(uitheme);

            // For each DisplaySection
            sectionFileSystem.updateUserTheme(uitheme);
            sectionStateMachine.updateUserTheme(uitheme);

            // Change the content foreground
            lblTitleProdConfiguration.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            // Labelized textbox
            lblFileSytem.updateUserTheme(uitheme);
            lblConfigurationFile.updateUserTheme(uitheme);
            lblNumberStateMachine.updateUserTheme(uitheme);
        }

        private void BtnCreate_evCircleButtonClick(object sender)
        {

        }

        private void BtnOpen_evCircleButtonClick(object sender)
        {
            // Open a dialog
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            // Produces a filter of the form "Production environnement Image .ext|*.ext", with the
            // same extension in the description before the bar and in the pattern after it.
            dlg.Filter = String.Format("Production environnement Image .{0}|*.{1}", ProductionManageEnvironnement.FILE_EXTENTION, ProductionManageEnvironnement.FILE_EXTENTION);
            dlg.FilterIndex = 0;

            // ShowDialog returns a nullable bool, so comparing it with true treats both a cancel
            // (false) and null as no selection.
            if (dlg.ShowDialog() == true)
            {
                string strFilepath = dlg.FileName;
                ProductionManageEnvironnement prod = new ProductionManageEnvironnement();
                // After opening, the state machine controller reloads, while the list on this
                // screen keeps its current content until updateStateMachineSection runs again.
                prod.ProcessShowDialog(ProductionManageEnvironnement.eProductionManagementOperation.Open, strFilepath, lblFileSytem.getValue());

                // reaload state machine
                StateMachineController.getInstance().reloadStateMachine();
            }
        }

        private void BtnSave_evCircleButtonClick(object sender)
        {
            // Open a dialog
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = String.Format("Production environnement Image .{0}|*.{1}", ProductionManageEnvironnement.FILE_EXTENTION, ProductionManageEnvironnement.FILE_EXTENTION);
            dlg.FilterIndex = 0;

            if (dlg.ShowDialog() == true)
            {
                string strFilepath = dlg.FileName;
                ProductionManageEnvironnement prod = new ProductionManageEnvironnement();
                // Save only writes the image; unlike Open, it triggers no state machine reload.
                prod.ProcessShowDialog(ProductionManageEnvironnement.eProductionManagementOperation.Save, strFilepath, lblFileSytem.getValue());
            }
        }

        /// <summary>
        /// This method has no body, so any object the parent's updatePage passes to this view is
        /// ignored.
        /// </summary>
        public void update(object o)
        {
        }
    }
}
