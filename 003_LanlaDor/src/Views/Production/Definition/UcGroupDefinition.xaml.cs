/*
 * Displays one production group as a card showing its name and display name, with edit and delete
 * buttons. The constructor builds the XAML controls, wires the buttons and applies the configured
 * theme, then fills the texts from resources, so the subtitle starts as a localized placeholder.
 * Group data lives only in the two text blocks: setGroupInfo writes them, getGroupInfo reads them
 * back, and the edit dialog's callback overwrites them. Deletion is left to the owner, since the
 * delete button only raises evNotifyDeletion with the current name.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Model.Production.Groups;
using SyvoMex;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows.Controls;
using LanlaDor.Views.Dialog.DialogSheet;

namespace LanlaDor.Views.Production.Definition
{
    /// <summary>
    /// Logique d'interaction pour UcGroupDefinition.xaml
    /// </summary>
    public partial class UcGroupDefinition : UserControl,IUserControlBase,IUserTheme
    {
        /// <summary>
        /// Raised with this control and its current title when the delete button is clicked; with
        /// no subscriber the click does nothing.
        /// </summary>
        public event NotifyDeletion? evNotifyDeletion;


        public UcGroupDefinition()
        {
            // Must run first, because the named controls used by the next two calls exist only
            // after the XAML is loaded.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            btnEdit.setPictogram(SegeoPictogram.Edit);
            btnEdit.evCircleButtonClick += BtnEdit_evCircleButtonClick;
            btnDelete.setPictogram(SegeoPictogram.Delete);
            btnDelete.evCircleButtonClick += BtnDelete_evCircleButtonClick;
            // Applies the theme stored in the user configuration at creation; later changes arrive
            // through updateUserTheme.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            // Sets the subtitle to the placeholder text that the edit handler later compares
            // against.
            tbSubTitleGroup.Text = LanlaDor.Properties.Resources.UcGroupDefinition_UcGroupDefinition;
            btnEdit.setTooltipTitle(LanlaDor.Properties.Resources.UcGroupDefinition_btnEdit_title);
            btnEdit.setTooltipExplanation(LanlaDor.Properties.Resources.UcGroupDefinition_btnEdit_explain);

            btnDelete.setTooltipTitle(LanlaDor.Properties.Resources.UcGroupDefinition_btnDelete_title);
            btnDelete.setTooltipExplanation(LanlaDor.Properties.Resources.UcGroupDefinition_btnDelete_explain);
        }

        /// <summary>
        /// Update user-interface theme
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridBorder.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
            gridBorder.Background = ColorAdapter.getBrush(uitheme.background);
            tbTitleGroup.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbSubTitleGroup.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnEdit.updateUserTheme(uitheme);
            btnDelete.updateUserTheme(uitheme);
        }

        public void setTitle(string? title)
        {
            tbTitleGroup.Text = title;
        }

        public void setSubTitle(string? userSubtitleDisplay)
        {
            tbSubTitleGroup.Text = userSubtitleDisplay;
        }

        public string? getTitle()
        {
            return tbTitleGroup.Text;
        }

        public GroupInfo getGroupInfo()
        {
            // Reads the displayed texts, so an untouched subtitle yields the localized placeholder
            // as the display name.
            return new GroupInfo()
            {
                StrGroupName = tbTitleGroup.Text,
                StrGroupDisplayname = tbSubTitleGroup.Text,
            };
        }

        public void setGroupInfo(GroupInfo gi)
        {
            setTitle(gi.StrGroupName);
            setSubTitle(gi.StrGroupDisplayname);
        }

        private void BtnEdit_evCircleButtonClick(object sender)
        {
            string userdisplayed = string.Empty;

            // Passes an empty display name while the subtitle still shows the placeholder, so the
            // dialog does not present it as a user value.
            if (!tbSubTitleGroup.Text.Equals(LanlaDor.Properties.Resources.UcGroupDefinition_UcGroupDefinition))
                userdisplayed = tbSubTitleGroup.Text;

            // Opens the dialog modally, and edited values come back through
            // GroupNameEdited_NotifyObjectUpdated.
            DialogFactory.getInstance().getGroupName(GroupNameEdited_NotifyObjectUpdated, this.tbTitleGroup.Text, userdisplayed, null).ShowDialog();
        }

        private void BtnDelete_evCircleButtonClick(object sender)
        {
            evNotifyDeletion?.Invoke(this,tbTitleGroup.Text);
        }

 
        private void GroupNameEdited_NotifyObjectUpdated(object sender, object target)
        {
            // A plain string changes only the name, a GroupInfo replaces both texts, and any other
            // target is ignored.
            if (target is string)
            {
                tbTitleGroup.Text = target as string;
            }
            else if(target is GroupInfo)
            {
                tbTitleGroup.Text = (target as GroupInfo).StrGroupName;
                tbSubTitleGroup.Text = (target as GroupInfo).StrGroupDisplayname;
            }
        }

    }
}
