using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Model.User;
using LanlaDor.Tools;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Dialog.WizardSheet;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Navigation.Pages
{
    /// <summary>
    /// The users of this machine (one folder each under the users folder) in a grid, filtered by
    /// name; the add button opens the enrolment wizard, the delete button removes the selected
    /// user once the administrator confirms.
    /// </summary>
    public partial class UcAdminUserManagement : UserControl, IUserControlBase, IUserTheme, IBasePage
    {
        /// <summary>
        /// Every user read from the users folder; the grid only gets a filtered list, so changing
        /// the filter never reads the folder again.
        /// </summary>
        private List<UserDisplayItem> m_lUsers = new List<UserDisplayItem>();

        public UcAdminUserManagement()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            btnAddUser.setPictogram(SegeoPictogram.AddFriend);
            btnAddUser.evCircleButtonClick += BtnAddUser_evCircleButtonClick;
            btnDelete.setPictogram(SegeoPictogram.Delete);
            btnDelete.evCircleButtonClick += BtnDelete_evCircleButtonClick;

            // Runs after InitializeComponent, because updateGrid reads tbFilter.Text.
            updatePageFromConfiguration();
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            lblTitleUsers.Text = Properties.Resources.UcAdminUserManagement_lblTitleUsers;
            tbFilter.ToolTip = Properties.Resources.UcAdminUserManagement_btnFilter_explain;
            btnAddUser.setTooltipTitle(Properties.Resources.UcAdminUserManagement_btnAddUser_title);
            btnAddUser.setTooltipExplanation(Properties.Resources.UcAdminUserManagement_btnAddUser_explain);
            btnDelete.setTooltipTitle(Properties.Resources.UcAdminUserManagement_DialogDelete_Title);
            btnDelete.setTooltipExplanation(Properties.Resources.UcAdminUserManagement_btnDelete_Explain);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            lblTitleUsers.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnAddUser.updateUserTheme(uitheme);
            btnDelete.updateUserTheme(uitheme);
        }

        /// <summary>
        /// Reads the users again from the users folder.
        /// </summary>
        public void updatePageFromConfiguration()
        {
            m_lUsers = UsersToolbox.getUsersForDisplay();
            updateGrid();
        }

        private void updateGrid()
        {
            // An empty filter matches every name, since IndexOf of an empty string returns 0.
            string strFilter = tbFilter.Text ?? string.Empty;
            // Case-insensitive substring match, e.g. "ann" matches "Joanna". A new list is built
            // on each change, so the grid always gets a fresh ItemsSource.
            gridUsers.ItemsSource = m_lUsers.Where(u => u.StrDisplayName.IndexOf(strFilter, System.StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        private void TbFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            updateGrid();
        }

        private void BtnAddUser_evCircleButtonClick(object sender)
        {
            // ShowDialog blocks until the wizard closes, so the reload below sees a user it
            // enrolled; the list is reloaded even when the wizard is cancelled.
            WizardFactory.getInstance().getUserEnrollment(Window.GetWindow(this)).ShowDialog();
            updatePageFromConfiguration();
        }

        private void BtnDelete_evCircleButtonClick(object sender)
        {
            // No selected row: no dialog and nothing deleted.
            if (!(gridUsers.SelectedItem is UserDisplayItem user))
                return;

            DialogSheet dialog = DialogFactory.getInstance().getDisplayTextLines(new List<string>() { Properties.Resources.UcAdminUserManagement_DialogDelete_Question, user.StrDisplayName }, Window.GetWindow(this));
            dialog.setTitle(Properties.Resources.UcAdminUserManagement_DialogDelete_Title);
            // ShowDialog returns a nullable bool: only an explicit true deletes; false or null
            // keep the user.
            if (true == dialog.ShowDialog())
            {
                // The user is identified by its display name.
                UsersToolbox.deleteUsers(user.StrDisplayName);
                updatePageFromConfiguration();
            }
        }
    }
}
