/*
 * Edits the list of user actions for one production state-machine step, identified by a key set
 * through setSMStepKey. The add button opens a dialog. Its callback shows the returned
 * UserActionInfos as a UcUserActionProdController and appends it to the panel's list. When a step
 * with the current key exists and is an SmiDisplayUserAction, that step is handed the panel's list
 * object. The clear button empties the list and the displayed controllers, and setValues rebuilds
 * both from a step or a list.
 */
using LanlaDor.Controller.StateMachineUpdate;
using System.Collections.Generic;
using BraviRen.Components.Basics;
using LanlaDor.Controller;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.StateMachine.Common;
using LanlaDor.Model;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Production.Definition;
using LanlaDor.Views.Production.StatesController.UserActionner;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;
using static LanlaDor.Properties.Resources;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// Logique d'interaction pour UcSmcProdActionUser.xaml
    /// </summary>
    public partial class UcSmcProdActionUser : UserControl, IUserControlBase, IUserTheme, IProdConfiguration
    {

        private string m_strKey = string.Empty;
        /// <summary>
        /// Backs both getValues and the step's LUserActionComponent; each add hands this same
        /// object to the step, and the code only clears and refills it, never replacing it.
        /// </summary>
        private List<UserActionInfos> m_luserActionComponent = new List<UserActionInfos>();
        private CircleButton m_btnAdd = new CircleButton();
        private CircleButton m_btnClear = new CircleButton();
        /// <summary>
        /// Raised by the add and clear handlers with this control as sender; setValues never raises
        /// it.
        /// </summary>
        public event NotifyComponentChangedEventHandler evNotifyComponentChange;
        #region Constructor
        public UcSmcProdActionUser()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region IUserControlBaseImplementation
        public void initializeInternalComponents()
        {
            m_btnAdd = new CircleButton();
            m_btnAdd.setPictogram(SyvoMex.Icons.SegeoPictogram.Add);
            m_btnAdd.setTooltipTitle(Properties.Resources.UcSmcProdActionUser_Title);
            m_btnAdd.setTooltipExplanation(Properties.Resources.UcSmcProdActionUser_Explanation);
            m_btnAdd.evCircleButtonClick += BtnAdd_evCircleButtonClick;

            m_btnClear = new CircleButton();
            m_btnClear.setPictogram(SyvoMex.Icons.SegeoPictogram.Delete);
            m_btnClear.setTooltipTitle(Properties.Resources.UcSmcProdActionUser_btnClear_Title);
            m_btnClear.setTooltipExplanation(Properties.Resources.UcSmcProdActionUser_btnClear_Explanation);
            m_btnClear.evCircleButtonClick += BtnClear_evCircleButtonClick;

            sectionuserInformations.addFeatures(m_btnAdd);
            sectionuserInformations.addFeatures(m_btnClear);
        }

        public void localizeComponents()
        {
            sectionuserInformations.SectionTitle = Properties.Resources.UcSmcProdActionUser_UserActionControllers;
        }
        #endregion
        #region IUserThemeImplementation
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }
        public void updateUserTheme(UITheme uitheme)
        {
            sectionuserInformations.updateUserTheme(uitheme);
            m_btnAdd.updateUserTheme(uitheme);
            m_btnClear.updateUserTheme(uitheme);
        }
        #endregion
        #region InternalMethods
        private void addUserActionInfo(UserActionInfos infos)
        {
            UcUserActionProdController controller = new UcUserActionProdController(infos);
            stackedUserActionComponents.Children.Add(controller);
            m_luserActionComponent.Add(infos);
            // The step lookup runs on every add, so with an empty or unregistered key the action
            // simply stays local to this panel.
            if (ProductionController.getInstance().isStepKeyContained(m_strKey))
            {
                StateMachineStep smi = ProductionController.getInstance().getStepFromKey(m_strKey);
                if (smi is SmiDisplayUserAction)
                {
                    (smi as SmiDisplayUserAction).LUserActionComponent = m_luserActionComponent;
                }
            }
        }
        #endregion
        #region GestionStep
        private void BtnClear_evCircleButtonClick(object sender)
        {
            // Only the panel's list and controllers are cleared here; no step is looked up, so a
            // step sees the emptied list only if it holds this same list object.
            stackedUserActionComponents.Children.Clear();
            m_luserActionComponent.Clear();
            evNotifyComponentChange?.Invoke(this);
        }

        private void BtnAdd_evCircleButtonClick(object sender)
        {
            // The callback and a null second argument go to the dialog factory; the result comes
            // back through UserActionUpdated_NotifyObjectUpdated.
            DialogFactory.getInstance().getUserActionComponent(UserActionUpdated_NotifyObjectUpdated, null).ShowDialog();
        }

        /// <summary>
        /// Notification de l'action utilisateur creee
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="target"></param>
		private void UserActionUpdated_NotifyObjectUpdated(object sender, object target)
        {
            // A target that is not a UserActionInfos, including null, adds nothing, yet the change
            // event below still fires.
            if (target is UserActionInfos)
            {
                // A new UserActionInfos is built from the dialog's object instead of storing that
                // object itself.
                UserActionInfos infos = new UserActionInfos(target as UserActionInfos);
                addUserActionInfo(infos);
            }
            evNotifyComponentChange?.Invoke(this);
        }
        #endregion
        #region GestionVignette
        public string getSMStepKey()
        {
            return m_strKey;
        }

        public void setSMStepKey(string key)
        {
            m_strKey = key;
        }
        #endregion
        #region InternalManagement
        /// <summary>
        /// Renvoi les valeurs
        /// </summary>
        /// <returns></returns>
        public object getValues()
        {
            // Callers receive the panel's own list, so changes they make show up in it without
            // refreshing the displayed controllers.
            return m_luserActionComponent;
        }
        /// <summary>
        /// Definit les valeurs
        /// </summary>
        /// <returns></returns>
        public void setValues(object o)
        {
            if (o is SmiDisplayUserAction)
            {
                SmiDisplayUserAction sda = (o as SmiDisplayUserAction);
                // Re-enters with the step's own list, which may be this panel's list; the list
                // branch copies it before clearing ours.
                setValues(sda.LUserActionComponent);
            }
            // Not an else: after the step branch this test fails for the step itself, so each
            // input is rebuilt once, and any other type leaves the panel unchanged.
            if (o is List<UserActionInfos>)
            {
                List<UserActionInfos> lsource = new List<UserActionInfos>(o as List<UserActionInfos>);
                m_luserActionComponent.Clear();
                stackedUserActionComponents.Children.Clear();
                // Each item goes through addUserActionInfo, so a list of three actions creates
                // three controllers and reassigns the panel's list to the step three times.
                foreach (UserActionInfos infos in lsource)
                {
                    addUserActionInfo(infos);
                }
            }
        }
        #endregion
    }
}
