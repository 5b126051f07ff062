namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data
{
    /// <summary>
    /// One value of a record, ready to display: its name, its value as text (and as a number when
    /// it is one) and its unit.
    /// </summary>
    public class AdvertisingValue
    {
        public string StrDataName;
        public string StrDataValue;
        public string StrDataUnit;
        public double DValue;

        public bool isThermometer()
        {
            return StrDataName == AdvertisingTools.getKeyTemperature() || StrDataName == AdvertisingTools.getKeyHealthThermometer();
        }

        public bool isHumidity()
        {
            return StrDataName == AdvertisingTools.getKeyHumidity();
        }

        public bool isAngular()
        {
            return StrDataName == AdvertisingTools.getKeyAngX() || StrDataName == AdvertisingTools.getKeyAngY() || StrDataName == AdvertisingTools.getKeyAngZ();
        }

        public bool isMov()
        {
            return StrDataName != null && StrDataName.StartsWith(AdvertisingTools.KEY_MOVEMENT);
        }

        public bool isMag()
        {
            return StrDataName != null && StrDataName.StartsWith(AdvertisingTools.KEY_MAGNETIC);
        }
    }
}
