using BraviRen.Tools;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Navigation.Components
{
    /// <summary>
    /// A search box above a displayed component; the typed text filters the component when it is
    /// a search box user control.
    /// </summary>
    public partial class UcSearchForDisplayGrid : UserControl, IUserTheme
    {
        public UcSearchForDisplayGrid()
        {
            InitializeComponent();
            tbSearch.TextChanged += TbSearch_TextChanged;
            // This runs before any component is added. A component added later is not themed until
            // the next theme update.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// Only one component is displayed; adding another replaces it.
        /// </summary>
        public void addComponent(UserControl control)
        {
            // Cleared first so that the grid only ever holds one component.
            gridDisplay.Children.Clear();
            // Stretched so that the component fills the area under the search box.
            control.HorizontalAlignment = HorizontalAlignment.Stretch;
            control.VerticalAlignment = VerticalAlignment.Stretch;
            gridDisplay.Children.Add(control);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            tbSearch.Foreground = ColorAdapter.getBrush(uitheme.text_input);
            tbSearch.Background = ColorAdapter.getBrush(uitheme.background);
            // Only children that implement IUserTheme follow the theme.
            foreach (UIElement element in gridDisplay.Children)
            {
                if (element is IUserTheme)
                {
                    (element as IUserTheme).updateUserTheme(uitheme);
                }
            }
        }

        private void TbSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The whole text is forwarded on every change. Components that are not search boxes
            // are left unfiltered.
            foreach (UIElement element in gridDisplay.Children)
            {
                if (element is ISearchBoxUserControl)
                {
                    (element as ISearchBoxUserControl).updateFilter(tbSearch.Text);
                }
            }
        }
    }
}
