/*
 * Translates between EnuStateMachineStepsAvailable values and either their names or the step
 * classes that implement them. getStringList and getEnum work from the enum's own names.
 * getEnumFromType holds a fixed table from concrete step types and StateMachineContainer to enum
 * values. Both lookups fall back to Unknown rather than throwing when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanlaDor.Controller.StateMachine.BluePuck;
using LanlaDor.Controller.StateMachine.Quuppa;
using LanlaDor.Controller.StateMachine.Wirepas;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Controller.StateMachineUpdate.Common;
using LanlaDor.Controller.StateMachine.Common;
using LanlaDor.Controller.StateMachine.Elason;


namespace LanlaDor.Controller.StateMachine
{
    public class StateMachineStepsAvailableTools
    {

        /// <summary>
        /// Retourne la liste des chaînes de caractère des éléments que l'on peut ajouter à la version courante.
        /// </summary>
        /// <returns>Liste de chaînes de caractère </returns>
        public static List<string> getStringList()
        {
            // Enum.GetValues yields values sorted by their underlying number, so the list follows
            // that order. Unknown is included like any other value.
            List<string> lstr = new List<string>();
            foreach (EnuStateMachineStepsAvailable item in Enum.GetValues(typeof(EnuStateMachineStepsAvailable)).Cast<EnuStateMachineStepsAvailable>())
            {
                lstr.Add(item.ToString());
            }
            return lstr;
        }

        /// <summary>
        /// Retourne le type enum à partir d'la chaine de caractère fournie.
        /// </summary>
        /// <param name="target">Référence de l'élément à transformer en enum</param>
        public static EnuStateMachineStepsAvailable getEnum(string target)
        {
            // The comparison is exact and case-sensitive, so "container" does not match Container.
            // A name that isn't found, null included, returns Unknown.
            foreach (EnuStateMachineStepsAvailable value in Enum.GetValues(typeof(EnuStateMachineStepsAvailable)).Cast<EnuStateMachineStepsAvailable>())
            {
                if (value.ToString().Equals(target))
                {
                    return value; ;
                }
            }
            return EnuStateMachineStepsAvailable.Unknown;
        }

        public static EnuStateMachineStepsAvailable getEnumFromType(System.Type type)
        {
            // Types are compared for exact equality, so a subclass of a listed type maps to
            // Unknown. The type must not be null, as this first Equals call is made on it.
            if (type.Equals(typeof(SmiDisplayuserMessage)))
                return EnuStateMachineStepsAvailable.CommonDisplayUserMessage;
            if (type.Equals(typeof(SmiDisplayUserAction)))
                return EnuStateMachineStepsAvailable.CommonUserAction;
            if (type.Equals(typeof(SmiSynchronisation)))
                return EnuStateMachineStepsAvailable.CommonSynchronisation;
            if (type.Equals(typeof(SmiDataBaseRecord)))
                return EnuStateMachineStepsAvailable.CommonDataBaseRecord;
            if (type.Equals(typeof(SmiLockTag)))
                return EnuStateMachineStepsAvailable.CommonLockTag;
            if (type.Equals(typeof(SmiReadNfcRaw)))
                return EnuStateMachineStepsAvailable.CommonReadNfcRaw;

            // Enum names don't always follow the class names. SmiBluePuckTagDisableNfc maps to
            // BluePuckTagDisable and SmiBluePuckTagEnableNfc to BluePuckTagEnable, so the value
            // must be taken from this table, not built from the type name.
            if (type.Equals(typeof(SmiBluePuckConfigurationNfc)))
                return EnuStateMachineStepsAvailable.BluePuckConfigurationNfc;
            if (type.Equals(typeof(SmiBluePuckRecordBlutooth)))
                return EnuStateMachineStepsAvailable.BluePuckRecordBluetooth;
            if (type.Equals(typeof(SmiBluePuckTagDisableNfc)))
                return EnuStateMachineStepsAvailable.BluePuckTagDisable;
            if (type.Equals(typeof(SmiBluePuckTagEnableNfc)))
                return EnuStateMachineStepsAvailable.BluePuckTagEnable;
            if (type.Equals(typeof(SmiBluePuckSendCommand)))
                return EnuStateMachineStepsAvailable.BluePuckSendCommand;

            // SmiWirepasRecord maps to WirepasRecord with no Tag in its name, while enable,
            // disable and write configuration keep it.
            if(type.Equals(typeof(SmiWirepasConfigureNfc)))
                return EnuStateMachineStepsAvailable.WirepasConfigureNfc;
            if (type.Equals(typeof(SmiWirepasTagDisable)))
                return EnuStateMachineStepsAvailable.WirepasTagDisable;
            if (type.Equals(typeof(SmiWirepasTagEnable)))
                return EnuStateMachineStepsAvailable.WirepasTagEnable;
            if (type.Equals(typeof(SmiWirepasTagWriteConfiguration)))
                return EnuStateMachineStepsAvailable.WirepasTagWriteConfiguration;
            if (type.Equals(typeof(SmiWirepasRecord)))
                return EnuStateMachineStepsAvailable.WirepasRecord;
            
            // Disabling has two step types here, one by HTTP and one by NFC, each with its own
            // value. SmiQuuppaReadHttp maps to QuuppaTagReadHttp, with Tag added.
            if (type.Equals(typeof(SmiQuuppaConfigurationNfc)))
                return EnuStateMachineStepsAvailable.QuuppaConfigurationNfc;
            if (type.Equals(typeof(SmiQuuppaTagEnableNfc)))
                return EnuStateMachineStepsAvailable.QuuppaTagEnable;
            if (type.Equals(typeof(SmiQuuppaTagDisableHttp)))
                return EnuStateMachineStepsAvailable.QuuppaTagDisableHttp;
            if (type.Equals(typeof(SmiQuuppaTagDisableNfc)))
                return EnuStateMachineStepsAvailable.QuuppaTagDisableNfc;
            if (type.Equals(typeof(SmiQuuppaReadHttp)))
                return EnuStateMachineStepsAvailable.QuuppaTagReadHttp;
            if (type.Equals(typeof(SmiQuuppaWriteConfigurationNfc)))
                return EnuStateMachineStepsAvailable.QuuppaWriteConfigurationNfc;

            // Several Elason names are reordered: SmiElasonCustomFrameRecord maps to
            // ElasonRecordCustomFrame and SmiElasonTagWriteCustomizationNfc to ElasonTagCustomize.
            if(type.Equals(typeof(SmiElasonConfigurationNfc)))
                return EnuStateMachineStepsAvailable.ElasonConfigurationNfc;
            if (type.Equals(typeof(LanlaDor.Controller.StateMachine.Elason.SmiElasonCustomFrameRecord)))
                return EnuStateMachineStepsAvailable.ElasonRecordCustomFrame;
            if (type.Equals(typeof(SmiElasonTagEnableNfc)))
                return EnuStateMachineStepsAvailable.ElasonTagEnable;
            if (type.Equals(typeof(SmiElasonTagDisableNfc)))
                return EnuStateMachineStepsAvailable.ElasonTagDisable;
            if (type.Equals(typeof(SmiElasonTagWriteCustomizationNfc)))
                return EnuStateMachineStepsAvailable.ElasonTagCustomize;
            if (type.Equals(typeof(SmiElasonTagEnableShortPeriod)))
                return EnuStateMachineStepsAvailable.ElasonTagEnableShortPeriod;
            if (type.Equals(typeof(SmiElasonTagResetPeriods)))
                return EnuStateMachineStepsAvailable.ElasonTagResetPeriods;
            if(type.Equals(typeof(SmiElasonRandomMacRecord)))
                return EnuStateMachineStepsAvailable.ElasonRandomMacRecord;

            // Gives the same Container value that addNewContainer assigns to ETypeStep.
            if(type.Equals(typeof(StateMachineContainer)))
                return EnuStateMachineStepsAvailable.Container;

            // Any type not in the table returns Unknown instead of throwing.
            return EnuStateMachineStepsAvailable.Unknown;
        }
    }
}
