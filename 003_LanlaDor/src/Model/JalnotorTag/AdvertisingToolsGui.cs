/*
 * Picks an icon for a Bluetooth tag from the data it reports. One overload tests a raw advertising
 * string through the AdvertisingTools predicates. The other parses the device's stored JSON into
 * JalnotorBaseData and checks which sensor fields are present. Both start from ContactInfo and
 * return it when nothing matches.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using LanlaDor.Views.Icons;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;

namespace LanlaDor.Model.JalnotorTag
{
    public class AdvertisingToolsGui
    {
        public static EnuAvailablePictogram getAssociatedPictorgam(string _strInputRawData)
        {
            EnuAvailablePictogram e_pict = EnuAvailablePictogram.ContactInfo;

            // Battery sits outside the else-if chain below, so any sensor match there replaces
            // Battery5; Battery5 is returned only when no later test matches.
            if (AdvertisingTools.isBatteryInformations(_strInputRawData) == true)
            {
                e_pict = EnuAvailablePictogram.Battery5;
            }

            // Only the first match in this chain counts, so a health thermometer wins over every
            // later test; both thermometer kinds map to Frigid, and magnetic and movement both map
            // to Streaming.
            if (AdvertisingTools.isHealthThermometer(_strInputRawData) == true)
            {
                e_pict = EnuAvailablePictogram.Frigid;
            }
            else if (AdvertisingTools.isThermometer(_strInputRawData) == true)
            {
                e_pict = EnuAvailablePictogram.Frigid;
            }
            else if (AdvertisingTools.isHumidity(_strInputRawData) == true)
            {
                e_pict = EnuAvailablePictogram.Vibrate;
            }
            else if (AdvertisingTools.isMag(_strInputRawData) == true)
            {
                e_pict = EnuAvailablePictogram.Streaming;
            }
            else if (AdvertisingTools.isMov(_strInputRawData) == true)
            {
                e_pict = EnuAvailablePictogram.Streaming;
            }
            else if (AdvertisingTools.isAngle(_strInputRawData) == true)
            {
                e_pict = EnuAvailablePictogram.Accept;
            }
            else if (AdvertisingTools.isAnalog(_strInputRawData) == true)
            {
                e_pict = EnuAvailablePictogram.Shuffle;
            }
            else if (AdvertisingTools.isRainfall(_strInputRawData) == true)
            {
                e_pict = EnuAvailablePictogram.LEDLight;
            }
            return e_pict;
        }

        /// <summary>
        /// _ble must not be null, and only bleBase.sensor decides the icon; with no sensor block
        /// the result stays ContactInfo.
        /// </summary>
        public static EnuAvailablePictogram getAssociatedPictorgam(BleDevice _ble)
        {
            EnuAvailablePictogram e_pict = EnuAvailablePictogram.ContactInfo;

            JalnotorBaseData bleBase = new JalnotorBaseData();
            bleBase.fromJson(_ble.jalnotor_base_object_json);
            if(bleBase.sensor != null)
            {
                // These are independent ifs, so the last non-null field wins: a tag with
                // temperature and humidity gets Drop, and one that also reports pir gets LEDLight.
                if(bleBase.sensor.temperature != null)
                {
                    e_pict = EnuAvailablePictogram.Frigid;
                }

                if(bleBase.sensor.humidity != null)
                {
                    e_pict = EnuAvailablePictogram.Drop;
                }

                if(bleBase.sensor.magnetic != null)
                {
                    e_pict = EnuAvailablePictogram.Streaming;
                }

                if(bleBase.sensor.movement != null)
                {
                    e_pict = EnuAvailablePictogram.Streaming;
                }

                if(bleBase.sensor.angular != null)
                {
                    e_pict = EnuAvailablePictogram.Accept;
                }

                if(bleBase.sensor.analoginput != null)
                {
                    e_pict = EnuAvailablePictogram.Shuffle;
                }

                if (bleBase.sensor.pir != null)
                {
                    e_pict = EnuAvailablePictogram.LEDLight;
                }
            }
            

            return e_pict;
        }

    }
}
