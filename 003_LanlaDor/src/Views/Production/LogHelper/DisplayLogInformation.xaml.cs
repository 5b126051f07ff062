/*
 * Renders one log entry as a pictogram plus a stack of "label : value" lines. update(LogBase)
 * checks the runtime type of the log and hands it to the matching private overload, which sets the
 * pictogram and adds one text line per non-empty field. The text colour of new lines comes from
 * m_uiTheme, which updateUserTheme replaces, so a theme must be applied before the lines are
 * built. Each update call adds lines to stackedInfos without clearing those already there.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LanlaDor.Configuration;
using LanlaDor.Model.Production.ProductionLog;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Production.LogHelper
{
    /// <summary>
    /// Interaction logic for DisplayLogInformation.xaml
    /// </summary>
    public partial class DisplayLogInformation : UserControl, IUserControlBase, IUserTheme
    {
        #region properties
        /// <summary>
        /// Holds the theme that getTextbloc reads when it creates new lines; lines created earlier
        /// keep the brush they were given and are not recoloured by a later theme change.
        /// </summary>
        private UITheme m_uiTheme = new UITheme();
        #endregion

        #region constructors
        public DisplayLogInformation()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region methods
        public void initializeInternalComponents()
        {
            // The constructor applies the main part of the current user theme, so m_uiTheme is set
            // before any update call builds lines.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.main);
        }

        public void localizeComponents()
        {

        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            borderStacked.BorderBrush = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            // A new UITheme is built from the argument and kept, so getTextbloc has a theme to
            // read whenever lines are added later.
            m_uiTheme = new UITheme(uitheme);
            tbPicto.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);

        }
        private TextBlock getTextbloc(string label,string value)
        {
            TextBlock ret = new TextBlock();
            ret.Margin = new Thickness(3);
            // For example, the label "Order" with the value "A12" gives the text "Order : A12".
            ret.Text = string.Format("{0} : {1}", label, value);
            ret.Foreground = BraviRen.Tools.ColorAdapter.getBrush(m_uiTheme.text_main);
            return ret;
        }
        private void update(LogUserInformations log)
        {
            tbPicto.Text = SyvoMex.Icons.SegeoPictogram.GuestUser.StrValue;
            // A field whose value is the empty string adds no line; each non-empty field adds one
            // line, in the fixed order first name, last name, login, role.
            if(!log.values[LogUserInformations.STR_FIRSTNAME].Equals(string.Empty))
            {
                stackedInfos.Children.Add(getTextbloc(Properties.Resources.DisplayUserInformation_llFirstName ,log.values[LogUserInformations.STR_FIRSTNAME]));

            }
            if (!log.values[LogUserInformations.STR_LASTNAME].Equals(string.Empty))
            {
                stackedInfos.Children.Add(getTextbloc(Properties.Resources.DisplayUserInformation_llLastName, log.values[LogUserInformations.STR_LASTNAME]));
            }
            if (!log.values[LogUserInformations.STR_LOGIN].Equals(string.Empty))
            {
                stackedInfos.Children.Add(getTextbloc(Properties.Resources.DisplayUserInformation_llLogin, log.values[LogUserInformations.STR_LOGIN]));
            }
            if (!log.values[LogUserInformations.STR_ROLE].Equals(string.Empty))
            {
                stackedInfos.Children.Add(getTextbloc(Properties.Resources.DisplayUserInformation_llRole, log.values[LogUserInformations.STR_ROLE]));
            }
        }
        private void update(LogMassProdInformations log)
        {
            // Order, customer, count, state machine and techno lines are added in this fixed
            // order, and only for non-empty values.
            tbPicto.Text = SyvoMex.Icons.SegeoPictogram.EMI.StrValue;
            if (!log.values[LogMassProdInformations.STR_CUSTOMER].Equals(string.Empty))
            {
                stackedInfos.Children.Add(getTextbloc("Customer", log.values[LogMassProdInformations.STR_CUSTOMER]));

            }
            if (!log.values[LogMassProdInformations.STR_ORDER].Equals(string.Empty))
            {
                stackedInfos.Children.Add(getTextbloc("Order", log.values[LogMassProdInformations.STR_ORDER]));
            }
            if (!log.values[LogMassProdInformations.STR_NUM_TAGS].Equals(string.Empty))
            {
                stackedInfos.Children.Add(getTextbloc("Number", log.values[LogMassProdInformations.STR_NUM_TAGS]));
            }
            if (!log.values[LogMassProdInformations.STR_TARGET_STATE_MACHINE].Equals(string.Empty))
            {
                stackedInfos.Children.Add(getTextbloc("State Machine", log.values[LogMassProdInformations.STR_TARGET_STATE_MACHINE]));
            }
            if (!log.values[LogMassProdInformations.STR_TARGET_TECHNO].Equals(string.Empty))
            {
                stackedInfos.Children.Add(getTextbloc("Techno", log.values[LogMassProdInformations.STR_TARGET_TECHNO]));
            }
        }
        public void update(LogBase log)
        {
            // The two checks are independent ifs; a log of any other type adds no lines and leaves
            // the pictogram unchanged.
            if (log is LogUserInformations)
            {
                update(log as LogUserInformations);
            }
            if (log is LogMassProdInformations)
            {
                update(log as LogMassProdInformations);
            }
        }
        #endregion
    }
}
