/*
 * Lets the user pick one of three user-action components from a combo box, shows a live instance
 * of it, and offers a collapsible configuration panel for its settings. Each selection clears both
 * grids, then creates a fresh component and a new UcConfigurablePanel bound to it. Applying the
 * panel pushes its configurables back into the component. The component sits as the first child of
 * gridDisplayComponent, where getValues, setValues and onNotifyUpdate read or write it.
 * onNotifyUpdate reports the component's type name and configurables through evObjectUpdated.
 */
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Model.Configurable;
using LanlaDor.Properties;
using LanlaDor.Views.Production.StatesController.UserActionner;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Interaction logic for UcUserActionCompoSelector.xaml
    /// </summary>
    public partial class UcUserActionCompoSelector : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        /// <summary>
        /// These strings are both the combo box items and the keys updateComponentDisplay matches
        /// on, so changing one text changes both.
        /// </summary>
        private const string KEY_AU_COMPO_IMAGE_DISPLAY = "Display Image";
        private const string KEY_AU_COMPO_SWITCH = "Switch Yes / No expected";
        private const string KEY_AU_DISPLAY_TAG_ID = "Display Tag ID";

        /// <summary>
        /// The options column starts hidden; btnCollapse flips this flag.
        /// </summary>
        private bool m_bPanelCollapsed = true;

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public UcUserActionCompoSelector()
        {
            this.InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
            cbbComponentSelect.Items.Add(KEY_AU_COMPO_IMAGE_DISPLAY);
            cbbComponentSelect.Items.Add(KEY_AU_COMPO_SWITCH);
            cbbComponentSelect.Items.Add(KEY_AU_DISPLAY_TAG_ID);
            // The index is set before the SelectionChanged handler is attached, so the initial
            // choice does not fire it. The first component is built by the explicit call below
            // instead.
            cbbComponentSelect.SelectedIndex = 0;
            cbbComponentSelect.SelectionChanged += this.CbbComponentSelect_SelectionChanged;

            this.hideOptions(m_bPanelCollapsed);
            this.updateComponentDisplay(cbbComponentSelect.SelectedItem as string);

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            tbDisplay.Text = LanlaDor.Properties.Resources.UcUserActionCompoSelector_UserExplain;

        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            tbDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }

        private void updateComponentDisplay(string key)
        {
            // Both grids are emptied, so the old component and its panel are dropped; their
            // settings are not carried over to the new choice.
            this.gridDisplayComponent.Children.Clear();
            this.gridOptions.Children.Clear();

            if(key.Equals(KEY_AU_COMPO_IMAGE_DISPLAY))
            {
                UcUserActionnerImage uuActionnerImage = new UcUserActionnerImage();
                gridDisplayComponent.Children.Add(uuActionnerImage);
            }
            else if (key.Equals(KEY_AU_COMPO_SWITCH))
            {
                UcUserActionnerSwitch uaActionSwitch = new UcUserActionnerSwitch();
                gridDisplayComponent.Children.Add(uaActionSwitch);
            }
            else if (key.Equals(KEY_AU_DISPLAY_TAG_ID))
            {
                UcUserActionDisplayTagId uuActionnerDisplayTag = new UcUserActionDisplayTagId();
                gridDisplayComponent.Children.Add(uuActionnerDisplayTag);
            }

            // A panel is added even for an unmatched key, but it is only filled and wired to
            // evApply when the shown component implements IUserAction.
            UcConfigurablePanel pnlConfigurable = new UcConfigurablePanel();

            if (this.gridDisplayComponent.Children.Count > 0 && this.gridDisplayComponent.Children[0] is IUserAction)
            {
                pnlConfigurable.update(this.gridDisplayComponent.Children[0] as IUserAction);
                pnlConfigurable.evApply += this.PnlConfigurable_evApply;

            }
            gridOptions.Children.Add(pnlConfigurable);
        }

        private void CbbComponentSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.updateComponentDisplay(cbbComponentSelect.SelectedItem as string);
        }

        private void PnlConfigurable_evApply(List<ConfigurableObject> configurables, ComponentTheme theme)
        {
            // After the configurables are updated, the component is re-themed with a newly
            // constructed UITheme rather than with the theme argument.
            if (this.gridDisplayComponent.Children[0] is IUserAction)
            {
                (this.gridDisplayComponent.Children[0] as IUserAction).updateConfigurables(configurables);
            }

            if (this.gridDisplayComponent.Children[0] is IUserTheme)
            {
                (this.gridDisplayComponent.Children[0] as IUserTheme).updateUserTheme(new UITheme());
            }
        }

        private void hideOptions(bool bHide)
        {
            if(bHide)
            {
                // A star width of 0 collapses the options column and the button offers + to expand
                // it; the 1* branch restores the column and shows -.
                GridLength newLength = new GridLength(0, GridUnitType.Star);
                this.colOptions.Width = newLength;
                this.btnCollapse.Content = "+";
            }
            else 
            {
                GridLength newLength = new GridLength(1, GridUnitType.Star);
                this.colOptions.Width = newLength;
                this.btnCollapse.Content = "-";
            }
        }

        private void btnCollapse_Click(object sender, RoutedEventArgs e)
        {
            this.m_bPanelCollapsed = !this.m_bPanelCollapsed;
            this.hideOptions(this.m_bPanelCollapsed);
        }

        public object getValues()
        {
            if (this.gridDisplayComponent.Children.Count > 0 && this.gridDisplayComponent.Children[0] is IUserAction)
            {
                return (this.gridDisplayComponent.Children[0] as IUserAction).getConfigurables();
            }
            // Returns null when no IUserAction component is shown.
            return null;
        }

        public void setValues(object values)
        {
            // Other value types are ignored; the list goes to whichever component is currently
            // displayed.
            if(values is List<ConfigurableObject>)
            {
                (this.gridDisplayComponent.Children[0] as IUserAction).updateConfigurables(values as List<ConfigurableObject>);
            }
        }

        public void onNotifyUpdate(object target) {
            if(this.gridDisplayComponent.Children.Count > 0 && this.gridDisplayComponent.Children[0] is IUserAction)
            {
                UserActionInfos userActionInfos = new UserActionInfos();
                // GetType().ToString() gives the namespace-qualified type name; for the tag-id
                // choice it ends in UcUserActionDisplayTagId.
                userActionInfos.StrUserActionComponentType = this.gridDisplayComponent.Children[0].GetType().ToString();
                userActionInfos.addConfigurables((this.gridDisplayComponent.Children[0] as IUserAction).getConfigurables());
                evObjectUpdated?.Invoke(this, userActionInfos);
            }
            else
            {
                // Listeners get null when no configurable component is shown.
                evObjectUpdated?.Invoke(this, null);
            }
        }
    }
}
