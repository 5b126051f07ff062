/*
 * Lets the user edit a list of configurables and publish them together with a theme choice.
 * `update` asks an `IUserAction` for its configurables and builds one editing control per item
 * through `ConfigurableFactory`. Apply, triggered by the button, reads every child back through
 * the same factory in display order. It then raises `evApply` with that list and the
 * `ComponentTheme` from `getTheme`.
 */
using LanlaDor.Configuration;
using BraviRen.Tools;
using LanlaDor.Model.Configurable;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Collections.Generic;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.StatesController.UserActionner
{
    /// <summary>
    /// Logique d'interaction pour UcConfigurablePanel.xaml
    /// </summary>
    public partial class UcConfigurablePanel : UserControl, IUserControlBase, IUserTheme
    {
        public UcConfigurablePanel()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #region IUserControlBase
        public void initializeInternalComponents()
        {
            // Clicking Apply runs `apply`, which raises `evApply`.
            btnApply.evClick += new BraviRen.Components.Basics.ClickHandler(BtnApply_evClick);

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            tbParameters.Text = Properties.Resources.UcConfigurablePanel_tbParameters;
            swComponentTheme.setDisplayLabel(Properties.Resources.UcConfigurablePanel_UcConfigurablePanel);

            // The button text is a fixed literal, not a localized resource.
            btnApply.setButtonText("Apply");
        }
        #endregion

        #region IUserTheme
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            tbParameters.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            swComponentTheme.updateUserTheme(uitheme);
            btnApply.updateUserTheme(uitheme);

            this.rectSep01.Fill = ColorAdapter.getBrush(uitheme.text_main);
            this.rectSep02.Fill = ColorAdapter.getBrush(uitheme.text_main);

        }
        #endregion

        #region IUserActionner
        /// <summary>
        /// Clears the previous editors so that the panel reflects only the given action's
        /// configurables, in their original order.
        /// </summary>
        public void update(IUserAction control)
        {
            stackedConfigurable.Children.Clear();
            foreach (var configurable in control.getConfigurables())
            {
                var cc = ConfigurableFactory.getInstance().getControl(configurable);

                stackedConfigurable.Children.Add(cc);
            }
        }
        #endregion

        #region Handler
        public event ApplyConfigurableEventHandler? evApply;
        #endregion

        /// <summary>
        /// Starts from a default `ComponentTheme`. When the switch is off, it swaps
        /// `BackgroundBluetoothHardware` with `ForegroundTextHardware`, giving the inverted colour
        /// pair; with the switch on the defaults are returned.
        /// </summary>
        public ComponentTheme getTheme()
        {
            var theme = new ComponentTheme();

            if(!swComponentTheme.getSwitchState())
            {
                var bg = theme.BackgroundBluetoothHardware;
                theme.BackgroundBluetoothHardware = theme.ForegroundTextHardware;
                theme.ForegroundTextHardware = bg;
            }
            return theme;
        }

        public void apply()
        {
            var lcfg = new List<ConfigurableObject>();

            // Every child is passed to the factory, so the list order matches the editor order
            // built in `update`.
            foreach (var elem in stackedConfigurable.Children)
            {
                lcfg.Add(ConfigurableFactory.getInstance().getObject(elem));
            }

            // With no subscriber the collected values are simply dropped.
            evApply?.Invoke(lcfg, getTheme());
        }

        private void BtnApply_evClick(object sender)
        {
            apply();
        }

    }
}
