/*
 * Collects the customer name, order number and tag count for a mass-production run as one step of
 * a wizard, and on confirmation turns them into a configured MassProduction. start seeds the
 * shared production object from a user, a mapping or an existing production. Editing either the
 * customer or the order number rebuilds both suggested output file names. The start button first
 * validates the inputs, then copies them and the file names into the production, points the
 * production, tag-ID and time-statistics loggers at files in the production folder, and finally
 * raises evFinish with a mapping aimed at the production function.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Production;
using LanlaDor.Model;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    public partial class UcWsProductionSerialInformations : UserControl, IWizardBase
    {
        #region Constructor(s)
        public UcWsProductionSerialInformations ( Window parent = null )
        {
            InitializeComponent();

            initializeInternalComponents();
            localizeComponents();

            m_owner = parent;
        }
        #endregion

        #region Private fields
        private Window m_owner;
        /// <summary>
        /// Accepts one or more ASCII letters, digits, hyphens, dots, underscores or whitespace
        /// characters; customer and order values feed straight into file names, and an empty string
        /// fails the match.
        /// </summary>
        private Regex regValid = new Regex("^[a-zA-Z0-9\\-\\._\\s]+$");
        #endregion

        #region Public methods

        /// <summary>
        /// Returns the same production instance that the start button fills in, so callers reading
        /// it before a valid click get only what start supplied.
        /// </summary>
        public object getResult ()
        {
            return production;
        }

        /// <summary>
        /// Each type check stands alone rather than as an else chain, and null input is ignored. A
        /// later MassProduction or mapping replaces the whole production instance, so a user set by
        /// an earlier call does not survive unless the source object holds one.
        /// </summary>
        public void start ( Object o )
        {
            if (o == null) { return; }

            if (o is UserBase)
            {
                production.User = o as UserBase;
            }
            if (o is ExtendedUser)
            {
                production.User = o as UserBase;
            }

            if (o is WizardStepByStepMapping)
            {
                WizardStepByStepMapping info = o as WizardStepByStepMapping;

                // A mapping whose MappingObject is not a MassProduction leaves the current
                // production untouched.
                if (info.MappingObject is MassProduction)
                {
                    production = new MassProduction(info.MappingObject as MassProduction);
                }
            }

            if (o is MassProduction)
            {
                production = new MassProduction(o as MassProduction);
            }
        }

        public void release ()
        {

        }

        #region Interfaces IWizardStep
        /// <summary>
        /// Runs from the constructor before the parent window is stored.
        /// </summary>
        public void initializeInternalComponents ()
        {
            btnStartProduction.evClick += BtnStartProduction_evClick;

            // Both output names are derived from customer and order input and are shown read-only,
            // so the user cannot give them diverging values.
            ltbOutputFilename.setEnable(false);

            // The prefix is taken once here, so every file name built while this control lives
            // shares the same date prefix.
            m_strFilePrefix = DateTools.getFormattedDatePrefix();

            ltbOutputTagFile.setEnable(false);

            ltbCustomer.evTextChanged += LtbCustomer_evTextChanged;
            // Both text boxes share one handler, so a change to either refreshes both output file
            // names.
            ltbOrderNumber.evTextChanged += LtbCustomer_evTextChanged;

            // Clears any subscribers on these three events; evFinish is not reset here and is the
            // only event this control raises.
            evCancellation = null;
            evNextStep = null;
            evPreviousStep = null;

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents ()
        {
            lblCommandInformations.Content = Properties.Resources.UcWsProductionSerialInformations_CommandInfos;
            tbUserSeralInformations.Text = Properties.Resources.UcWsProductionSerialInformations_tbUserSeralInformations;
            tbLoggerInformations.Text = Properties.Resources.UcWsProductionSerialInformations_tbLoggerInformations;

            ltbCustomer.setDisplayLabel(Properties.Resources.UcWsProductionSerialInformations_ltbCustomer);
            ltbOrderNumber.setDisplayLabel(Properties.Resources.UcWsProductionSerialInformations_ltbOrderNumber);
            ltbNumberTag.setDisplayLabel(Properties.Resources.UcWsProductionSerialInformations_ltbNumberTag);

            ltbOutputFilename.setDisplayLabel(Properties.Resources.UcWsProductionSerialInformations_ltbOutputFilename);
            ltbOutputTagFile.setDisplayLabel(Properties.Resources.UcWsProductionSerialInformations_ltbOutputTagFile);

            btnStartProduction.setButtonText(Properties.Resources.UcWsProductionSerialInformations_btnStartProduction);
        }

        /// <summary>
        /// Uses only the main part of the user theme.
        /// </summary>
        public void updateUserTheme ( UserTheme theme ) => updateUserTheme(theme.main);

        public void updateUserTheme ( UITheme uitheme )
        {
            // All text, labels and separators take the main text colour; only the error label uses
            // the error-level colour.
            lblCommandInformations.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbUserSeralInformations.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbLoggerInformations.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            rectSepTitle.Fill = ColorAdapter.getBrush(uitheme.text_main);
            rectSepLogInfos.Fill = ColorAdapter.getBrush(uitheme.text_main);

            ltbCustomer.updateUserTheme(uitheme);
            ltbOrderNumber.updateUserTheme(uitheme);
            ltbNumberTag.updateUserTheme(uitheme);
            ltbOutputFilename.updateUserTheme(uitheme);
            ltbOutputTagFile.updateUserTheme(uitheme);

            lblError.Foreground = ColorAdapter.getBrush(uitheme.level_error);

            btnStartProduction.updateUserTheme(uitheme);
        }

        /// <summary>
        /// Starts from a copy of the production's current informations. If the tag count does not
        /// parse, the copied value stays, so this relies on checkInformationsValidity having run
        /// first for a guaranteed count.
        /// </summary>
        public MassProductionInformations getInformations ()
        {
            MassProductionInformations mpi = new MassProductionInformations(production.Informations);

            mpi.StrCustomerName = ltbCustomer.getValue();
            mpi.StrOrderNumber = ltbOrderNumber.getValue();
            UInt32 uiNumberTag = 0u;

            if (UInt32.TryParse(ltbNumberTag.getValue(), out uiNumberTag))
            {
                mpi.UiNumberTagToProduce = uiNumberTag;
            }

            return mpi;
        }

        /// <summary>
        /// Checks fields in a fixed order and stops at the first failure, showing only that message
        /// in lblError. The label is made visible on failure but is never hidden here, so an old
        /// message stays shown after a later success.
        /// </summary>
        private Boolean checkInformationsValidity ()
        {
            if (ltbCustomer.getValue().Equals(String.Empty))
            {
                String strError = $"\"{Properties.Resources.UcWsProductionSerialInformations_ltbCustomer}\" {Properties.Resources.UcWsProductionSerialInformations_error_generic}";
                lblError.Content = strError;
                lblError.Visibility = Visibility.Visible;
                return false;
            }

            // For example "Acme Ltd." passes, while "Acme/Ltd" fails because the slash is outside
            // the allowed set.
            if (!regValid.Match(ltbCustomer.getValue()).Success)
            {
                String strError = $"\"{Properties.Resources.UcWsProductionSerialInformations_ltbCustomer}\" {Properties.Resources.UcWsProductionSerialInformations_error_characters}";
                lblError.Content = strError;
                lblError.Visibility = Visibility.Visible;
                return false;
            }

            if (ltbOrderNumber.getValue().Equals(String.Empty))
            {
                String strError = $"\"{Properties.Resources.UcWsProductionSerialInformations_ltbOrderNumber}\" {Properties.Resources.UcWsProductionSerialInformations_error_generic}";
                lblError.Content = strError;
                lblError.Visibility = Visibility.Visible;
                return false;
            }

            if (!regValid.Match(ltbOrderNumber.getValue()).Success)
            {
                String strError = $"\"{Properties.Resources.UcWsProductionSerialInformations_ltbOrderNumber}\" {Properties.Resources.UcWsProductionSerialInformations_error_characters}";
                lblError.Content = strError;
                lblError.Visibility = Visibility.Visible;
                return false;
            }

            UInt32 uiNumberTag = 0u;

            // A negative or non-numeric entry such as "-3" or "abc" fails parsing and gets this
            // message rather than the positive-number one.
            if (!UInt32.TryParse(ltbNumberTag.getValue(), out uiNumberTag))
            {
                lblError.Content = Properties.Resources.UcWsProductionSerialInformations_error_ltbNumberTag;
                lblError.Visibility = Visibility.Visible;
                return false;
            }

            // For an unsigned value this only catches zero.
            if (uiNumberTag <= 0u)
            {
                lblError.Content = Properties.Resources.UcWsProductionSerialInformations_error_ltbNumberTag_Positive;
                lblError.Visibility = Visibility.Visible;
                return false;
            }

            // Accepted counts are 1 to 100 inclusive; for example "150" parses but is rejected
            // here.
            if(uiNumberTag > 100u)
            {
                lblError.Content = Properties.Resources.UcWsProductionSerialInformations_error_ltbNumberTag_TooMuch;
                lblError.Visibility = Visibility.Visible;
                return false;
            }

            // When virtual MAC addresses are in use, the controller must confirm it has enough of
            // them for the requested tag count before production may start.
            if(ProductionController.getInstance().getVirtualMacAddressUse())
            {
                if (ProductionController.getInstance().checkTagVirtualMacAddressNumber(uiNumberTag) == false)
                {
                    lblError.Content = Properties.Resources.UcWsProductionSerialInformations_error_NotEnoughVitualMacAddress;
                    lblError.Visibility = Visibility.Visible;
                    return false;
                }
            }

            return true;
        }

        #endregion

        #endregion

        #region Event declaration / Handlers

        public event CancellationEventHandler evCancellation;
        public event NextStepAskedEventHandler evNextStep;
        public event PreviousStepAskedEventHandler evPreviousStep;
        public event FinishWizardAskedEventhandler evFinish;


        #endregion

        #region Utils

        private String m_strFilePrefix = String.Empty;

        private void LtbCustomer_evTextChanged ( object sender, TextChangedEventArgs e )
        {
            // With a prefix P, customer "Acme" and order "42", this gives P + "Acme_42". The tag
            // file uses the same name behind the tag-ID logger's prefix.
            String strFilename = m_strFilePrefix + ltbCustomer.getValue() + "_" + ltbOrderNumber.getValue();
            ltbOutputFilename.setValue(strFilename);
            ltbOutputTagFile.setValue($"{ProductionTagIDLogger.STR_TAG_ID_FILE_PREFIX}{strFilename}");
        }

        /// <summary>
        /// Shared by start, getResult and the click handler; replaced, not mutated, when start
        /// receives a production or mapping.
        /// </summary>
        private MassProduction production = new MassProduction();

        /// <summary>
        /// Nothing is changed if validation fails, so an invalid click leaves the production and
        /// loggers as they were.
        /// </summary>
        private void BtnStartProduction_evClick ( object sender )
        {
            if (checkInformationsValidity())
            {
                production.Informations = getInformations();
                // The start time is taken on the click, after validation, not when the wizard step
                // opened.
                production.DtStartMassProduction = DateTime.Now;
                production.StrOutputFilename = ltbOutputFilename.getValue();
                production.StrOutputTagIdsFilename = ltbOutputTagFile.getValue();
                // The statistics file reuses the output file name behind the time-statistics
                // prefix, so all three files for one run share the customer and order part.
                production.StrOutputStatisticsFilename = $"{ProductionTimeStatistics.STR_TIME_STAT_FILE_PREFIX}{ltbOutputFilename.getValue()}";

                WizardStepByStepMapping wsbsm = new WizardStepByStepMapping();
                wsbsm.EnuTargetFunction = EnuGuiAllowedFunction.Production;
                wsbsm.MappingObject = production;

                
                //将时间和批量产品内容记录在日志文件中
                String strLogFilenameProduction = DmConfiguration.getInstance().StrProductionFolder + production.StrOutputFilename;
                // Events are cleared before the new path is set, so the user and informations
                // entries begin the log for this run instead of following an earlier run's events.
                ProductionLogger.getInstance().clearLogEvents();
                ProductionLogger.getInstance().setLogfilePath(strLogFilenameProduction);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.get(production.User));
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.get(production.Informations));


                //配置生产控制器
                ProductionController.getInstance().User = new UserBase(production.User);

                
                //将生产的标签ID记录于此
                String strLogFilenameTagId = DmConfiguration.getInstance().StrProductionFolder + production.StrOutputTagIdsFilename;
                // Tag IDs from a previous run are cleared before the logger points at the new
                // file.
                ProductionTagIDLogger.getInstance().clearTagId();
                ProductionTagIDLogger.getInstance().setLogfilePath(strLogFilenameTagId);


                //将生产信息记录于此
                String strLogFilenameTimeStat = DmConfiguration.getInstance().StrProductionFolder + production.StrOutputStatisticsFilename;
                ProductionTimeStatistics.getInstance().setLogfilePath(strLogFilenameTimeStat);


                // Raised last so that subscribers receive the production only after every logger
                // and the controller user are configured.
                if (evFinish != null) { evFinish(this, wsbsm); }
            }
            
        }
        #endregion
    }
}
