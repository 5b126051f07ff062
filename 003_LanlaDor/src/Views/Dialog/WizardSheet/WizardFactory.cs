using LanlaDor.Error;
using LanlaDor.Model;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Builds the wizards of the program from the UcWs sheets: the first sheet added is the one
    /// shown first, each sheet then asks for the next one by its type. The result of the last sheet
    /// is handed to the evNotifyCoreMapItemAvailable handler given by the caller.
    /// </summary>
    public class WizardFactory
    {
        private static WizardFactory m_instance = null;

        private WizardFactory()
        {
        }

        public static WizardFactory getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new WizardFactory();
            }
            return m_instance;
        }

        #region Common
        private Wizard build(string strTitle, Window parent, NotifyNewCoreMapItemEventHandler evNotifyCoreMapItemAvailable, params UserControl[] sheets)
        {
            Wizard wizard = new Wizard(parent);
            wizard.setTitle(strTitle);
            foreach (UserControl sheet in sheets)
            {
                wizard.addSheet(sheet);
            }
            if (evNotifyCoreMapItemAvailable != null)
            {
                wizard.evNotifyCoreMapItemAvailable += evNotifyCoreMapItemAvailable;
            }
            // Sheets added after construction need the theme too.
            wizard.updateUserTheme(Configuration.DmConfiguration.getInstance().CfgUser.UserTheme);
            wizard.startWizard();
            return wizard;
        }

        /// <summary>
        /// Hardware selection for one function; the selected hardware leads to its pre-configuration,
        /// or to the tag functions when the function is Tags. A given technology starts its
        /// detection right away.
        /// </summary>
        private Wizard buildHardwareSelection(NotifyNewCoreMapItemEventHandler evNotifyCoreMapItemAvailable, EnuGuiAllowedFunction eFunction, object oTechno, Window parent)
        {
            UcWsProgrammerSelection selection = new UcWsProgrammerSelection();
            Wizard wizard = build(Properties.Resources.UcWidgetLine_ucQuickStart, parent, evNotifyCoreMapItemAvailable,
                                  selection, new UcWsPreConfigureHardware(), new UcWsTagFunctionSelection());

            WizardStepByStepMapping mapping = new WizardStepByStepMapping();
            mapping.EnuTargetFunction = eFunction;
            mapping.AdditionnalConfigurationInput = oTechno;
            selection.start(mapping);
            return wizard;
        }
        #endregion

        #region Quick starts
        /// <summary>
        /// Asks first which function the user wants, then the hardware.
        /// </summary>
        public Wizard getQuickStartGeneric(NotifyNewCoreMapItemEventHandler evNotifyCoreMapItemAvailable, Window parent = null)
        {
            return build(Properties.Resources.UcWidgetLine_ucQuickStart, parent, evNotifyCoreMapItemAvailable,
                         new UcWsStartQuickStart(), new UcWsProgrammerSelection(), new UcWsPreConfigureHardware(), new UcWsTagFunctionSelection());
        }

        public Wizard getQuickStartProgrammers(NotifyNewCoreMapItemEventHandler evNotifyCoreMapItemAvailable, Window parent = null)
        {
            return buildHardwareSelection(evNotifyCoreMapItemAvailable, EnuGuiAllowedFunction.Programmers, null, parent);
        }

        public Wizard getQuickStartProgrammers(NotifyNewCoreMapItemEventHandler evNotifyCoreMapItemAvailable, EnuGuiAllowedFunction eFunction, Window parent = null)
        {
            return buildHardwareSelection(evNotifyCoreMapItemAvailable, eFunction, null, parent);
        }

        public Wizard getQuickStartProgrammers(NotifyNewCoreMapItemEventHandler evNotifyCoreMapItemAvailable, EnuGuiAllowedFunction eFunction, EnuAvailableTechno eTechno, Window parent = null)
        {
            return buildHardwareSelection(evNotifyCoreMapItemAvailable, eFunction, eTechno, parent);
        }

        public Wizard getQuickStartReaders(NotifyNewCoreMapItemEventHandler evNotifyCoreMapItemAvailable, Window parent = null)
        {
            return buildHardwareSelection(evNotifyCoreMapItemAvailable, EnuGuiAllowedFunction.Readers, null, parent);
        }

        public Wizard getQuickStartReaders(NotifyNewCoreMapItemEventHandler evNotifyCoreMapItemAvailable, EnuGuiAllowedFunction eFunction, EnuAvailableTechno eTechno, Window parent = null)
        {
            return buildHardwareSelection(evNotifyCoreMapItemAvailable, eFunction, eTechno, parent);
        }

        public Wizard getQuickStartTags(NotifyNewCoreMapItemEventHandler evNotifyCoreMapItemAvailable, Window parent = null)
        {
            return buildHardwareSelection(evNotifyCoreMapItemAvailable, EnuGuiAllowedFunction.Tags, null, parent);
        }

        public Wizard getQuickStartTags(NotifyNewCoreMapItemEventHandler evNotifyCoreMapItemAvailable, EnuGuiAllowedFunction eFunction, EnuAvailableTechno eTechno, Window parent = null)
        {
            return buildHardwareSelection(evNotifyCoreMapItemAvailable, eFunction, eTechno, parent);
        }

        /// <summary>
        /// Reloads the state machines, then asks the production function; mass production goes
        /// on through the tag, cycle, output and serial sheets.
        /// </summary>
        public Wizard getQuickStartProduction(NotifyNewCoreMapItemEventHandler evNotifyCoreMapItemAvailable, Window parent = null)
        {
            return build(Properties.Resources.UcProductionManagement_btnQuickStart_title, parent, evNotifyCoreMapItemAvailable,
                         new UcWsProductionUpdateStateMachine(parent),
                         new UcWsProductionAskFunction(parent),
                         new UcWsProductionTagInformations(parent),
                         new UcWsProductionCycleSpecific(parent),
                         new UcWsProductionOutputInformation(parent),
                         new UcWsProductionSerialInformations(parent));
        }
        #endregion

        #region Users
        /// <summary>
        /// Login and password, then the profile of the new user.
        /// </summary>
        public Wizard getUserEnrollment(Window parent = null)
        {
            return build(Properties.Resources.UcUserLogin_huperlinkCreateNewAccount, parent, null,
                         new UcWsUserGetLogin(), new UcWsUserGetInfos());
        }
        #endregion

        #region Information
        public Wizard getErrorDisplay(BaseError error, Window parent = null)
        {
            UcWsErrorOccurs errorOccurs = new UcWsErrorOccurs();
            errorOccurs.updateErrorMessage(error);
            return build(Properties.Resources.UcWsErrorOccurs_lblErrorTitle, parent, null, errorOccurs);
        }

        public Wizard getUnderConstruction(Window parent = null)
        {
            return build(Properties.Resources.UcWsUnderConstruction_lblUnderConstruction, parent, null, new UcWsUnderConstruction());
        }
        #endregion
    }
}
