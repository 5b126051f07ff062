using System.Windows.Controls;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachineUpdate;

namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Gives the view of a production step: a new UcProdState* control for the kind of the step,
    /// with the step's GUI adapter file handed on. Null for a kind without a view (containers).
    /// </summary>
    public class ProductionStateControllerFactory
    {
        /// <summary>
        /// Created on first call to getInstance; the constructor is private, so this is the only
        /// way to get the factory.
        /// </summary>
        private static ProductionStateControllerFactory m_oInstance = null;

        private ProductionStateControllerFactory()
        {
        }

        public static ProductionStateControllerFactory getInstance()
        {
            if (m_oInstance == null)
            {
                m_oInstance = new ProductionStateControllerFactory();
            }
            return m_oInstance;
        }

        /// <summary>
        /// Builds a new control on each call, so two calls for the same step give two separate
        /// views. Null for a null step, and for a kind not listed below.
        /// </summary>
        public UserControl get(StateMachineItem step)
        {
            if (step == null)
                return null;

            UserControl control = null;
            // A kind with no case here leaves control null, so the caller gets no view for it.
            switch (step.ETypeStep)
            {
                case EnuStateMachineStepsAvailable.CommonDisplayUserMessage:
                    control = new UcProdDisplayUserMessage();
                    break;
                case EnuStateMachineStepsAvailable.CommonUserAction:
                    control = new UcProdUserAction();
                    break;
                case EnuStateMachineStepsAvailable.CommonSynchronisation:
                    control = new UcProdStateSynchronisation();
                    break;
                case EnuStateMachineStepsAvailable.CommonDataBaseRecord:
                    control = new UcProdStateDataBaseRecord();
                    break;
                case EnuStateMachineStepsAvailable.CommonLockTag:
                    control = new UcProdStateLockTag();
                    break;
                case EnuStateMachineStepsAvailable.CommonReadNfcRaw:
                    control = new UcProdStateNfcReadRaw();
                    break;

                // These kinds share one control, and the kind itself is not handed to it; the GUI
                // adapter file is the only step data the control receives here.
                case EnuStateMachineStepsAvailable.BluePuckConfigurationNfc:
                case EnuStateMachineStepsAvailable.WirepasConfigureNfc:
                case EnuStateMachineStepsAvailable.WirepasTagWriteConfiguration:
                case EnuStateMachineStepsAvailable.QuuppaConfigurationNfc:
                case EnuStateMachineStepsAvailable.QuuppaWriteConfigurationNfc:
                case EnuStateMachineStepsAvailable.ElasonConfigurationNfc:
                case EnuStateMachineStepsAvailable.ElasonTagCustomize:
                case EnuStateMachineStepsAvailable.ElasonTagEnableShortPeriod:
                case EnuStateMachineStepsAvailable.ElasonTagResetPeriods:
                    control = new UcProdStateNfcConfiguration();
                    break;

                // Enable and disable kinds share one control too; as above, only the adapter file
                // reaches it.
                case EnuStateMachineStepsAvailable.BluePuckTagEnable:
                case EnuStateMachineStepsAvailable.BluePuckTagDisable:
                case EnuStateMachineStepsAvailable.WirepasTagEnable:
                case EnuStateMachineStepsAvailable.WirepasTagDisable:
                case EnuStateMachineStepsAvailable.QuuppaTagEnable:
                case EnuStateMachineStepsAvailable.QuuppaTagDisableNfc:
                case EnuStateMachineStepsAvailable.ElasonTagEnable:
                case EnuStateMachineStepsAvailable.ElasonTagDisable:
                    control = new UcProdStateNfcTagEnable();
                    break;

                case EnuStateMachineStepsAvailable.BluePuckRecordBluetooth:
                    control = new UcProdStateBleRecords();
                    break;
                case EnuStateMachineStepsAvailable.BluePuckSendCommand:
                    control = new UcProdStateSendCommand();
                    break;
                case EnuStateMachineStepsAvailable.WirepasRecord:
                    control = new UcProdWirepasRecord();
                    break;
                // Both HTTP kinds use the same view, even though one of them disables a tag.
                case EnuStateMachineStepsAvailable.QuuppaTagDisableHttp:
                case EnuStateMachineStepsAvailable.QuuppaTagReadHttp:
                    control = new UcProdStateHttpRead();
                    break;
                case EnuStateMachineStepsAvailable.ElasonRecordCustomFrame:
                    control = new UcProdStateFrameCustomRecord();
                    break;
                case EnuStateMachineStepsAvailable.ElasonRandomMacRecord:
                    control = new UcProdStateRandomMacRecord();
                    break;
            }

            // Only controls implementing IStateMachineUserControl can take an adapter file. A null
            // or empty file name is never passed on, so the control keeps whatever it starts with.
            if (control is IStateMachineUserControl stateControl && !string.IsNullOrEmpty(step.StrGuiAdapterFile))
            {
                stateControl.setGuiAdapterFile(step.StrGuiAdapterFile);
            }
            return control;
        }
    }
}
