/*
 * Builds a read-only panel that shows a title and a stack of configurable items for a user action.
 * Both constructors first apply the user's configured theme. The second one then sets the title
 * and adds one disabled control per configurable object, which ConfigurableFactory creates and
 * which is themed with the stored theme before being stacked.
 */
using SyvoMex.Interfaces;
using SyvoMex.Log;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.Generic;
using LanlaDor.Properties;
using LanlaDor.Configuration;
using SyvoMex.Model.Themes;
using LanlaDor.Views.Production.StatesController.UserActionner;
using BraviRen.Tools;
using LanlaDor.Model.Configurable;

namespace LanlaDor.Views.Production.Definition
{
    /// <summary>
    /// Logique d'interaction pour UcUserActionProdController.xaml
    /// </summary>
    public partial class UcUserActionProdController : UserControl, IUserControlBase, IUserTheme
    {
        private UITheme m_currentTheme = new UITheme();

        public UcUserActionProdController()
        {
            InitializeComponent();

            initializeInternalComponents();

            localizeComponents();
        }

        public UcUserActionProdController(UserActionInfos infos)
        {
            InitializeComponent();

            initializeInternalComponents();

            localizeComponents();

            // The theme has already been applied at this point, so m_currentTheme holds the
            // configured theme when addInformations themes the child controls.
            setTitle(infos.StrUserActionComponentType);

            addInformations(infos.Configurables);
        }

        public void initializeInternalComponents()
        {
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="uitheme"></param>
        public void updateUserTheme(UITheme uitheme)
        {
            borderCompo.Background  = ColorAdapter.getBrush(uitheme.background);
            borderCompo.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
            tbTitle.Foreground      = ColorAdapter.getBrush(uitheme.text_main);

            // The stored copy is applied to children added later, while children already in the
            // stack are not recoloured by this method.
            m_currentTheme = new UITheme(uitheme);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="title"></param>
        public void setTitle(string title)
        {
            tbTitle.Text = title;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="o"></param>
        public void addInformations(ConfigurableObject o)
        {
            UserControl control = ConfigurableFactory.getInstance().getControl(o);
            // The control is disabled so the values it shows cannot be edited from this panel.
            control.IsEnabled   = false;

            // Controls that do not implement IUserTheme keep their own colours.
            if (control is IUserTheme)
                (control as IUserTheme).updateUserTheme(m_currentTheme);

            stackedComponents.Children.Add(control);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="o"></param>
        public void addInformations(List<ConfigurableObject> o)
        {
            // Items are appended in list order after any existing ones, and nothing is cleared
            // first, so clearInformations must be called to replace the contents.
            foreach (ConfigurableObject conf in o)
                addInformations(conf);
        }

        public void clearInformations()
        {
            // Removes only the stacked item controls, while the title and the stored theme stay as
            // they are.
            stackedComponents.Children.Clear();
        }
    }
}
