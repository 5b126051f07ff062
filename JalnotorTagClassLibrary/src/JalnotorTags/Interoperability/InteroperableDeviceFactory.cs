using System;
using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames.Wrapper;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.ParseCustomFrame;

namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability
{
    /// <summary>
    /// Turns what a device sent (a BLE advertisement in hexadecimal) into its interoperable
    /// record: name, manufacturer data, iBeacon and Eddystone identifiers, and the sensor values
    /// of its service data sections, or of its manufacturer data read through a custom frame.
    /// </summary>
    public class InteroperableDeviceFactory
    {
        private static InteroperableDeviceFactory m_oInstance;

        private InteroperableDeviceFactory()
        {
        }

        public static InteroperableDeviceFactory getInstance()
        {
            if (m_oInstance == null) m_oInstance = new InteroperableDeviceFactory();
            return m_oInstance;
        }

        /// <summary>
        /// The record of a payload decoded with the standard frame of the technology; null when
        /// the payload cannot be read.
        /// </summary>
        public JalnotorBaseData get(JalnotorTagTechno techno, string payload)
        {
            return get(techno, payload, FrameDefinition.Default);
        }

        public JalnotorBaseData get(JalnotorTagTechno techno, string payload, FrameDefinition definition)
        {
            List<AdvertisingSection> sections;
            try
            {
                // Only a FormatException becomes null; other exceptions reach the caller.
                sections = AdvertisingSection.parse(payload);
            }
            catch (FormatException)
            {
                return null;
            }
            JalnotorBaseData data = new JalnotorBaseData
            {
                techno = techno,
                version = JalnotorModelVersion.get(),
                payload = payload,
                identification = new JalnotorIdenficationObject()
            };
            // Sections are applied in order, so a later section of the same kind overwrites the
            // values of an earlier one; for example, the last name section sets localname.
            foreach (AdvertisingSection section in sections)
            {
                readSection(data, section);
            }
            return data;
        }

        /// <summary>
        /// The record of a payload whose manufacturer data (after the company identifier) follows
        /// a custom frame definition; null when the payload or the definition cannot be read.
        /// </summary>
        public JalnotorBaseData get(JalnotorTagTechno techno, string payload, string customFrame)
        {
            // The default decoding fills identification and the standard sensor values first.
            // Custom frame fields then overwrite the sensors they name.
            JalnotorBaseData data = get(techno, payload, FrameDefinition.Default);
            if (data == null) return null;
            try
            {
                AdvertisingSection manufacturer = AdvertisingSection.parse(payload).Find(s => s.Type == AdvertisingSection.TYPE_MANUFACTURER_DATA && s.Data.Length >= 2);
                // A payload with no manufacturer data gives null, even though the default decoding
                // succeeded.
                if (manufacturer == null) return null;
                // The two-byte company identifier is dropped, so 10 bytes of manufacturer data
                // give an 8-byte frame.
                byte[] frame = new byte[manufacturer.Data.Length - 2];
                Array.Copy(manufacturer.Data, 2, frame, 0, frame.Length);
                List<PayloadFrameCustomItem> items = CustomFrameParser.parse(frame, OutputPayloadWrapper.wrap(FramecustomWrapper.unwrap(customFrame)));
                foreach (PayloadFrameCustomItem item in items)
                {
                    setSensor(data, item.item.name, item.value, item.item.unit);
                }
                return data;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static void readSection(JalnotorBaseData data, AdvertisingSection section)
        {
            byte[] d = section.Data;
            switch (section.Type)
            {
                case AdvertisingSection.TYPE_SHORT_NAME:
                case AdvertisingSection.TYPE_COMPLETE_NAME:
                    data.identification.localname = System.Text.Encoding.UTF8.GetString(d);
                    break;
                case AdvertisingSection.TYPE_MANUFACTURER_DATA:
                    if (d.Length < 2) break;
                    // manufacturerId holds the whole manufacturer data in hexadecimal, company
                    // identifier included.
                    data.identification.manufacturerId = AdvertisingSection.toHex(d, 0, d.Length);
                    // The company identifier is little-endian: d[0] is its low byte.
                    int company = d[0] | (d[1] << 8);
                    // iBeacon layout: type 0x02 and length 0x15, a 16-byte UUID at 4, then major
                    // at 20 and minor at 22 (both big-endian), then the power byte at 24. That
                    // makes 25 bytes in all.
                    if (company == AdvertisingTools.COMPANY_IBEACON && d.Length >= 25 && d[2] == 0x02 && d[3] == 0x15)
                    {
                        data.identification.uuid = AdvertisingSection.toHex(d, 4, 16);
                        data.identification.major = ((d[20] << 8) | d[21]).ToString();
                        data.identification.minor = ((d[22] << 8) | d[23]).ToString();
                    }
                    break;
                case AdvertisingSection.TYPE_SERVICE_DATA_16:
                    readServiceData(data, section.ServiceUuid, d);
                    break;
            }
        }

        private static void readServiceData(JalnotorBaseData data, int uuid, byte[] d)
        {
            // d still starts with the two service UUID bytes, so the service payload begins at
            // d[2] and n is its length.
            int n = d.Length - 2;
            switch (uuid)
            {
                case AdvertisingTools.UUID_EDDYSTONE:
                    // Only the Eddystone UID frame (type 0x00) is read. It has the frame type, a
                    // power byte, a 10-byte namespace at 4 and a 6-byte instance at 14, 18 bytes
                    // in all.
                    if (n >= 18 && d[2] == 0x00)
                    {
                        data.identification.nid = AdvertisingSection.toHex(d, 4, 10);
                        data.identification.bid = AdvertisingSection.toHex(d, 14, 6);
                    }
                    break;
                case AdvertisingTools.UUID_TEMPERATURE:
                case AdvertisingTools.UUID_HEALTH_THERMOMETER:
                    // Signed 16-bit little-endian hundredths of a degree: 0x0A 0x09 gives 2314,
                    // which is 23.14 °C, and 0xFF 0xFF gives -0.01 °C.
                    if (n >= 2) sensor(data).temperature = new JalnotorValueObject { value = (short)(d[2] | (d[3] << 8)) / 100.0, unit = "°C" };
                    break;
                case AdvertisingTools.UUID_HUMIDITY:
                    // Humidity is a single unsigned byte in whole percent.
                    if (n >= 1) sensor(data).humidity = new JalnotorValueObject { value = d[2], unit = "%" };
                    break;
                case AdvertisingTools.UUID_ANALOG:
                    if (n >= 2) sensor(data).analoginput = new JalnotorValueObject { value = d[2] | (d[3] << 8), unit = "mV" };
                    break;
                case AdvertisingTools.UUID_ANGLE:
                    if (n >= 6)
                    {
                        JalnotorValueObject[] angles = new JalnotorValueObject[3];
                        // Three signed 16-bit little-endian angles, at d[2], d[4] and d[6].
                        for (int i = 0; i < 3; i++) angles[i] = new JalnotorValueObject { value = (short)(d[2 + 2 * i] | (d[3 + 2 * i] << 8)), unit = "°" };
                        sensor(data).angular = angles;
                    }
                    break;
                case AdvertisingTools.UUID_PROXIR:
                    // Distance is an unsigned 16-bit little-endian value; any non-zero byte at
                    // d[4] counts as integrity.
                    if (n >= 3) sensor(data).proxir = new JalnotorProxirObject { distance = d[2] | (d[3] << 8), integrity = d[4] != 0 };
                    break;
                case AdvertisingTools.UUID_BATTERY:
                    if (n >= 2)
                    {
                        if (data.diagnostic == null) data.diagnostic = new JalnotorDiagnosticObject();
                        data.diagnostic.batteryVoltage = new JalnotorValueObject { value = d[2] | (d[3] << 8), unit = "mV" };
                    }
                    break;
                case AdvertisingTools.UUID_MOVEMENT:
                    if (n >= 3) sensor(data).movement = counter(d);
                    break;
                case AdvertisingTools.UUID_MAGNETIC:
                    if (n >= 3) sensor(data).magnetic = counter(d);
                    break;
                case AdvertisingTools.UUID_PIR:
                    if (n >= 3) sensor(data).pir = counter(d);
                    break;
                case AdvertisingTools.UUID_DIGITAL_INPUT:
                    if (n >= 3) sensor(data).digitalinput = counter(d);
                    break;
                case AdvertisingTools.UUID_DIGITAL_OUTPUT:
                    if (n >= 3) sensor(data).digitaloutput = counter(d);
                    break;
            }
        }

        /// <summary>
        /// A counter is a level byte followed by a 16-bit little-endian count, which is why the
        /// cases above need three bytes.
        /// </summary>
        private static JalnotorCounterObject counter(byte[] d)
        {
            return new JalnotorCounterObject { level = d[2], counter = d[3] | (d[4] << 8) };
        }

        private static JalnotorSensorObject sensor(JalnotorBaseData data)
        {
            if (data.sensor == null) data.sensor = new JalnotorSensorObject();
            return data.sensor;
        }

        /// <summary>
        /// Puts a custom frame field in the record when its name is one of the record's sensors
        /// (temperature, humidity, analoginput, lux, movement, magnetic, pir, digitalinput,
        /// digitaloutput, battery); other fields stay in the payload only.
        /// </summary>
        private static void setSensor(JalnotorBaseData data, string name, object value, string unit)
        {
            // Only values boxed as double are taken; integers and strings are ignored. A null unit
            // falls back to the default for the sensor.
            if (!(value is double v)) return;
            switch (name.ToLower())
            {
                case "temperature": sensor(data).temperature = new JalnotorValueObject { value = v, unit = unit ?? "°C" }; break;
                case "humidity": sensor(data).humidity = new JalnotorValueObject { value = v, unit = unit ?? "%" }; break;
                case "analoginput": sensor(data).analoginput = new JalnotorValueObject { value = v, unit = unit ?? "mV" }; break;
                case "lux": sensor(data).lux = new JalnotorValueObject { value = v, unit = unit ?? "lx" }; break;
                // The cast truncates toward zero (3.9 gives 3), and level is left unset.
                case "movement": sensor(data).movement = new JalnotorCounterObject { counter = (int)v }; break;
                case "magnetic": sensor(data).magnetic = new JalnotorCounterObject { counter = (int)v }; break;
                case "pir": sensor(data).pir = new JalnotorCounterObject { counter = (int)v }; break;
                case "digitalinput": sensor(data).digitalinput = new JalnotorCounterObject { counter = (int)v }; break;
                case "digitaloutput": sensor(data).digitaloutput = new JalnotorCounterObject { counter = (int)v }; break;
                case "battery":
                    if (data.diagnostic == null) data.diagnostic = new JalnotorDiagnosticObject();
                    data.diagnostic.batteryVoltage = new JalnotorValueObject { value = v, unit = unit ?? "mV" };
                    break;
            }
        }
    }
}
