using System;

using BraviRen.Components.Basics;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Input of the two records written to an NFC tag (configuration and values), and whether
    /// they are JSON records (else the configuration is raw bytes in hexadecimal). getValues gives
    /// them as a Tuple&lt;string, string, bool&gt;, or null (dialog kept open) while both are empty.
    /// </summary>
    public class JsonRecords : GetEntry
    {
        private readonly LabelizedTextbox m_ltbConfiguration = new LabelizedTextbox();
        private readonly LabelizedTextbox m_ltbValues = new LabelizedTextbox();
        private readonly LabelizedSwitch m_lswJson = new LabelizedSwitch();

        public JsonRecords()
        {
            addEntry(m_ltbConfiguration);
            addEntry(m_ltbValues);
            addEntry(m_lswJson);

            m_ltbConfiguration.setDisplayLabel(translate("JsonRecords_Configuration"));
            m_ltbValues.setDisplayLabel(translate("JsonRecords_Values"));
            m_lswJson.setDisplayLabel(translate("JsonRecords_Json"));
            m_lswJson.setSwitchState(true);
        }

        public override object getValues()
        {
            if (string.IsNullOrEmpty(m_ltbConfiguration.getValue()) && string.IsNullOrEmpty(m_ltbValues.getValue()))
            {
                return null;
            }
            return new Tuple<string, string, bool>(m_ltbConfiguration.getValue(), m_ltbValues.getValue(), m_lswJson.getSwitchState());
        }

        public override void setValues(object values)
        {
            if (values is Tuple<string, string, bool> records)
            {
                m_ltbConfiguration.setValue(records.Item1);
                m_ltbValues.setValue(records.Item2);
                m_lswJson.setSwitchState(records.Item3);
            }
        }
    }
}
