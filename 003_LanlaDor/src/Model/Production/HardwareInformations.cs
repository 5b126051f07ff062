using System;
using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// The hardware chosen for a production: product range and version, the options switched on
    /// and the tag types it may be produced as.
    /// </summary>
    [Serializable]
    public class HardwareInformations
    {
        private EnuTagHardwareType m_eProductRange;
        private string m_strHardwareVersion = string.Empty;
        private bool m_bLedEnable = false;
        private bool m_bBuzzerEnable = false;
        private bool m_bEn12830Enable = false;
        private List<EnuTagBleFormat> m_lAllowedTagsType = new List<EnuTagBleFormat>();
        private List<EnuTagWleFormat> m_lAllowedWirepasTagsType = new List<EnuTagWleFormat>();

        public HardwareInformations()
        {
        }

        /// <summary>
        /// Copy constructor. A null source leaves the defaults: no product range set, empty
        /// version, all options off and empty type lists.
        /// </summary>
        public HardwareInformations(HardwareInformations infos)
        {
            if (infos == null)
                return;
            m_eProductRange = infos.EProductRange;
            m_strHardwareVersion = infos.StrHardwareVersion;
            m_bLedEnable = infos.BLedEnable;
            m_bBuzzerEnable = infos.BBuzzerEnable;
            m_bEn12830Enable = infos.BEn12830Enable;
            // Both lists are new lists, so adding or removing allowed types on the copy leaves the
            // source's lists alone. A null list in the source throws here.
            m_lAllowedTagsType = new List<EnuTagBleFormat>(infos.LAllowedTagsType);
            m_lAllowedWirepasTagsType = new List<EnuTagWleFormat>(infos.LAllowedWirepasTagsType);
        }

        public EnuTagHardwareType EProductRange { get => m_eProductRange; set => m_eProductRange = value; }
        public string StrHardwareVersion { get => m_strHardwareVersion; set => m_strHardwareVersion = value; }
        public bool BLedEnable { get => m_bLedEnable; set => m_bLedEnable = value; }
        public bool BBuzzerEnable { get => m_bBuzzerEnable; set => m_bBuzzerEnable = value; }
        public bool BEn12830Enable { get => m_bEn12830Enable; set => m_bEn12830Enable = value; }
        /// <summary>
        /// The setter stores the given list itself, not a copy, and accepts null.
        /// </summary>
        public List<EnuTagBleFormat> LAllowedTagsType { get => m_lAllowedTagsType; set => m_lAllowedTagsType = value; }
        public List<EnuTagWleFormat> LAllowedWirepasTagsType { get => m_lAllowedWirepasTagsType; set => m_lAllowedWirepasTagsType = value; }
    }
}
