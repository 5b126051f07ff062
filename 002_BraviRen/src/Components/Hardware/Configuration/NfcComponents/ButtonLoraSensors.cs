/*
 * Shows up to seven LoRa sensor names as a button caption and edits them through a modal dialog.
 * setValue stores the sensors object in m_sensors and renders the caption. A click opens the
 * dialog with that stored object, and the dialog reports back through
 * ValuesUpdated_evObjectUpdated. That handler rebuilds or adopts the result, calls setValue again
 * and raises evLoraSensorsChanged. setValue has to run before the first click, because the rebuild
 * reads m_sensors.
 */
using BraviRen.Dialog;
using SyvoMex.Interfaces;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    public class ButtonLoraSensors : Button, IUserControlBase
    {
        private const string KEY_SEP = ", ";

        /// <summary>
        /// Last value passed to setValue. It is handed to the dialog, and it supplies the list of
        /// allowed names when a list of strings comes back.
        /// </summary>
        private TagLora.SensorsProperties m_sensors;
        private Window m_owner;

        public event LoraSensorsChangedEventHandler evLoraSensorsChanged;

        public ButtonLoraSensors(Window parent = null)
        {
            m_owner = parent;
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            this.Click += ButtonLoraSensors_Click;
        }

        public void localizeComponents()
        {
        }

        public void setValue(TagLora.SensorsProperties sensors)
        {
            m_sensors = sensors;

            this.Content = getFormatedSensors(sensors);
        }

        public string getValue()
        {
            return this.Content.ToString();
        }

        /// <summary>
        /// Sensor1 is written bare, and each later slot whose value is set gets a ", " prefix. So
        /// Sensor1 "temp" and Sensor3 "hum" give "temp, hum". Null sensors, or no set values, give
        /// an empty string.
        /// </summary>
        public string getFormatedSensors(TagLora.SensorsProperties sensors)
        {
            string s = string.Empty;
            if (sensors != null)
            {
                if(sensors.Sensor1 != null && sensors.Sensor1.value != null)
                {
                    s += sensors.Sensor1.value.ToString();
                }
                if (sensors.Sensor2 != null && sensors.Sensor2.value != null)
                {
                    s += KEY_SEP + sensors.Sensor2.value.ToString();
                }
                if (sensors.Sensor3 != null && sensors.Sensor3.value != null)
                {
                    s += KEY_SEP + sensors.Sensor3.value.ToString();
                }
                if (sensors.Sensor4 != null && sensors.Sensor4.value != null)
                {
                    s += KEY_SEP + sensors.Sensor4.value.ToString();
                }
                if (sensors.Sensor5 != null && sensors.Sensor5.value != null)
                {
                    s += KEY_SEP + sensors.Sensor5.value.ToString();
                }
                if (sensors.Sensor6 != null && sensors.Sensor6.value != null)
                {
                    s += KEY_SEP + sensors.Sensor6.value.ToString();
                }
                if (sensors.Sensor7 != null && sensors.Sensor7.value != null)
                {
                    s += KEY_SEP + sensors.Sensor7.value.ToString();
                }
            }
            
            return s;
        }

        /// <summary>
        /// Builds a fresh object that shares the items list of m_sensors and fills Sensor1 to
        /// Sensor7 in list order. Each chosen name goes into the first empty slot, with both value
        /// and init set to the name. Names absent from items are skipped, a repeated name takes two
        /// slots, and names after the seventh filled slot are dropped. With items {temp, hum, co2}
        /// and input [hum, x, temp], Sensor1 is hum and Sensor2 is temp.
        /// </summary>
        private TagLora.SensorsProperties updateLoraSensors(List<string> lSensors)
        {
            TagLora.SensorsProperties ret = new TagLora.SensorsProperties();
            ret.items = m_sensors.items;
            foreach (var sensor in lSensors)
            {
                if (ret.items.Contains(sensor))
                {
                    if (ret.Sensor1 == null)
                    {
                        ret.Sensor1 = new JsonField();
                        ret.Sensor1.value = sensor;
                        ret.Sensor1.init = sensor;
                    }
                    else if (ret.Sensor2 == null)
                    {
                        ret.Sensor2 = new JsonField();
                        ret.Sensor2.value = sensor;
                        ret.Sensor2.init = sensor;
                    }
                    else if (ret.Sensor3 == null)
                    {
                        ret.Sensor3 = new JsonField();
                        ret.Sensor3.value = sensor;
                        ret.Sensor3.init = sensor;
                    }
                    else if (ret.Sensor4 == null)
                    {
                        ret.Sensor4 = new JsonField();
                        ret.Sensor4.value = sensor;
                        ret.Sensor4.init = sensor;
                    }
                    else if (ret.Sensor5 == null)
                    {
                        ret.Sensor5 = new JsonField();
                        ret.Sensor5.value = sensor;
                        ret.Sensor5.init = sensor;
                    }
                    else if (ret.Sensor6 == null)
                    {
                        ret.Sensor6 = new JsonField();
                        ret.Sensor6.value = sensor;
                        ret.Sensor6.init = sensor;
                    }
                    else if (ret.Sensor7 == null)
                    {
                        ret.Sensor7 = new JsonField();
                        ret.Sensor7.value = sensor;
                        ret.Sensor7.init = sensor;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// A list of names is rebuilt into slots, and a ready sensors object is taken as it is. Any
        /// other target leaves the empty object created here.
        /// </summary>
        private void ValuesUpdated_evObjectUpdated(object sender, object target)
        {
            TagLora.SensorsProperties modifiedTag = new TagLora.SensorsProperties();
            if (target is List<string>)
            {
                modifiedTag = updateLoraSensors(target as List<string>);
            }
            if (target is TagLora.SensorsProperties)
            {
                modifiedTag = target as TagLora.SensorsProperties;
            }
            // The caption and m_sensors are updated before the event fires, so handlers that call
            // getValue see the new text.
            setValue(modifiedTag);
            evLoraSensorsChanged?.Invoke(this, modifiedTag);
            return;
        }

        private void ButtonLoraSensors_Click(object sender, RoutedEventArgs e)
        {
            DialogFactory.getLoraSensorsConfiguration(new NotifyObjectUpdatedEventHandler(ValuesUpdated_evObjectUpdated), m_sensors, m_owner).ShowDialog();
        }
    }
}
