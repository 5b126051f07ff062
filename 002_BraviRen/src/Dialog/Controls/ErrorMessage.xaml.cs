/*
 * Shows an error text in a user control whose text colour comes from the theme's level_error
 * entry. The constructor applies a default UserTheme, and later theme updates pass through the
 * UserTheme overload into the UITheme one.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using BraviRen.Configuration;
using BraviRen.Components.Basics;
using BraviRen.Model;

using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using BraviRen.Tools;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames;


using Microsoft.Win32;
using System.Drawing.Imaging;
using BraviRen.Dialog;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Logique d'interaction pour ErrorMessage.xaml
    /// </summary>
    public partial class ErrorMessage : UserControl, IUserTheme
    {
        public ErrorMessage()
        {
            InitializeComponent();
            this.updateUserTheme(new UserTheme());
        }

        public void updateUserTheme(UserTheme theme)
        {
            // A null theme falls back to the main palette of a freshly built default UserTheme.
            this.updateUserTheme(theme != null ? theme.main : new UserTheme().main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            errotText.Foreground = ColorAdapter.getBrush(uitheme.level_error);
        }

        public void setErrorMessage(String message)
        {
            errotText.Text = message;
        }
    }
}
