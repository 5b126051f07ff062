/*
 * Holds one BLE device's identification, signal strength and timestamp as display strings. Every
 * setter raises PropertyChanged, so a bound view refreshes field by field. A JalnotorBaseData
 * record is copied in by wrap, either through the constructor or on an existing instance.
 * getFormattedCSV turns the current strings into one semicolon-separated row, and properties that
 * were never set stay as empty strings.
 */
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LanlaDor.Model.JalnotorTag
{
    public class BleDisplayedDevice : INotifyPropertyChanged
    {
        /// <summary>
        /// Every backing string starts empty rather than null, so getFormattedCSV yields empty
        /// columns instead of failing for fields that were never filled.
        /// </summary>
        private string m_StrFormattedHexaMacAdress = string.Empty;
        private string m_LocalName = string.Empty;
        private string m_StrUuid = string.Empty;
        private string m_StrMajor = string.Empty;
        private string m_StrMinor = string.Empty;
        private string m_StrNid = string.Empty;
        private string m_StrBid = string.Empty;
        private string m_Rssi = string.Empty;
        private string m_FormattedTimestamp = string.Empty;
        private string m_FormattedDataValue = string.Empty;


        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// The setters pass nameof explicitly, so CallerMemberName only supplies the name when a
        /// caller omits the argument.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string StrFormattedHexaMacAdress
        {
            get
            {
                return m_StrFormattedHexaMacAdress;
            }
            set
            {
                // Setting the same value again still raises PropertyChanged, because no equality
                // check is made.
                m_StrFormattedHexaMacAdress = value;
                NotifyPropertyChanged(nameof(StrFormattedHexaMacAdress));
            }
        }

        public string LocalName
        {
            get { return m_LocalName; }
            set
            {
                m_LocalName = value;
                NotifyPropertyChanged(nameof(LocalName));
            }
        }

        public string StrUuid
        {
            get { return m_StrUuid; }
            set
            {
                m_StrUuid = value;
                NotifyPropertyChanged(nameof(StrUuid));
            }
        }

        public string StrMajor
        {
            get { return m_StrMajor; }
            set
            {
                m_StrMajor = value;
                NotifyPropertyChanged(nameof(StrMajor));
            }
        }

        public string StrMinor
        {
            get { return m_StrMinor; }
            set
            {
                m_StrMinor = value;
                NotifyPropertyChanged(nameof(StrMinor));
            }
        }

        public string StrNid
        {
            get { return m_StrNid; }
            set
            {
                m_StrNid = value;
                NotifyPropertyChanged(nameof(StrNid));
            }
        }

        public string StrBid
        {
            get { return m_StrBid; }
            set
            {
                m_StrBid = value;
                NotifyPropertyChanged(nameof(StrBid));
            }
        }

        public string Rssi
        {
            get { return m_Rssi; }
            set
            {
                m_Rssi = value;
                NotifyPropertyChanged(nameof(Rssi));
            }
        }

        public string FormattedTimestamp
        {
            get { return m_FormattedTimestamp; }
            set
            {
                m_FormattedTimestamp = value;
                NotifyPropertyChanged(nameof(FormattedTimestamp));
            }
        }

        public string FormattedDataValue
        {
            get { return m_FormattedDataValue; }
            set
            {
                m_FormattedDataValue = value;
                NotifyPropertyChanged(nameof(FormattedDataValue)); 
            }
        }

        public BleDisplayedDevice() { }
        /// <summary>
        /// ebd must not be null, because wrap reads its members without a check.
        /// </summary>
        public BleDisplayedDevice(JalnotorBaseData ebd)
        {
            wrap(ebd);
        }

        /// <summary>
        /// Only fields whose source is non-null are touched, so calling this again on the same
        /// instance keeps earlier values for anything the new record lacks. Each assignment goes
        /// through a setter and raises its own PropertyChanged.
        /// </summary>
        public void wrap(JalnotorBaseData ebd)
        {
            if (ebd.identification?.macaddress != null)
                StrFormattedHexaMacAdress = ebd.identification.macaddress;
            if (ebd.identification?.localname != null)
                LocalName = ebd.identification.localname;
            if (ebd.identification?.uuid != null)
                StrUuid = ebd.identification.uuid;
            // Major and minor are appended to the uuid string with a " - " separator, so uuid "U",
            // major 3 and minor 7 give "U - 3 - 7" after this step and the next.
            if (ebd.identification?.major != null)
                StrUuid = StrUuid + " - " + ebd.identification.major;
            if (ebd.identification?.minor != null)
                StrUuid = StrUuid + " - " + ebd.identification.minor;
            if (ebd.identification?.nid != null)
                StrUuid = ebd.identification.nid;
            if (ebd.identification?.bid != null)
                StrUuid = StrUuid + " - " + ebd.identification.bid;
            // This is assigned after localname, so when both are present LocalName shows the
            // manufacturer id.
            if (ebd.identification?.manufacturerId != null)
                LocalName = ebd.identification.manufacturerId;
            if (ebd.timestamp != null)
                FormattedTimestamp = ebd.timestamp;
            // Rssi is assigned unconditionally, so it always holds the latest record's value as
            // text.
            Rssi = ebd.rssi.ToString();
        }

        /// <summary>
        /// Columns run timestamp, MAC, local name, uuid, major, minor, nid, bid, data value, each
        /// followed by a semicolon, so the row ends with a trailing separator. Rssi is not part of
        /// the row.
        /// </summary>
        public string getFormattedCSV()
        {
            return $"{FormattedTimestamp};{StrFormattedHexaMacAdress};{LocalName};{StrUuid};{StrMajor};{StrMinor};{StrNid};{StrBid};{FormattedDataValue};";
        }
    }
}
