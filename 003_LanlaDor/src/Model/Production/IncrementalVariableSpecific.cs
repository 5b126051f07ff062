using System;
using System.Globalization;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// One variable that grows from tag to tag (a BLE name, a Wirepas id, a UUID...): it starts
    /// at UiStartId and each getNextValue hands out the current value, then adds UiIncrement.
    /// The value is written in hexadecimal when BDisplayHexa, padded with zeros to ILength digits.
    /// </summary>
    [Serializable]
    public class IncrementalVariableSpecific
    {
        private EnuIncrementalVariable m_eIncrementalVar = EnuIncrementalVariable.name_ble;
        private ulong m_uiStartId = 0;
        private ulong m_uiIncrement = 1;
        private int m_iLength = 0;
        private bool m_bDisplayHexa = true;
        private string m_strPrefix = string.Empty;
        private ulong m_uiCurrentId = 0;

        public IncrementalVariableSpecific()
        {
        }

        public IncrementalVariableSpecific(IncrementalVariableSpecific entry)
        {
            if (entry == null)
                return;
            m_eIncrementalVar = entry.EIncrementalVar;
            m_uiStartId = entry.UiStartId;
            m_uiIncrement = entry.UiIncrement;
            m_iLength = entry.ILength;
            m_bDisplayHexa = entry.BDisplayHexa;
            m_strPrefix = entry.StrPrefix;
            m_uiCurrentId = entry.m_uiCurrentId;
        }

        public EnuIncrementalVariable EIncrementalVar { get => m_eIncrementalVar; set => m_eIncrementalVar = value; }

        /// <summary>
        /// Setting the start also puts the next value back to it.
        /// </summary>
        public ulong UiStartId
        {
            get => m_uiStartId;
            set
            {
                m_uiStartId = value;
                m_uiCurrentId = value;
            }
        }

        public ulong UiIncrement { get => m_uiIncrement; set => m_uiIncrement = value; }
        public int ILength { get => m_iLength; set => m_iLength = value; }
        public bool BDisplayHexa { get => m_bDisplayHexa; set => m_bDisplayHexa = value; }
        public string StrPrefix { get => m_strPrefix; set => m_strPrefix = value; }

        /// <summary>
        /// The value for the n-th tag (0 for the first) without moving the next value.
        /// </summary>
        public string getValue(ulong uiIndex)
        {
            return format(m_uiStartId + uiIndex * m_uiIncrement);
        }

        /// <summary>
        /// Hands out the next value and moves on by UiIncrement.
        /// </summary>
        public string getNextValue()
        {
            string strValue = format(m_uiCurrentId);
            m_uiCurrentId += m_uiIncrement;
            return strValue;
        }

        public void ResetIdValue()
        {
            m_uiCurrentId = m_uiStartId;
        }

        private string format(ulong uiValue)
        {
            string strValue = m_bDisplayHexa ? uiValue.ToString("X", CultureInfo.InvariantCulture) : uiValue.ToString(CultureInfo.InvariantCulture);
            return m_strPrefix + strValue.PadLeft(m_iLength, '0');
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", m_eIncrementalVar, format(m_uiStartId));
        }
    }
}
