/*
 * Loads the production groups from the state machine configuration folder through the shared
 * GroupInfoController, shows each as a UcGroupDefinition in the stackedGroups panel, and writes
 * them back when Save is pressed. The panel's children are the working copy: adding, deleting one
 * and deleting all change only the panel, and nothing reaches the controller until Save collects
 * the groups from the panel with getGroups. The last applied theme is kept so that group controls
 * built by updateGui can be styled to match it.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Model.Production.Groups;
using LanlaDor.Properties;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Production.Definition;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace LanlaDor.Views.Production
{
    public partial class UcStateAndGroupsConfiguration : UserControl, IUserControlBase, IUserTheme
    {
        #region members
        /// <summary>
        /// Created in code rather than in XAML and placed in the groups section's feature area by
        /// initializeInternalComponents.
        /// </summary>
        private CircleButton btnDeleteGroups = new CircleButton();
        private CircleButton btnAddGroup = new CircleButton();
        /// <summary>
        /// Holds a copy of the last theme passed to updateUserTheme; until then it is a default
        /// UITheme.
        /// </summary>
        private UITheme m_currentTheme = new UITheme();
        #endregion

        #region construction
        /// <summary>
        /// constructor
        /// </summary>
        public UcStateAndGroupsConfiguration()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region implementation IUserControlBase
        /// <summary>
        /// this method initializes the panel children controls.
        /// </summary>
        public void initializeInternalComponents()
        {
            btnSave.setPictogram(SyvoMex.Icons.SegeoPictogram.Save);
            btnSave.evCircleButtonClick += new ClickHandler(this.BtnSave_evCircleButtonClick);

            btnAddGroup.setPictogram(SyvoMex.Icons.SegeoPictogram.Add);
            btnAddGroup.evCircleButtonClick += new ClickHandler(BtnAddGroup_evCircleButtonClick);
            sectionSmMainGroups.addFeatures(btnAddGroup);

            btnDeleteGroups.setPictogram(SyvoMex.Icons.SegeoPictogram.Delete);
            btnDeleteGroups.evCircleButtonClick += new ClickHandler(BtnDeleteGroups_evCircleButtonClick);
            sectionSmMainGroups.addFeatures(btnDeleteGroups);

            // Loads from the same configuration folder that the Save handler writes to.
            GroupInfoController.getInstance().open(DmConfiguration.getInstance().CfgProduction.StrConfigurationStateMachineFolder);
            // Runs before updateUserTheme, so the groups are first built with the default
            // m_currentTheme and then restyled by the child loop in updateUserTheme.
            updateGui(GroupInfoController.getInstance().getGroups());
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);            
        }

        /// <summary>
        /// this method localizes the control's resources
        /// </summary>
        public void localizeComponents()
        {
            lblTitleStateAndGroups.Content = Properties.Resources.lblTitleStateAndGroups_lblTitleStateAndGroups;

            btnSave.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnSave_title);
            btnSave.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnSave_explain);
            btnAddGroup.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnAddGroup_title);
            btnAddGroup.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnAddGroup_explanation);
            btnDeleteGroups.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnDeleteGroups_title);
            btnDeleteGroups.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnDeleteGroups_explanation);

            sectionSmMainGroups.SectionTitle = Properties.Resources.UcStateMachineConfiguration_SectionGroups;
        }        
        #endregion

        #region implementation IUserTheme
        public void updateUserTheme(UserTheme theme)
        {
            // Only the main part of the user theme is applied to this control.
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // user control
            lblTitleStateAndGroups.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            // buttons            
            btnSave.updateUserTheme(uitheme);
            btnAddGroup.updateUserTheme(uitheme);
            btnDeleteGroups.updateUserTheme(uitheme);
            sectionSmMainGroups.updateUserTheme(uitheme);

            // Stored as a copy so that later updateGui calls style new group controls with this
            // theme.
            m_currentTheme = new UITheme(uitheme);

            if (stackedGroups.Children.Count > 0)
            {                
                foreach (UIElement element in stackedGroups.Children)
                {
                    // Only children that implement IUserTheme are restyled; any other element is
                    // left as it is.
                    if (element is IUserTheme)
                    {
                        (element as IUserTheme).updateUserTheme(uitheme);
                    }
                }
            }
        }
        #endregion

        #region private methods
        
        /// <summary>
        /// Replaces the panel content completely; each group gets the deletion handler, its data
        /// and the stored theme.
        /// </summary>
        private void updateGui(List<GroupInfo> groups)
        {            
            // clear the content
            stackedGroups.Children.Clear();
            // iterate over the group collection
            foreach (GroupInfo groupItem in groups)
            {
                UcGroupDefinition group = new UcGroupDefinition();
                // Without this subscription, a group's own delete request would not remove it from
                // the panel.
                group.evNotifyDeletion += Groups_evNotifyDeletion;
                group.setGroupInfo(groupItem);
                group.HorizontalAlignment = HorizontalAlignment.Stretch;
                group.VerticalAlignment = VerticalAlignment.Stretch;
                
                group.updateUserTheme(m_currentTheme); 
                // add to the display area
                stackedGroups.Children.Add(group);
            }
        }
        
        // iterates over the group gui representation and collects the data being represented
        public List<GroupInfo> getGroups()
        {
            // Order follows the panel order; an empty panel gives an empty list.
            List<GroupInfo> groups = new List<GroupInfo>();
            foreach (UIElement stateMachieElement in stackedGroups.Children)
            {
                if (stateMachieElement is UcGroupDefinition)
                {                    
                    groups.Add((stateMachieElement as UcGroupDefinition).getGroupInfo());
                }
            }
            return groups;
        }

        #endregion

        #region gui events

        private void BtnAddGroup_evCircleButtonClick(object sender)
        {
            // The dialog starts with an empty name and display name and reports its result to
            // GroupNameAdd_NotifyObjectUpdated; ShowDialog blocks until it is closed.
            Window window = 
                DialogFactory.getInstance().getGroupName(GroupNameAdd_NotifyObjectUpdated, string.Empty, string.Empty, null);
            window.ShowDialog();
        }
        
        private void BtnSave_evCircleButtonClick(object sender)
        {            
            // setGroups must come before save, because save writes whatever the controller holds
            // at that moment.
            GroupInfoController.getInstance().setGroups(getGroups());                
            GroupInfoController.getInstance().save(DmConfiguration.getInstance().CfgProduction.StrConfigurationStateMachineFolder);
        }
                
        private void BtnDeleteGroups_evCircleButtonClick(object sender)
        {
            // Removes every group from the panel only; the saved data stays unchanged until Save
            // is pressed.
            stackedGroups.Children.Clear();
        }

        private void GroupNameAdd_NotifyObjectUpdated(object sender, object target)
        {
            // Any dialog result that is not a GroupInfo is ignored.
            if (target is GroupInfo)
            {
                UcGroupDefinition group = new UcGroupDefinition();
                group.evNotifyDeletion += Groups_evNotifyDeletion;
                GroupInfo gii = (target as GroupInfo);
                // The new control gets only a title from the group name and a subtitle from the
                // display name; the title is later used to find it on deletion.
                group.setTitle(gii.StrGroupName);
                group.setSubTitle(gii.StrGroupDisplayname);
                group.HorizontalAlignment = HorizontalAlignment.Stretch;
                group.VerticalAlignment = VerticalAlignment.Stretch;

                stackedGroups.Children.Add(group);
            }
        }

        /// <summary>
        /// Finds the first child whose title equals groupName. The removal happens after the loop,
        /// because changing the children collection while a foreach runs over it would throw. For
        /// example, if groups titled "A" sit at indexes 1 and 3, only index 1 is removed.
        /// </summary>
        private void Groups_evNotifyDeletion(object sender, string groupName)
        {
            // iterate all children
            int indexProcess = -1;
            int index = 0;
            foreach (UIElement element in stackedGroups.Children)
            {
                if ((element is UcGroupDefinition) && 
                    ((element as UcGroupDefinition).getTitle().Equals(groupName)))
                {
                    indexProcess = index;
                    break;
                }
                index++;
            }
            // When no title matches, the panel is left unchanged.
            if (-1 != indexProcess)
            {
                // delete the group
                stackedGroups.Children.RemoveAt(indexProcess);
            }
        }
        #endregion
    }
}
