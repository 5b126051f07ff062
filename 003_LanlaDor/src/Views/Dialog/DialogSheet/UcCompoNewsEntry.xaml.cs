/*
 * Displays one news entry as a text block colored with the main text color of the theme stored in
 * the user configuration when the control is built; setNewsEntry replaces its text. A second text
 * block, tbPatch, is themed the same way but not written here.
 */
using BraviRen.Tools;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Interaction logic for UcCompoNewsEntry.xaml
    /// </summary>
    public partial class UcCompoNewsEntry : UserControl, IUserControlBase, IUserTheme
    {
        public UcCompoNewsEntry()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }


        public void initializeInternalComponents()
        {
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {

        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// Both text blocks take the same main text color; no other color of the theme is applied.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            this.tbPatch.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.tbNewsEntryText.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }


        #region PUBLIC

        public void setNewsEntry(string text) 
        {
            this.tbNewsEntryText.Text = text;
        }

        #endregion
    }
}
