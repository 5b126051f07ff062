/*
 * A thin menu divider whose grid background and rectangle fill both take the theme's main text
 * brush. That brush is applied at construction from a new UserTheme and again whenever
 * updateUserTheme is called.
 */
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Tools;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Logique d'interaction pour LeftMenuSeparator.xaml
    /// </summary>
    public partial class LeftMenuSeparator : UserControl, IUserTheme
    {
        public LeftMenuSeparator()
        {
            InitializeComponent();
            this.updateUserTheme(new UserTheme().menu);
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the menu part of the full theme is used.
            this.updateUserTheme(theme.menu);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.gridMain.Background = uitheme.text_main.getBrush();
            this.rectSep.Fill = uitheme.text_main.getBrush();
        }
    }
}
