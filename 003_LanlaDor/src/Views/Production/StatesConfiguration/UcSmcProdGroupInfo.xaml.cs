/*
 * Lets the user attach production groups, by display name, to the state-machine step identified by
 * a key. The combo box is filled once at construction from the groups GroupInfoController returns.
 * The add button appends the selected name unless it is already present, and the delete button
 * empties the whole list. Both refresh the label, push the list to the step through
 * updateStepGroup and raise the change event. getValues and setValues exchange a Tuple tagged
 * "group" holding a new list. The last applied theme is kept for the children of stackedButtons.
 */
using System;
using System.Collections.Generic;
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Model;
using LanlaDor.Model.Production.Groups;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;
using static LanlaDor.Properties.Resources;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// Logique d'interaction pour UcSmcProdGroupInfo.xaml
    /// </summary>
    public partial class UcSmcProdGroupInfo : UserControl, IUserControlBase, IUserTheme, IProdConfiguration
    {
        /// <summary>
        /// Tag checked by setValues, so it accepts only tuples produced by getValues or built with
        /// the same tag.
        /// </summary>
        private const string KEY_GROUP = "group";
        private CircleButton btnAddGroup = new CircleButton();
        private CircleButton btnDeleteGroup = new CircleButton();
        private List<string> m_lGroup = new List<string>();
        private string m_strKey = string.Empty;
        /// <summary>
        /// Reapplied to stackedButtons children on each theme change and again whenever the step
        /// key changes.
        /// </summary>
        private UITheme m_currentTheme = new UITheme();
        #region Constructor
        /// <summary>
        /// dMCon
        /// </summary>
        public UcSmcProdGroupInfo()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region ImplementIUserComponentBase
        public void initializeInternalComponents()
        {
            //Construction des boutons de gestion des groupes

            btnDeleteGroup = new CircleButton();
            btnDeleteGroup.setPictogram(SyvoMex.Icons.SegeoPictogram.Delete);
            btnDeleteGroup.evCircleButtonClick += BtnDeleteGroup_evCircleButtonClick;
            sectionGroup.addFeatures(btnDeleteGroup);

            btnAddGroup = new CircleButton();
            btnAddGroup.setPictogram(SyvoMex.Icons.SegeoPictogram.Add);
            btnAddGroup.evCircleButtonClick += BtnAddGroup_evCircleButtonClick;
            sectionGroup.addFeatures(btnAddGroup);

            List<string> vals = new List<string>();
            foreach (GroupInfo gi in GroupInfoController.getInstance().getGroups())
            {
                vals.Add(gi.StrGroupDisplayname);
            }
            cbbTargetGroup.addValues(vals);
            // Preselects the first listed group, the value an immediate click on add would read.
            cbbTargetGroup.setSelectedIndex(0);

            //Mise a jour du theme
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            sectionGroup.setSectionName(UcSmcProdGroupInfo_sectionGroup);
            btnAddGroup.setTooltipTitle(UcSmcProdGroupInfo_btnAddGroup);
            btnAddGroup.setTooltipExplanation(UcSmcProdGroupInfo_btnAddGroup_explain);
            btnDeleteGroup.setTooltipTitle(UcSmcProdGroupInfo_btnDeleteGroup);
            btnDeleteGroup.setTooltipExplanation(UcSmcProdGroupInfo_btnDeleteGroup_explain);
            cbbTargetGroup.setDisplayLabel(UcSmcProdGroupInfo_AvailableGroups);
            lblGroup.setDisplayLabel(UcSmcProdGroupInfo_lblGroup);
        }
        #endregion
        #region IUserThemeImplementation
        /// <summary>
        /// Mise a jour du theme utilisateur
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }
        /// <summary>
        /// Mise a jour des ressources du theme utilisateur
        /// </summary>
        /// <param name="uitheme"></param>
        public void updateUserTheme(UITheme uitheme)
        {
            sectionGroup.updateUserTheme(uitheme);
            btnAddGroup.updateUserTheme(uitheme);
            btnDeleteGroup.updateUserTheme(uitheme);
            cbbTargetGroup.updateUserTheme(uitheme);
            lblGroup.updateUserTheme(uitheme);
            // Kept as a separate UITheme built from the argument, then handed to the children
            // below and in setSMStepKey.
            m_currentTheme = new UITheme(uitheme);
            if (stackedButtons.Children.Count > 0)
            {
                foreach (UIElement element in stackedButtons.Children)
                {
                    if (element is IUserTheme)
                    {
                        (element as IUserTheme).updateUserTheme(m_currentTheme);
                    }
                }
            }
        }
        #endregion
        #region InternalLogicManagement
        /// <summary>
        /// Notification de l'ajout d'un group
        /// </summary>
        /// <param name="sender"></param>
        private void BtnAddGroup_evCircleButtonClick(object sender)
        {
            // Duplicates are ignored without notification: with ["A"] and "A" selected nothing
            // happens, while selecting "B" gives ["A","B"] and the label "A,B".
            if (!m_lGroup.Contains(cbbTargetGroup.getSelectedValue()))
            {
                m_lGroup.Add(cbbTargetGroup.getSelectedValue());
                lblGroup.setValue(string.Join(",", m_lGroup));
                updateStepGroup();
                evNotifyComponentChange?.Invoke(this);
            }
        }
        /// <summary>
        /// Notification de la suppression du group
        /// </summary>
        /// <param name="sender"></param>
        private void BtnDeleteGroup_evCircleButtonClick(object sender)
        {
            // Removes all groups at once, not just the selected one, and pushes the empty list to
            // the step.
            m_lGroup.Clear();
            lblGroup.setValue(string.Empty);
            updateStepGroup();
            evNotifyComponentChange?.Invoke(this);
        }
        private void updateStepGroup()
        {
            // Only a step already registered under the key is updated; otherwise the list stays
            // only in this panel.
            if (ProductionController.getInstance().isStepKeyContained(m_strKey))
            {
                ProductionController.getInstance().getStepFromKey(m_strKey).updateGroup(m_lGroup);
            }
        }
        #endregion
        #region IUserComponentProdInformationsImplementation
        public string getSMStepKey()
        {
            return m_strKey;
        }

        public void setSMStepKey(string key)
        {
            m_strKey = key;
            // Children that take a step key receive the same key and the cached theme, keeping
            // them bound to this step.
            if (stackedButtons.Children.Count > 0)
            {
                foreach (UIElement element in stackedButtons.Children)
                {
                    if (element is IProdConfiguration)
                    {
                        (element as IProdConfiguration).setSMStepKey(key);
                    }
                    if (element is IUserTheme)
                    {
                        (element as IUserTheme).updateUserTheme(m_currentTheme);

                    }
                }
            }
        }
        #endregion
        #region InternalManagement
        /// <summary>
        /// Renvoi les valeurs
        /// </summary>
        /// <returns></returns>
        public object getValues()
        {
            // A new list is wrapped, so later edits by the caller cannot change this panel's
            // groups.
            return new Tuple<string, List<string>>(KEY_GROUP, new List<string>(m_lGroup));
        }
        /// <summary>
        /// Definit les valeurs
        /// </summary>
        /// <returns></returns>
        public void setValues(object o)
        {
            // Anything else, including a tuple with another tag, is ignored and leaves the current
            // groups in place.
            if (o != null && o is Tuple<string, List<string>>
                && (o as Tuple<string, List<string>>).Item1.Equals(KEY_GROUP))
            {
                m_lGroup = new List<string>((o as Tuple<string, List<string>>).Item2);
                // The label here joins with ", ", so setting ["A","B"] shows "A, B", and no change
                // event is raised.
                lblGroup.setValue(string.Join(", ", m_lGroup.ToArray()));
                updateStepGroup();
            }
        }

        #endregion

        public event NotifyComponentChangedEventHandler evNotifyComponentChange;
    }
}
