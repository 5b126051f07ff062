/*
 * Dialog sheet that shows a question text and carries one caller-supplied object through
 * unchanged: setValues stores it, getValues returns it and onNotifyUpdate passes it to
 * evObjectUpdated listeners.
 */
using BraviRen.Tools;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Interaction logic for UcAskQuestion.xaml
    /// </summary>
    public partial class UcAskQuestion : UserControl, IUserTheme, IDialogInterface
    {
        /// <summary>
        /// Opaque payload of any type; nothing here reads into or changes it, and it is null until
        /// setValues is called.
        /// </summary>
        private Object assotiatedObject;

        public event NotifyObjectUpdatedEventHandler? evObjectUpdated;


        public UcAskQuestion()
        {
            InitializeComponent();
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public object getValues()
        {
            return assotiatedObject; ;
        }

        public void setValues(object values)
        {
            assotiatedObject = values;
           
        }

        public void onNotifyUpdate(object target)
        {
            // The target argument is ignored; listeners receive the stored object.
            evObjectUpdated?.Invoke(this, assotiatedObject);
        }

        #region PUBLIC

        public void setQuestion(string question)
        {
            tbQuestion.Text = question;
        }

        #endregion

        #region INTERFACE

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }


        public void updateUserTheme(UITheme uitheme)
        {
            tbQuestion.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }

        #endregion
    }
}
