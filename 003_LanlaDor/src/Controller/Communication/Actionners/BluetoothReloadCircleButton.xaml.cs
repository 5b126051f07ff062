/*
 * Wraps a round reload button that, once bound to a Bluetooth advertising flow, reloads that flow
 * when clicked. The constructor sets the pictogram, the click handler, the current user theme and
 * the tooltips; bind supplies the flow later.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Icons;
using SyvoMex.Model.Themes;


namespace LanlaDor.Controller.Communication.Actionners
{
    public class BluetoothReloadCircleButton : IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Raised before the bluetooth flow is reloaded
        /// </summary>
        public event PrepareReloadEventHandler evPrepareReload;

        /// <summary>
        /// Null until bind is called; a click before then only raises evPrepareReload.
        /// </summary>
        private BluetoothAdvertisingFlow targetBluetoothFlow; //!< Bluetooth flow process targeted by button

        private CircleButton btnReload = new CircleButton();    //!< Reload target button
        public CircleButton ButtonReload
        {
            get { return this.btnReload; }
        }

        public BluetoothReloadCircleButton()
        {
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
            this.btnReload.setPictogram(SegeoPictogram.ResetDrive);
            this.btnReload.evCircleButtonClick += BtnRestartService_evCircleButtonClick;
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.btnReload.setTooltipTitle(Properties.Resources.BluetoothReloadCircleButton_title);
            this.btnReload.setTooltipExplanation(Properties.Resources.BluetoothReloadCircleButton_explain);
        }

        /// <summary>
        /// Calling bind again replaces the target; passing null stops later clicks from reloading
        /// anything.
        /// </summary>
        public void bind(BluetoothAdvertisingFlow bleFlow)
        {
            this.targetBluetoothFlow = bleFlow;
        }

        private void BtnRestartService_evCircleButtonClick(object sender)
        {
            // Subscribers are notified before the reload starts, and the event is raised even when
            // no flow is bound.
            this.evPrepareReload?.Invoke(this);
            if (targetBluetoothFlow !=null)
            {
                this.targetBluetoothFlow.reloadBluetoothFlow();
            }
        }

        #region IUserTheme
        /// <summary>
        /// Only the component part of the user theme is passed on to the button.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            this.btnReload.updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.btnReload.updateUserTheme(uitheme);
        }
        #endregion
    }
}
