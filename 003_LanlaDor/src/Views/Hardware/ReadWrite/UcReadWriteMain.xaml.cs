/*
 * A WPF panel that shows a device's title and name and offers up to seven round feature buttons;
 * each click raises evPinTagConfiguration with one of the string keys declared here. The
 * constructor builds the panel in a fixed order: XAML elements first, then the buttons, then their
 * localized tooltips. The buttons are created without a parent panel; updateComponent places them,
 * choosing which ones to show from the current user's role. The two updateUserTheme overloads
 * repaint the panels and pass the theme on to every child control.
 */
using System.Windows.Controls;
using LanlaDor.Configuration;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using BraviRen.Tools;
using BraviRen.Components.Basics;
using LanlaDor.Tools;
using LanlaDor.Properties;

namespace LanlaDor.Views.Hardware.ReadWrite
{
    /// <summary>
    /// Logique d'interaction pour UcReadWriteMain.xaml
    /// </summary>
    public partial class UcReadWriteMain : UserControl, IUserControlBase, IUserTheme
    {
        #region public property
        /// <summary>
        /// Keys passed as the second argument of evPinTagConfiguration, so that a subscriber can
        /// tell which feature button was clicked; each click handler at the end of the class sends
        /// exactly one of them.
        /// </summary>
        public static readonly string KEY_CONFIGURATION_BASE_CONFIG = "BaseConfig";
        public static readonly string KEY_CONFIGURATION_RAW_CONFIG = "RawConfig";
        public static readonly string KEY_CONFIGURATION_RAW_MAPPING_CONFIG = "RawMappingConfig";
        public static readonly string KEY_CONFIGURATION_CHIP_INFOS = "ChipInfosConfig";
        public static readonly string KEY_CONFIGURATION_POWER_ON_COMPONENT = "PowerOnComponent";
        public static readonly string KEY_CONFIGURATION_TAG_LOCKER = "TagLockerConfiguration";
        public static readonly string KEY_CONFIGURATION_TAG_CUSTOM_FRAME = "TagCustomFrame";
        public static readonly string KEY_CONFIGURATION_TAG_INTELLIGENT_MODE = "TagIntelligentMode";

        #endregion

        #region private members
        private CircleButton btnFeatureRawData;
        private CircleButton btnFeatureRawMappingData;
        private CircleButton btnPowerONOffTag;
        private CircleButton btnTagLockerConfiguration;
        private CircleButton btnFeatureIntelligentMode = new CircleButton();
        private CircleButton btnFeatureCustomFrame = new CircleButton();
        private CircleButton btnFeatureConfiguration = new CircleButton();
        #endregion

        #region Public Events
        /// <summary>
        /// Raised with this control and a configuration key; the handlers use the null-conditional
        /// call, so a click with no subscriber does nothing.
        /// </summary>
        public event PinTagConfiguretionEventHandler evPinTagConfiguration;
        #endregion

        #region Constructor
        public UcReadWriteMain()
        {
            // Must run first, because the later steps use controls declared in the XAML, such as
            // wTitle and the sections.
            InitializeComponent();
            // Must come before localizeComponents: four of the button fields have no initializer,
            // so setting their tooltips before this call would throw a NullReferenceException.
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The same text goes to the title bar and to the device-name value, so both always show
        /// the same string after this call.
        /// </summary>
        public void setTitle(string _strTitle)
        {
            wTitle.setTitle(_strTitle);
            lblDeviceName.setValue(_strTitle);
        }
        public void setPictogram(SegeoPictogram _picto)
        {
            wTitle.setPictogram(_picto);
        }
        /// <summary>
        /// Builds each button with a 2-pixel margin, a pictogram and a click handler, but adds none
        /// of them to a panel; manageFeatures does that later. The buttons are created again here
        /// even where the field already has an initializer, so later calls to the field use these
        /// new instances.
        /// </summary>
        public void initializeInternalComponents()
        {
            wTitle.setUnpinButtonVisible(false);
            btnFeatureConfiguration = new CircleButton();
            btnFeatureConfiguration.Margin = new System.Windows.Thickness(2);
            btnFeatureConfiguration.setPictogram(SegeoPictogram.Settings);
            btnFeatureConfiguration.evCircleButtonClick += BtnFeatureConfiguration_evCircleButtonClick;
            btnFeatureRawData = new CircleButton();
            btnFeatureRawData.Margin = new System.Windows.Thickness(2);
            btnFeatureRawData.setPictogram(SegeoPictogram.ClipboardList);
            btnFeatureRawData.evCircleButtonClick += BtnFeatureRawData_evCircleButtonClick;
            btnFeatureRawMappingData = new CircleButton();
            btnFeatureRawMappingData.Margin = new System.Windows.Thickness(2);
            btnFeatureRawMappingData.setPictogram(SegeoPictogram.SmartcardVirtual);
            btnFeatureRawMappingData.evCircleButtonClick += BtnFeatureRawMappingData_evCircleButtonClick;
            btnPowerONOffTag = new CircleButton();
            btnPowerONOffTag.Margin = new System.Windows.Thickness(2);
            btnPowerONOffTag.setPictogram(SegeoPictogram.PowerButton);
            btnPowerONOffTag.evCircleButtonClick += BtnPowerONOffTag_evCircleButtonClick;
            btnTagLockerConfiguration = new CircleButton();
            btnTagLockerConfiguration.Margin = new System.Windows.Thickness(2);
            btnTagLockerConfiguration.setPictogram(SegeoPictogram.Permissions);
            btnTagLockerConfiguration.evCircleButtonClick += btnTagLockerConfiguration_evCircleButtonClick;
            btnFeatureCustomFrame = new CircleButton();
            btnFeatureCustomFrame.Margin = new System.Windows.Thickness(2);
            btnFeatureCustomFrame.setPictogram(SegeoPictogram.Puzzle);
            btnFeatureCustomFrame.evCircleButtonClick += BtnFeatureCustomFrame_evCircleButtonClick;
            btnFeatureIntelligentMode = new CircleButton();
            btnFeatureIntelligentMode.Margin = new System.Windows.Thickness(2);
            btnFeatureIntelligentMode.setPictogram(SegeoPictogram.Education);
            btnFeatureIntelligentMode.evCircleButtonClick += BtnFeatureIntelligentMode_evCircleButtonClick;

            // Applies the component part of the configured user theme, so the new buttons are
            // styled before they are first shown.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);

        }        


        /// <summary>
        /// Fills the section names, the device-name label and, for every button, a tooltip title
        /// and explanation from the project resources; the buttons must already exist when it runs.
        /// </summary>
        public void localizeComponents()
        {
            sectionFeatures.setSectionName(LanlaDor.Properties.Resources.UcReadWriteMain_sectionFeatures);
            sectionMainInformations.setSectionName(LanlaDor.Properties.Resources.UcReadWriteMain_sectionMainInformations);
            lblDeviceName.setDisplayLabel(LanlaDor.Properties.Resources.UcReadWriteMain_lblDeviceName);

            btnFeatureIntelligentMode.setTooltipTitle(LanlaDor.Properties.Resources.UcReadWriteMain_btnFeatureIntelligentMode);
            btnFeatureIntelligentMode.setTooltipExplanation(LanlaDor.Properties.Resources.UcReadWriteMain_btnFeatureIntelligentMode_explanation);
            btnFeatureCustomFrame.setTooltipTitle(LanlaDor.Properties.Resources.UcReadWriteMain_btnFeatureCustomFrame);
            btnFeatureCustomFrame.setTooltipExplanation(LanlaDor.Properties.Resources.UcReadWriteMain_btnFeatureCustomFrame_explanation);
            btnFeatureConfiguration.setTooltipTitle(LanlaDor.Properties.Resources.UcReadWriteMain_btnFeatureConfiguration);
            btnFeatureConfiguration.setTooltipExplanation((LanlaDor.Properties.Resources.UcReadWriteMain_btnFeatureConfiguration_explanation));
            btnFeatureRawData.setTooltipTitle(LanlaDor.Properties.Resources.UcReadWriteMain_btnFeatureRawData);
            btnFeatureRawData.setTooltipExplanation(LanlaDor.Properties.Resources.UcReadWriteMain_btnFeatureRawData_explanation);
            btnFeatureRawMappingData.setTooltipTitle(LanlaDor.Properties.Resources.UcReadWriteMain_btnFeatureRawMappingData);
            btnFeatureRawMappingData.setTooltipExplanation(LanlaDor.Properties.Resources.UcReadWriteMain_btnFeatureRawMappingData_explanation);
            btnPowerONOffTag.setTooltipTitle(LanlaDor.Properties.Resources.UcReadWriteMain_btnPowerONOffTag);
            btnPowerONOffTag.setTooltipExplanation(LanlaDor.Properties.Resources.UcReadWriteMain_btnPowerONOffTag_explanation);
            btnTagLockerConfiguration.setTooltipTitle(LanlaDor.Properties.Resources.UcReadWriteMain_btnTagLockerConfiguration);
            btnTagLockerConfiguration.setTooltipExplanation(LanlaDor.Properties.Resources.UcReadWriteMain_btnTagLockerConfiguration_explanation);

        }

        /// <summary>
        /// Uses theme.component for the panels, sections and buttons, but theme.main for the
        /// device-name label.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            gridBackground.Background = ColorAdapter.getBrush(theme.component.background);
            stackckedBackground.Background = ColorAdapter.getBrush(theme.component.background);
            // Delegates to the UITheme overload, which also styles the title and sections and
            // gives the label the component theme.
            this.updateUserTheme(theme.component);
            btnFeatureIntelligentMode.updateUserTheme(theme.component);
            btnFeatureCustomFrame.updateUserTheme(theme.component);
            btnFeatureIntelligentMode.updateUserTheme(theme.component);
            btnFeatureConfiguration.updateUserTheme(theme.component);
            btnFeatureRawData.updateUserTheme(theme.component);
            btnFeatureRawMappingData.updateUserTheme(theme.component);
            btnPowerONOffTag.updateUserTheme(theme.component);
            btnTagLockerConfiguration.updateUserTheme(theme.component);
            // Runs last, so it overrides the component theme that the overload gave the label;
            // moving it above the overload call would leave the label in the component theme.
            lblDeviceName.updateUserTheme(theme.main);
        }

        /// <summary>
        /// Paints the three background panels with the theme background, then passes the theme to
        /// the title, both sections, all seven buttons and the label.
        /// </summary>
        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            stackckedBackground.Background = ColorAdapter.getBrush(uitheme.background);
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            stackedOptions.Background = ColorAdapter.getBrush(uitheme.background);

            wTitle.updateUserTheme(uitheme);
            sectionFeatures.updateUserTheme(uitheme);
            sectionMainInformations.updateUserTheme(uitheme);
            btnFeatureIntelligentMode.updateUserTheme(uitheme);
            btnFeatureCustomFrame.updateUserTheme(uitheme);
            btnFeatureConfiguration.updateUserTheme(uitheme);
            btnFeatureRawData.updateUserTheme(uitheme);
            btnFeatureRawMappingData.updateUserTheme(uitheme);
            btnPowerONOffTag.updateUserTheme(uitheme);
            btnTagLockerConfiguration.updateUserTheme(uitheme);

            lblDeviceName.updateUserTheme(uitheme);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Rebuilds both button rows from scratch each time it is called. Clearing first matters: a
        /// WPF element can have only one parent, so adding a button that is still in a panel would
        /// throw, and skipping the clear would also duplicate buttons.
        /// </summary>
        private void manageFeatures(UserBase user)
        {
            sectionFeatures.clearFeatures();
            stackedOptions.Children.Clear();
            stackedAdditionnalOptions.Children.Clear();
            // The raw-data and raw-mapping buttons are added only for the Support and Manufacturer
            // roles; every other role sees the remaining five buttons.
            if (user.ERole.Equals(EnuUserType.Support) || user.ERole.Equals(EnuUserType.Manufacturer))
            {
                stackedAdditionnalOptions.Children.Add(btnFeatureRawData);
                stackedAdditionnalOptions.Children.Add(btnFeatureRawMappingData);
            }
            // The order of the Add calls sets the display order, so for a Support user the extra
            // row reads raw data, raw mapping, custom frame, then intelligent mode.
            stackedAdditionnalOptions.Children.Add(btnFeatureCustomFrame);
            stackedAdditionnalOptions.Children.Add(btnFeatureIntelligentMode);

            // The main row always holds the tag locker, configuration and power buttons, in that
            // order.
            stackedOptions.Children.Add(btnTagLockerConfiguration);
            stackedOptions.Children.Add(btnFeatureConfiguration);
            stackedOptions.Children.Add(btnPowerONOffTag);
         }

        /// <summary>
        /// The argument is ignored; the method always reads the current user from the configuration
        /// singleton.
        /// </summary>
        public void updateComponent(object o)
        {
            UserBase cUser = DmConfiguration.getInstance().CfgUser.CurrentUser;
            // If the current user is not valid, a newly constructed ExtendedUser is passed
            // instead, so the raw-data buttons appear only if that object's role is Support or
            // Manufacturer.
            if (DmConfiguration.getInstance().isValidUser(cUser))
                manageFeatures(cUser);
            else
                manageFeatures(new ExtendedUser());
        }
        #endregion

        #region Events
        private void BtnFeatureIntelligentMode_evCircleButtonClick(object sender)
        {
            evPinTagConfiguration?.Invoke(this, KEY_CONFIGURATION_TAG_INTELLIGENT_MODE);
        }

        private void BtnFeatureCustomFrame_evCircleButtonClick(object sender)
        {
            evPinTagConfiguration?.Invoke(this, KEY_CONFIGURATION_TAG_CUSTOM_FRAME);
        }

        private void btnTagLockerConfiguration_evCircleButtonClick(object sender)
        {
            evPinTagConfiguration?.Invoke(this, KEY_CONFIGURATION_TAG_LOCKER);
        }

        /// <summary>
        /// The power button sends the power-on component key.
        /// </summary>
        private void BtnPowerONOffTag_evCircleButtonClick(object sender)
        {
            evPinTagConfiguration?.Invoke(this, KEY_CONFIGURATION_POWER_ON_COMPONENT);
        }
        
        /// <summary>
        /// The settings button sends the base configuration key.
        /// </summary>
        private void BtnFeatureConfiguration_evCircleButtonClick(object sender)
        {
            evPinTagConfiguration?.Invoke(this, KEY_CONFIGURATION_BASE_CONFIG);
        }

        /// <summary>
        /// The raw-data and raw-mapping handlers are reached only through buttons that
        /// manageFeatures shows to Support and Manufacturer users.
        /// </summary>
        private void BtnFeatureRawData_evCircleButtonClick(object sender)
        {
            evPinTagConfiguration?.Invoke(this, KEY_CONFIGURATION_RAW_CONFIG);
        }

        private void BtnFeatureRawMappingData_evCircleButtonClick(object sender)
        {
            evPinTagConfiguration?.Invoke(this, KEY_CONFIGURATION_RAW_MAPPING_CONFIG);
        }
        #endregion

    }
}
