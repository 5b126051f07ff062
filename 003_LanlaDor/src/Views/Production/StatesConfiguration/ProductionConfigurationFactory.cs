/*
 * Builds the WPF editor panel for one state machine step, picking its child controls from the
 * step's type. A next-steps association control is the root. Common pieces are stacked onto it
 * first: a synchronisation control for every type except synchronisation, the group tags, and the
 * transition settings for every type except container. Each step type then adds its own controls
 * and returns. A BluePuckSendCommand step, for example, ends up with synchronisation, group,
 * transition, hardware association and send-command controls in that order. Any exception, or a
 * step type with no branch, gives the caller null instead of a panel.
 */
#region using
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Controller.StateMachineUpdate.Common;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachine.BluePuck;
using LanlaDor.Controller.StateMachine.Common;
using LanlaDor.Controller.StateMachine.Elason;
using LanlaDor.Controller.StateMachine.Wirepas;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

#endregion

namespace LanlaDor.Views.Production.StatesConfiguration
{
    public class ProductionConfigurationFactory
    {
        /// <summary>
        /// These labels travel with each key list so the receiving control can tell whether the
        /// list holds next steps, previous steps or group tags.
        /// </summary>
        const string KEY_PREVIOUS = "previous";
        const string KEY_NEXT = "next";
        const string KEY_GROUP = "group";

        /// <summary>
        /// When the result is not null, it is the next-steps association control with every other
        /// control stacked onto it, so callers place only that one control in the view.
        /// </summary>
        public static UserControl get(StateMachineStep item)
        {
            try
            {
                
                // Created up front because both non-container and container steps stack it, though
                // each passes different setValues inputs.
                UcSmcProdTransitionAssociated trans = new UcSmcProdTransitionAssociated();
                
                UcSmcProdNextStepsAssociation lCpInfo = new UcSmcProdNextStepsAssociation();
                lCpInfo.setValues(new Tuple<string, List<string>>(KEY_NEXT, item.LKeyNext));

                // Synchronisation steps skip this two-value setup because their own branch below
                // adds a synchronisation control that also carries INumTagTransfo, which keeps one
                // such control per panel.
                if (item.ETypeStep != EnuStateMachineStepsAvailable.CommonSynchronisation)
                {
                    UcSmcProdSynchronisation lSync = new UcSmcProdSynchronisation();
                    lSync.setValues(new Tuple<string, List<string>>(KEY_PREVIOUS, item.LKeyPrevious));
                    lCpInfo.addNewStackedComponent(lSync);
                }
                UcSmcProdGroupInfo lGroupInfo = new UcSmcProdGroupInfo();
                lGroupInfo.setValues(new Tuple<string, List<string>>(KEY_GROUP, item.LGroupTag));
                lCpInfo.addNewStackedComponent(lGroupInfo);
                // Containers are excluded here because their branch stacks trans itself with only
                // the transition configuration. Other steps also pass the GUI adapter file and the
                // redo-after-rejection flag.
                if (item.ETypeStep != EnuStateMachineStepsAvailable.Container)
                {
                    // This needs item to be a StateMachineItem; any other type throws
                    // InvalidCastException, which the catch turns into a null result.
                    List<object> loCfgs = new List<object>() { item.TransitionConfiguration, ((StateMachineItem)item).StrGuiAdapterFile };
                    trans.setValues(new Tuple<List<object>,bool>(loCfgs, ((StateMachineItem)item).BRedoTagsAfterRejection));
                    lCpInfo.addNewStackedComponent(trans);
                }
                // From here each branch adds its type-specific controls after the common ones and
                // returns at once. The order of the add calls is the order the controls stack in
                // the panel.
                if (item.ETypeStep == EnuStateMachineStepsAvailable.BluePuckRecordBluetooth)
                {
                    UcSmcProdStateRecordBleSensorConfiguration utr = new UcSmcProdStateRecordBleSensorConfiguration();
                    UcSmcProdHardwareAssociation lHardConf = new UcSmcProdHardwareAssociation();
                    lHardConf.setValues(((StateMachineItem)item).OMapItem);
                    utr.setValues((item as SmiBluePuckRecordBlutooth).MainExpectation);
                    lCpInfo.addNewStackedComponent(lHardConf);
                    lCpInfo.addNewStackedComponent(utr);
                    return lCpInfo;
                }
                // These three BluePuck types get only the hardware mapping, OMapItem, on top of
                // the common controls.
                if (item.ETypeStep == EnuStateMachineStepsAvailable.BluePuckConfigurationNfc ||
                         item.ETypeStep == EnuStateMachineStepsAvailable.BluePuckTagDisable ||
                         item.ETypeStep == EnuStateMachineStepsAvailable.BluePuckTagEnable)
                {
                    UcSmcProdHardwareAssociation lHardConf = new UcSmcProdHardwareAssociation();
                    lHardConf.setValues(((StateMachineItem)item).OMapItem);
                    lCpInfo.addNewStackedComponent(lHardConf);
                    return lCpInfo;
                }
                if (item.ETypeStep == EnuStateMachineStepsAvailable.BluePuckSendCommand)
                {
                    UcSmcProdHardwareAssociation lHardConf = new UcSmcProdHardwareAssociation();
                    UcSmcProdStateBleSendCommand usbc = new UcSmcProdStateBleSendCommand();
                    lHardConf.setValues(((StateMachineItem)item).OMapItem);
                    // If item is not a SmiBluePuckSendCommand, the command control is still
                    // stacked but receives no values.
                    if (item is SmiBluePuckSendCommand scomm)
                    {
                        usbc.setValues(new Tuple<string, string, string>(scomm.StrCommand, scomm.StrArgument, scomm.StrPassword));
                    }
                    lCpInfo.addNewStackedComponent(lHardConf);
                    lCpInfo.addNewStackedComponent(usbc);
                    return lCpInfo;
                }
                if (item.ETypeStep == EnuStateMachineStepsAvailable.WirepasConfigureNfc)
                {
                    UcSmcProdHardwareAssociation lHardConf = new UcSmcProdHardwareAssociation();
                    lHardConf.setValues(((StateMachineItem)item).OMapItem);
                    lCpInfo.addNewStackedComponent(lHardConf);
                    return lCpInfo;
                }
                if (item.ETypeStep == EnuStateMachineStepsAvailable.WirepasTagWriteConfiguration ||
                             item.ETypeStep == EnuStateMachineStepsAvailable.WirepasTagEnable ||
                             item.ETypeStep == EnuStateMachineStepsAvailable.WirepasTagDisable)
                {
                    UcSmcProdHardwareAssociation lHardConf = new UcSmcProdHardwareAssociation();
                    UcSmcProdWirepasQuickConfig lQuickConf = new UcSmcProdWirepasQuickConfig();
                    lHardConf.setValues(((StateMachineItem)item).OMapItem);
                    // The quick-config control receives the BQuickConfig and BFirstConfig flags as
                    // a pair and is stacked before the hardware association, the reverse of the
                    // record branches, which put hardware first.
                    lQuickConf.setValues(new Tuple<bool, bool>((item as SmiWirepasTagWriteConfiguration).BQuickConfig,
                        (item as SmiWirepasTagWriteConfiguration).BFirstConfig));
                    lCpInfo.addNewStackedComponent(lQuickConf);
                    lCpInfo.addNewStackedComponent(lHardConf);
                    return lCpInfo;

                }
                if (item.ETypeStep == EnuStateMachineStepsAvailable.WirepasRecord)
                {
                    UcSmcProdStateRecordWleSensor usro = new UcSmcProdStateRecordWleSensor();
                    UcSmcProdHardwareAssociation lHardConf = new UcSmcProdHardwareAssociation();
                    lHardConf.setValues(((StateMachineItem)item).OMapItem);
                    usro.setValues((item as SmiWirepasRecord).Expectation);
                    lCpInfo.addNewStackedComponent(lHardConf);
                    lCpInfo.addNewStackedComponent(usro);
                    return lCpInfo;
                }

                if (item.ETypeStep == EnuStateMachineStepsAvailable.QuuppaConfigurationNfc
                    || item.ETypeStep == EnuStateMachineStepsAvailable.QuuppaWriteConfigurationNfc
                    || item.ETypeStep == EnuStateMachineStepsAvailable.QuuppaTagEnable
                    || item.ETypeStep == EnuStateMachineStepsAvailable.QuuppaTagDisableHttp
                    || item.ETypeStep == EnuStateMachineStepsAvailable.QuuppaTagDisableNfc
                    || item.ETypeStep == EnuStateMachineStepsAvailable.QuuppaTagReadHttp)
                {
                    UcSmcProdHardwareAssociation lHardConf = new UcSmcProdHardwareAssociation();
                    lHardConf.setValues(((StateMachineItem)item).OMapItem);
                    lCpInfo.addNewStackedComponent(lHardConf);
                    return lCpInfo;
                }

                if (item.ETypeStep == EnuStateMachineStepsAvailable.CommonDisplayUserMessage)
                {
                    UcSmcProdUserDisplayMessage lU = new UcSmcProdUserDisplayMessage();
                    // The message control receives a two-entry list: index 0 holds the message
                    // text and index 1 the picture to display.
                    List<string> lstru = new List<string>();
                    lstru.Add((item as SmiDisplayuserMessage).StrUserMessageToDisplay);
                    lstru.Add((item as SmiDisplayuserMessage).StrUserPictureToDisplay);
                    lU.setValues(lstru);
                    lCpInfo.addNewStackedComponent(lU);
                    return lCpInfo;
                }
                if (item.ETypeStep == EnuStateMachineStepsAvailable.CommonUserAction)
                {
                    UcSmcProdActionUser lUP = new UcSmcProdActionUser();
                    // This control receives the step object itself rather than fields taken from
                    // it.
                    lUP.setValues(item as SmiDisplayUserAction);
                    lCpInfo.addNewStackedComponent(lUP);

                    return lCpInfo;
                }
                if (item.ETypeStep == EnuStateMachineStepsAvailable.CommonSynchronisation)
                {
                    UcSmcProdSynchronisation lSync = new UcSmcProdSynchronisation();
                    // Uses the three-value overload so the control gets INumTagTransfo alongside
                    // the previous-step keys. This is the only synchronisation control for this
                    // type because the common one was skipped above.
                    lSync.setValues(new Tuple<string, List<string>, int>(KEY_PREVIOUS, item.LKeyPrevious, (item as SmiSynchronisation).INumTagTransfo));
                    lCpInfo.addNewStackedComponent(lSync);
                    return lCpInfo;
                }
                // Database record steps have nothing type-specific, so the panel holds only the
                // common controls.
                if (item.ETypeStep == EnuStateMachineStepsAvailable.CommonDataBaseRecord)
                {
                    return lCpInfo;
                }

                if (item.ETypeStep == EnuStateMachineStepsAvailable.CommonLockTag
                    || item.ETypeStep == EnuStateMachineStepsAvailable.CommonReadNfcRaw)
                {
                    UcSmcProdHardwareAssociation lHardConf = new UcSmcProdHardwareAssociation();
                    lHardConf.setValues(((StateMachineItem)item).OMapItem);
                    lCpInfo.addNewStackedComponent(lHardConf);
                    return lCpInfo;

                }
                // trans has no values yet at this point, since containers skipped the common
                // transition setup.
                if (item.ETypeStep == EnuStateMachineStepsAvailable.Container)
                {
                    // Both container controls are keyed by the step's StrKey.
                    UcSmcProdRepeatCondition lRep = new UcSmcProdRepeatCondition(item.StrKey);
                    UcSmcStateMachineContainer lSMC = new UcSmcStateMachineContainer(item.StrKey);
                    trans.setValues(item.TransitionConfiguration);
                    lRep.setValues(item as StateMachineContainer);
                    // For containers the stacking order is transition, then repeat condition, then
                    // the nested container view.
                    lCpInfo.addNewStackedComponent(trans);
                    lCpInfo.addNewStackedComponent(lRep);
                    lCpInfo.addNewStackedComponent(lSMC);
                    return lCpInfo;

                }
                if (item.ETypeStep == EnuStateMachineStepsAvailable.ElasonConfigurationNfc
                    || item.ETypeStep == EnuStateMachineStepsAvailable.ElasonTagEnable
                    || item.ETypeStep == EnuStateMachineStepsAvailable.ElasonTagDisable
                    || item.ETypeStep == EnuStateMachineStepsAvailable.ElasonTagCustomize
                    || item.ETypeStep == EnuStateMachineStepsAvailable.ElasonTagEnableShortPeriod
                    || item.ETypeStep == EnuStateMachineStepsAvailable.ElasonTagResetPeriods
                   )
                {
                    UcSmcProdHardwareAssociation lHardConf = new UcSmcProdHardwareAssociation();
                    lHardConf.setValues(((StateMachineItem)item).OMapItem);
                    lCpInfo.addNewStackedComponent(lHardConf);
                    return lCpInfo;
                }
                // Elason custom-frame and random-MAC recording reuse the BLE sensor record control
                // from BluePuck recording and feed it the step's MainExpectation.
                if (item.ETypeStep == EnuStateMachineStepsAvailable.ElasonRecordCustomFrame)
                {
                    UcSmcProdStateRecordBleSensorConfiguration uts = new UcSmcProdStateRecordBleSensorConfiguration();
                    UcSmcProdHardwareAssociation lHardConf = new UcSmcProdHardwareAssociation();
                    lHardConf.setValues(((StateMachineItem)item).OMapItem);
                    uts.setValues((item as SmiElasonCustomFrameRecord).MainExpectation);
                    lCpInfo.addNewStackedComponent(lHardConf);
                    lCpInfo.addNewStackedComponent(uts);
                    return lCpInfo;
                }
                if (item.ETypeStep == EnuStateMachineStepsAvailable.ElasonRandomMacRecord)
                {
                    UcSmcProdStateRecordBleSensorConfiguration uts = new UcSmcProdStateRecordBleSensorConfiguration();
                    UcSmcProdHardwareAssociation lHardConf = new UcSmcProdHardwareAssociation();
                    lHardConf.setValues(((StateMachineItem)item).OMapItem);
                    uts.setValues((item as SmiElasonRandomMacRecord).MainExpectation);
                    lCpInfo.addNewStackedComponent(lHardConf);
                    lCpInfo.addNewStackedComponent(uts);
                    return lCpInfo;
                }
            }
            catch
            {
            }
            // Reached when the step type matches no branch or when building threw, so callers must
            // handle null.
            return null;
        }
    }
}
