/*
 * Actionner that shows a tag ID string. It has no configurables, accepts only strings through
 * `set`, and returns the displayed text from `get`, matching `getResultType`. Each update of the
 * ID is also written to the production log as an Info event.
 */
using LanlaDor.Controller.Production;
using LanlaDor.Configuration;
using LanlaDor.Model.Configurable;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.StatesController.UserActionner
{
    /// <summary>
    /// Logique d'interaction pour UcUserActionDisplayTagId.xaml
    /// </summary>
    public partial class UcUserActionDisplayTagId : UserControl, IUserAction, IUserTheme
    {
        public UcUserActionDisplayTagId()
        {
            InitializeComponent();
            // Styled from the user configuration at creation; a later `updateUserTheme` call from
            // the host can restyle it.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        #region IUserAction
        public object get()
        {
            return tbDisplayTagId.Text;
        }

        public List<ConfigurableObject> getConfigurables()
        {
            // Returns a new empty list on each call, so callers build no editors for this
            // actionner.
            return new List<ConfigurableObject>();
        }

        public Type getResultType()
        {
            return typeof(string);
        }

        public void set(object o) 
        {
            // Non-string values, including null, leave the displayed ID unchanged.
            if (o is string)
            {
                updateTagId(o as string);
            }
        }

        public void updateConfigurables(List<ConfigurableObject> configurables)
        {
            // Nothing to do
        }
        #endregion

        public void updateTagId(string input)
        {
            tbDisplayTagId.Text = input;

            // Logs on every call, even when the same ID is set again.
            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Action User update Tag ID : {0}",input), LogEventType.Info));
        }

        #region IUserTheme
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            tbDisplayTagId.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }
        #endregion
    }
}
