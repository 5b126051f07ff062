using BraviRen.Tools;
using JalnotorCommunicationLibrary.Microservices.Communication;
using LanlaDor.Configuration;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Navigation.Pages
{
    /// <summary>
    /// Page of the micro services: the micro services found.
    /// </summary>
    public partial class UcMicroServiceManagement : UserControl, IUserControlBase, IUserTheme
    {
        public UcMicroServiceManagement(Window parent = null)
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            wTitle.setPictogram(SegeoPictogram.Processing);
            // The title has no unpin button.
            wTitle.setUnpinButtonVisible(false);

            // The list is read once, when the page is built: micro services found later only
            // appear on a new page.
            foreach (MicroserviceBase microservice in MicroserviceConnector.getInstance().get())
            {
                TextBlock tbFound = new TextBlock();
                // One line per micro service, showing its Username.
                tbFound.Text = microservice.Username;
                tbFound.Margin = new Thickness(10);
                stackMicroServices.Children.Add(tbFound);
            }

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            wTitle.setTitle(Properties.Resources.UcMicroServiceManagement_UcMicroServiceManagement_title);
            wTitle.setSubtitle(Properties.Resources.UcMicroServiceManagement_UcMicroServiceManagement_explain);
        }

        public void updateUserTheme(UserTheme theme)
        {
            // This page takes the component part of the theme, not the main part.
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
        }
    }
}
