using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using LanlaDor.Configuration;
using LanlaDor.Model.Production;
using LanlaDor.Model.Production.ProductionLog;
using System.Windows.Controls;

namespace LanlaDor.Views.Production
{
    /// <summary>
    /// Logique d'interaction pour UcQuickLogSummary.xaml
    /// </summary>
    public partial class UcQuickLogSummary : UserControl, IUserControlBase, IUserTheme
    {
        public UcQuickLogSummary()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }


        /// <summary>
        /// Initialize all internal components
        /// </summary>
        public void initializeInternalComponents()
        {
            // The theme is applied from the user configuration at construction, so the
            // configuration must already be loaded when this control is created.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// Update language label of internal elements
        /// </summary>
        public void localizeComponents()
        {
        }

        #region IUserTheme implementation
        /// <summary>
        /// Update UI theme with new parameter
        /// </summary>
        /// <param name="theme">new theme</param>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// Update UI theme with one color theme element
        /// </summary>
        /// <param name="uitheme">new theme element</param>
        public void updateUserTheme(UITheme uitheme)
        {
            // Only userInfo is re-themed; userProdOrder and exportBdd are not touched by theme
            // changes.
            userInfo.updateUserTheme(uitheme);
        }
        #endregion IUserTheme implementation

        #region public method
        public void update(QuickLogProduction log)
        {
            // Every log entry is checked against both types, so with several entries of the same
            // type the last one shown wins; entries of other types are ignored.
            foreach(LogBase logUpdate in log.Logs)
            {
                if(logUpdate is LogUserInformations)
                {
                    userInfo.update((logUpdate as LogUserInformations)!);
                }
                if(logUpdate is LogMassProdInformations)
                {
                    userProdOrder.update((logUpdate as LogMassProdInformations)!);
                }
            }
            // The database section is given the whole log after the loop, whatever entries it
            // contains.
            exportBdd.update(log);
        }
        #endregion
    }
}
