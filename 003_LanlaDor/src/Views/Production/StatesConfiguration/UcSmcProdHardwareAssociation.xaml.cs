/*
 * Binds a hardware object mapping to the state-machine step identified by a key. The panel
 * normally shows one UcHardwareProdController. At construction and on clear, that controller has
 * Unknown techno, and setValues replaces it with one built from an ObjectMapItem. When the
 * controller reports an update, the item is stored and copied onto the step if the step is a
 * StateMachineItem, and then a change event is raised. Two flags gate that event, so it stays
 * silent until the constructor finishes and while setValues rebuilds the controller.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;
using LanlaDor.Views.Production.Definition;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;
using static LanlaDor.Properties.Resources;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// Logique d'interaction pour UcSmcProdHardwareAssociation.xaml
    /// </summary>
    public partial class UcSmcProdHardwareAssociation : UserControl, IUserControlBase, IUserTheme, IProdConfiguration
    {
        /// <summary>
        /// Minimum width, in device-independent units, given to each controller this panel creates.
        /// </summary>
        private const int I_MIN_WIDTH = 350;
        private CircleButton m_btnClear = new CircleButton();
        private ObjectMapItem m_oMapItem;
        private string m_strKey = string.Empty;
        /// <summary>
        /// False until the constructor ends, so events raised while initialState and the theme run
        /// are swallowed.
        /// </summary>
        private bool m_bComponentInitialized = false;
        /// <summary>
        /// Cleared by setValues during its rebuild and set again afterwards; both flags must be
        /// true for evNotifyComponentChange to fire.
        /// </summary>
        private bool m_bComponentNotifyMode = false;
        #region Constructor
        /// <summary>
        /// dMCon
        /// </summary>
        public UcSmcProdHardwareAssociation()
        {
            InitializeComponent();

            initializeInternalComponents();
            localizeComponents();
            m_bComponentInitialized = true;
            m_bComponentNotifyMode = true;
        }
        #endregion

        #region ImplementIUserComponentBase
        public void initializeInternalComponents()
        {
            initialState();
            m_btnClear = new CircleButton();
            m_btnClear.setPictogram(SegeoPictogram.Delete);
            m_btnClear.evCircleButtonClick += BtnClear_evCircleButtonClick;
            sectionHardware.addFeatures(m_btnClear);

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            sectionHardware.setSectionName(UcSmcProdHardwareAssociation_sectionHardware);
            m_btnClear.setTooltipTitle(UcSmcProdHardwareAssociation_btnClear_title);
            m_btnClear.setTooltipExplanation(UcSmcProdHardwareAssociation_btnClear_explanation);
        }
        #endregion
        #region IUserThemeImplementation
        /// <summary>
        /// Mise a jour du theme utilisateur
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }
        /// <summary>
        /// Mise a jour des ressources du theme utilisateur
        /// </summary>
        /// <param name="uitheme"></param>
        public void updateUserTheme(UITheme uitheme)
        {
            sectionHardware.updateUserTheme(uitheme);
            m_btnClear.setTooltipTitle(UcSmcProdHardwareAssociation_btnClear_title);
        }
        #endregion
        #region IUserComponentProdInformationsImplementation
        public string getSMStepKey()
        {
            return m_strKey;
        }

        public void setSMStepKey(string key)
        {
            m_strKey = key;
            if (stackedHardware.Children.Count > 0)
            {
                // Passes the key to every hardware controller shown in stackedHardware.
                foreach (UIElement element in stackedHardware.Children)
                {
                    if (element is IProdConfiguration)
                    {
                        (element as IProdConfiguration).setSMStepKey(key);
                    }
                }
            }
        }
        #endregion
        #region InternalManagement
        /// <summary>
        /// Renvoi les valeurs
        /// </summary>
        /// <returns></returns>
        public object getValues()
        {
            // Null until a controller reports an update or setValues receives an item, and null
            // again after clear.
            return m_oMapItem;
        }
        /// <summary>
        /// Definit les valeurs
        /// </summary>
        /// <returns></returns>
        public void setValues(object o)
        {
            // Notifications are muted while the controller is rebuilt and restored at the end; a
            // null or non-ObjectMapItem argument leaves the current controller and item untouched.
            m_bComponentNotifyMode = false;
            if (o != null && o is ObjectMapItem)
            {
                m_oMapItem = o as ObjectMapItem;
                // The displayed controller is replaced rather than added to, and the new one gets
                // the item's techno and object name.
                stackedHardware.Children.Clear();
                UcHardwareProdController controller = new UcHardwareProdController();
                controller.MinWidth = I_MIN_WIDTH;
                controller.setTechno(m_oMapItem.EAssociatedtechno);
                controller.setSubtitle(m_oMapItem.StrObjectName);
                controller.evUpdated += Controller_evUpdated;
                addNewController(controller);
            }
            // No change event is raised for the values set here.
            m_bComponentNotifyMode = true;
        }

        #endregion
        /// <summary>
        /// Initial state of the component
        /// </summary>
        private void initialState()
        {
            // Resets the display to one controller with Unknown techno; m_oMapItem is left to the
            // caller.
            stackedHardware.Children.Clear();
            UcHardwareProdController controller = new UcHardwareProdController();
            controller.MinWidth = I_MIN_WIDTH;
            controller.setTechno(EnuAvailableTechno.Unknown);
            controller.evUpdated += Controller_evUpdated;
            addNewController(controller);
        }
        /// <summary>
        /// Add one component in hardware configuration
        /// </summary>
        /// <param name="controller"></param>
        public void addNewController(UcHardwareProdController controller)
        {
            // Routes the child's own change events through onNotifyComponentChange, so the same
            // two flags gate them.
            if(controller is IProdConfiguration)
            {
                (controller as IProdConfiguration).evNotifyComponentChange += UcSmcProdHardwareAssociation_evNotifyComponentChange;
            }
            stackedHardware.Children.Add(controller);
        }

        private void UcSmcProdHardwareAssociation_evNotifyComponentChange(object sender)
        {
            onNotifyComponentChange(sender);
        }
        /// <summary>
        /// Notification on component change
        /// </summary>
        /// <param name="sender"></param>
        protected void onNotifyComponentChange(object sender)
        {
            // A child event fired during construction returns here, because
            // m_bComponentInitialized is still false.
            if(!m_bComponentInitialized)
            {
                return;
            }
            if(!m_bComponentNotifyMode)
            {
                return;
            }
            // The original sender is forwarded, so listeners may receive a child controller or
            // this panel.
            evNotifyComponentChange?.Invoke(sender);
        }
        #region abstractManagement
        /// <summary>
        /// Component has been updated
        /// </summary>
        /// <param name="sender"></param>
        private void Controller_evUpdated(object sender, ObjectMapItem item)
        {
            // Stored even when no step matches the key, so getValues returns it either way.
            m_oMapItem = item;
            if (ProductionController.getInstance().isStepKeyContained(m_strKey))
            {
                // Only steps that are a StateMachineItem take the mapping; other step types keep
                // theirs.
                if (ProductionController.getInstance().getStepFromKey(m_strKey) is LanlaDor.Controller.StateMachineUpdate.StateMachineItem)
                {
                    (ProductionController.getInstance().getStepFromKey(m_strKey) as LanlaDor.Controller.StateMachineUpdate.StateMachineItem).OMapItem = m_oMapItem;
                }
            }
            onNotifyComponentChange(this);
        }
        /// <summary>
        /// Reset component
        /// </summary>
        /// <param name="sender"></param>
        private void BtnClear_evCircleButtonClick(object sender)
        {
            initialState();
            // Cleared after initialState, so the step and getValues both see null, meaning no
            // hardware is bound.
            m_oMapItem = null;
            if (ProductionController.getInstance().isStepKeyContained(m_strKey))
            {
                if (ProductionController.getInstance().getStepFromKey(m_strKey) is LanlaDor.Controller.StateMachineUpdate.StateMachineItem)
                {
                    (ProductionController.getInstance().getStepFromKey(m_strKey) as LanlaDor.Controller.StateMachineUpdate.StateMachineItem).OMapItem = m_oMapItem;
                }
            }
            onNotifyComponentChange(this);
        }
        #endregion

        public event NotifyComponentChangedEventHandler evNotifyComponentChange;
    }
}
