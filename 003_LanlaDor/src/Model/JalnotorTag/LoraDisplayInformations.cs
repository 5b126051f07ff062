/*
 * Collects the latest known readings of one LoRa tag as display strings, with " - " standing for a
 * value not yet received. update fills the backing fields straight from a JalnotorBaseData record
 * without raising PropertyChanged. merge and clone copy another instance through the setters,
 * which notify for every property. merge lets a newer instance overwrite only the fields it
 * actually has, so readings that arrive in separate records accumulate, while clone copies all
 * twelve properties, placeholders included.
 */
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using System.ComponentModel;

namespace LanlaDor.Model.JalnotorTag
{
    public class LoraDisplayInformations : INotifyPropertyChanged
    {
        /// <summary>
        /// This is the "no value" placeholder. Every field starts with it and mergeString treats it
        /// as absent, so a real reading equal to this exact text would be ignored by merge.
        /// </summary>
        private const string KEY_EMPTY = " - ";
        private string m_strTagLoraDEVEUI = KEY_EMPTY;
        private string m_strTagLoraFormat = KEY_EMPTY;
        private string m_strSensorTData = KEY_EMPTY;
        private string m_strSensorRHData = KEY_EMPTY;
        private string m_strSensorMagData = KEY_EMPTY;
        private string m_strSensorMovData = KEY_EMPTY;
        private string m_strSensorLuxData = KEY_EMPTY;
        private string m_strSensorGpsFix = KEY_EMPTY;
        /// <summary>
        /// Suffix that update appends to longitude and latitude.
        /// </summary>
        const string KEY_GPS_LONG_LAT_UNIT = "DD";
        private string m_strSensorGpsLong = KEY_EMPTY;
        private string m_strSensorGpsLat = KEY_EMPTY;
        const string KEY_BATTERY_UNIT = "mV";
        private string m_strTagLoraName = KEY_EMPTY;
        private string m_strTagLoraBatt = KEY_EMPTY;

        //INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null check makes this a no-op while nothing is subscribed.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public string TagLoraDEVEUI
        {
            get
            {
                return m_strTagLoraDEVEUI;
            }
            set
            {
                m_strTagLoraDEVEUI = value;
                OnPropertyChanged(nameof(TagLoraDEVEUI));
            }
        }
        public string TagLoraFormat // BASIC-RAW
        {
            get
            {
                return m_strTagLoraFormat;
            }
            set
            {
                m_strTagLoraFormat = value;
                OnPropertyChanged(nameof(TagLoraFormat));
            }
        }
        public string SensorTData
        {
            get
            {
                return m_strSensorTData;
            }
            set
            {
                m_strSensorTData = value;
                OnPropertyChanged(nameof(SensorTData));
            }
        }
        public string SensorRHData
        {
            get
            {
                return m_strSensorRHData;
            }
            set
            {
                m_strSensorRHData = value;
                OnPropertyChanged(nameof(SensorRHData));
            }
        }
        public string SensorMagData
        {
            get
            {
                return m_strSensorMagData;
            }
            set
            {
                m_strSensorMagData = value;
                OnPropertyChanged(nameof(SensorMagData));
            }
        }
        public string SensorMovData
        {
            get
            {
                return m_strSensorMovData;
            }
            set
            {
                m_strSensorMovData = value;
                OnPropertyChanged(nameof(SensorMovData));
            }
        }
        public string SensorLuxData
        {
            get
            {
                return m_strSensorLuxData;
            }
            set
            {
                m_strSensorLuxData = value;
                OnPropertyChanged(nameof(SensorLuxData));
            }
        }
        public string SensorGpsFix
        {
            get
            {
                return m_strSensorGpsFix;
            }
            set
            {
                m_strSensorGpsFix = value;
                OnPropertyChanged(nameof(SensorGpsFix));
            }
        }
        public string SensorGpsLong
        {
            get
            {
                return m_strSensorGpsLong;
            }
            set
            {
                m_strSensorGpsLong = value;
                OnPropertyChanged(nameof(SensorGpsLong));
            }
        }
        public string SensorGpsLat
        {
            get
            {
                return m_strSensorGpsLat;
            }
            set
            {
                m_strSensorGpsLat = value;
                OnPropertyChanged(nameof(SensorGpsLat));
            }
        }
        public string TagLoraBatt
        {
            get
            {
                return m_strTagLoraBatt;
            }
            set
            {
                m_strTagLoraBatt = value;
                OnPropertyChanged(nameof(TagLoraBatt));
            }
        }
        public string TagLoraName
        {
            get
            {
                return m_strTagLoraName;
            }
            set
            {
                m_strTagLoraName = value;
                OnPropertyChanged(nameof(TagLoraName));
            }
        }

        /// <summary>
        /// All fields keep their " - " initial values until update, merge or clone fills them.
        /// </summary>
        public LoraDisplayInformations()
        {
        }
        /// <summary>
        /// Backing fields are written directly, so no PropertyChanged is raised here; a caller that
        /// needs the view refreshed has to go through merge, clone or the setters. Fields whose
        /// source is missing are left as they were.
        /// </summary>
        public void update(JalnotorBaseData data)
        {
            //Add data to the displayedInformations one by one.
            if (data.identification?.deveui != null)
            {
                m_strTagLoraDEVEUI = data.identification.deveui;
                // Temperature is stored only when both value and unit are present, as the value
                // followed directly by the unit with no space: 21.5 and "C" give "21.5C". ToString
                // uses the current culture, so the decimal separator may differ.
                if (data.sensor?.temperature?.value != null)
                {
                    if (data.sensor.temperature?.unit != null)
                        m_strSensorTData = data.sensor.temperature.value.ToString() + data.sensor.temperature.unit;
                }
                if (data.sensor?.humidity?.value != null)
                {
                    if (data.sensor.humidity?.unit != null)
                        m_strSensorRHData = data.sensor.humidity.value.ToString() + data.sensor.humidity.unit;
                }
                // Magnetic and movement readings are stored as their counter value alone, without
                // a unit.
                if (data.sensor?.magnetic != null)
                {
                    m_strSensorMagData = data.sensor.magnetic.counter.ToString();
                }
                if (data.sensor?.movement != null)
                {
                    m_strSensorMovData = data.sensor.movement.counter.ToString();
                }
                if (data.sensor?.lux?.value != null)
                {
                    if (data.sensor.lux?.unit != null)
                        m_strSensorLuxData = data.sensor.lux.value.ToString() + data.sensor.lux.unit;
                }
                // A present gps block sets fix, longitude and latitude together; longitude 2.35,
                // for example, becomes "2.35DD".
                if (data.sensor?.gps != null)
                {
                    m_strSensorGpsFix = data.sensor.gps.fix.ToString();
                    m_strSensorGpsLong = data.sensor.gps.longitude.ToString() + KEY_GPS_LONG_LAT_UNIT;
                    m_strSensorGpsLat = data.sensor.gps.latitude.ToString() + KEY_GPS_LONG_LAT_UNIT;
                }
                if (data.identification?.localname != null)
                {
                    m_strTagLoraName = data.identification.localname;
                }
                if (data.diagnostic != null)
                {
                    // Battery is stored only for a value above zero. A null value makes the lifted
                    // comparison false, so it is skipped too, and a null unit adds nothing to the
                    // text.
                    if (data.diagnostic?.batteryVoltage?.value > 0)
                        m_strTagLoraBatt = data.diagnostic.batteryVoltage.value.ToString() + data.diagnostic.batteryVoltage.unit;
                }
            }
        }
        /// <summary>
        /// mergeString is applied to each of the twelve properties, so a field changes only where
        /// entry holds a real value. Every property is reassigned through its setter, so
        /// PropertyChanged fires for all twelve even when nothing changed. entry must not be null.
        /// </summary>
        public void merge(LoraDisplayInformations entry)
        {
            this.TagLoraDEVEUI      = mergeString(this.TagLoraDEVEUI,       entry.TagLoraDEVEUI);
            this.TagLoraFormat      = mergeString(this.TagLoraFormat,       entry.TagLoraFormat);
            this.SensorTData        = mergeString(this.SensorTData,         entry.SensorTData);
            this.SensorRHData       = mergeString(this.SensorRHData,        entry.SensorRHData);
            this.SensorMagData      = mergeString(this.SensorMagData,       entry.SensorMagData);
            this.SensorMovData      = mergeString(this.SensorMovData,       entry.SensorMovData);
            this.SensorLuxData      = mergeString(this.SensorLuxData,       entry.SensorLuxData);
            this.SensorGpsFix       = mergeString(this.SensorGpsFix,        entry.SensorGpsFix);
            this.SensorGpsLong      = mergeString(this.SensorGpsLong,       entry.SensorGpsLong);
            this.SensorGpsLat       = mergeString(this.SensorGpsLat,        entry.SensorGpsLat);
            this.TagLoraName        = mergeString(this.TagLoraName,         entry.TagLoraName);
            this.TagLoraBatt        = mergeString(this.TagLoraBatt,         entry.TagLoraBatt);
        }
        /// <summary>
        /// Every property is copied verbatim, placeholders included, so unlike merge this can
        /// replace a known reading with " - ".
        /// </summary>
        public void clone(LoraDisplayInformations entry)
        {
            this.TagLoraDEVEUI      = entry.TagLoraDEVEUI;
            this.TagLoraFormat      = entry.TagLoraFormat;
            this.SensorTData        = entry.SensorTData;
            this.SensorRHData       = entry.SensorRHData;
            this.SensorMagData      = entry.SensorMagData;
            this.SensorMovData      = entry.SensorMovData;
            this.SensorLuxData      = entry.SensorLuxData;
            this.SensorGpsFix       = entry.SensorGpsFix;
            this.SensorGpsLong      = entry.SensorGpsLong;
            this.SensorGpsLat       = entry.SensorGpsLat;
            this.TagLoraName        = entry.TagLoraName;
            this.TagLoraBatt        = entry.TagLoraBatt;
        }

        /// <summary>
        /// Returns newValue unless it is the placeholder, in which case current is kept; the two
        /// branches below both return newValue and differ only in what current held. Both arguments
        /// must be non-null, since Equals is called on each.
        /// </summary>
        private string mergeString(string current, string newValue)
        {
            // Current "21.5C" with newValue " - " keeps "21.5C", current " - " with "22C" yields
            // "22C", and "21.5C" with "22C" yields "22C".
            if(current.Equals(KEY_EMPTY) && !newValue.Equals(KEY_EMPTY))
            {
                return newValue;
            } else if(!current.Equals(KEY_EMPTY) && !newValue.Equals(KEY_EMPTY))
            {
                return newValue;
            }
            //Keep the actual content unchanged
            return current;
        }
    }
}
