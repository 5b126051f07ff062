/*
 * Lets the user build a list of sensor names, picked from a combo box and shown as removable
 * display items stacked in the dialog. setValues fills the combo box with the sensor catalogue
 * from a TagLora.SensorsProperties and rebuilds the shown items from its Sensor1 to Sensor7
 * fields. The add button and each item's remove event then change the list. The name list and the
 * stacked controls are kept index-for-index in step, and updateIds renumbers the items after every
 * change so that an item's id is its position. getValues and evObjectUpdated hand out that name
 * list.
 */
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration.NfcComponents;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Logique d'interaction pour LoraSensorsInputItems.xaml
    /// </summary>
    public partial class LoraSensorsInputItems : UserControl, IDialogInterface
    {

        /// <summary>
        /// Bound of the setValues loop, one pass per property from Sensor1 to Sensor7.
        /// </summary>
        private const int iMaxSensors = 7;
        /// <summary>
        /// Catalogue of selectable sensor names given to the combo box, replaced whenever
        /// setListSensors runs.
        /// </summary>
        private List<string> m_listFullSensors = new List<string>();
        /// <summary>
        /// Names currently shown, in the same order as stackedSensors.Children, so one index
        /// addresses both collections.
        /// </summary>
        private List<string> m_instanciedSensors = new List<string>();

        public LoraSensorsInputItems()
        {
            InitializeComponent();
            this.initializeInternalCompnents();
            this.localize();
        }


        public void initializeInternalCompnents()
        {

            this.btnAddSensor.setPictogram(SyvoMex.Icons.SegeoPictogram.Add);
            this.btnAddSensor.evCircleButtonClick += BtnAddSensor_evCircleButtonClick;
            this.tbError.Text = string.Empty;

        }

        public void localize()
        {

            // The locale is set to the current thread culture before any lookup, so the keys below
            // resolve in the UI language.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            this.btnAddSensor.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Add"));
            this.btnAddSensor.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Add_Item"));
            this.cbbSensorsAvailable.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("LoraSensorsInputItems_SensorsAvailable"));
        }

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public object getValues()
        {
            // Returns the field itself rather than a copy, so a caller holding it sees later adds
            // and removes.
            return this.m_instanciedSensors;
        }

        public void onNotifyUpdate(object target)
        {
            this.evObjectUpdated?.Invoke(this, this.getValues());
        }

        public void setValues(object value)
        {
            // A value of any other type is ignored and leaves the control unchanged.
            if (value is TagLora.SensorsProperties)
            {

                TagLora.SensorsProperties sensors = value as TagLora.SensorsProperties;

                if (null != sensors)
                {

                    //Set Sensors available
                    if (null != sensors.items)
                    {
                        // The catalogue is rebuilt only when items is non-null; otherwise the
                        // combo box keeps its previous entries.
                        List<string> listSensorsAvailable = new List<string>();
                        foreach (dynamic element in sensors.items)
                        {
                            listSensorsAvailable.Add(element.ToString());
                        }
                        this.setListSensors(listSensorsAvailable);
                    }

                    //Get Sensors instancied
                    this.m_instanciedSensors.Clear();
                    // Both collections are cleared together so their indexes start aligned.
                    this.stackedSensors.Children.Clear();
                    // Each index checks only its own property, so null sensors are skipped and the
                    // rest close up. For example, Sensor1 "a", Sensor2 null and Sensor3 "c" give
                    // the list ["a","c"], and updateIds then numbers them 0 and 1.
                    for (int index = 0; index < LoraSensorsInputItems.iMaxSensors; index++)
                    {

                        if (0 == index && null != sensors.Sensor1)
                        {
                            this.addSensor(sensors.Sensor1);
                        }
                        else if (1 == index && null != sensors.Sensor2)
                        {
                            this.addSensor(sensors.Sensor2);
                        }
                        else if (2 == index && null != sensors.Sensor3)
                        {
                            this.addSensor(sensors.Sensor3);
                        }
                        else if (3 == index && null != sensors.Sensor4)
                        {
                            this.addSensor(sensors.Sensor4);
                        }
                        else if (4 == index && null != sensors.Sensor5)
                        {
                            this.addSensor(sensors.Sensor5);
                        }
                        else if (5 == index && null != sensors.Sensor6)
                        {
                            this.addSensor(sensors.Sensor6);
                        }
                        else if (6 == index && null != sensors.Sensor7)
                        {
                            this.addSensor(sensors.Sensor7);
                        }
                    }
                    // addSensor(string) does not number items, so numbering runs once after all
                    // sensors are added.
                    this.updateIds();
                }
            }
        }

        /// <summary>
        /// A field's value is preferred over its init, and either one is turned into text through
        /// dynamic ToString. If the field is null, or both value and init are null, nothing is
        /// added.
        /// </summary>
        private void addSensor(JsonField field)
        {

            if(null != field)
            {
                if(null != field.value)
                {
                    this.addSensor((field.value as dynamic).ToString());
                }
                else if(null != field.init)
                {
                    this.addSensor((field.init as dynamic).ToString());
                }
            }
            
        }

        /// <summary>
        /// Appends to the name list and to the stack in the same order to keep them aligned, and
        /// clears any error text. Renumbering is left to the caller.
        /// </summary>
        private void addSensor(string sensorName)
        {

            this.m_instanciedSensors.Add(sensorName);

            LoraSensorsDisplayItem element = new LoraSensorsDisplayItem();
            element.setValue(sensorName);
            // Each item reports its own removal through Item_evRemoveSensor, passing its id as
            // text.
            element.evRemove += Item_evRemoveSensor;

            this.stackedSensors.Children.Add(element);
            this.tbError.Text = string.Empty;
        }

        /// <summary>
        /// Copies the caller's list, so later changes to the argument do not reach the catalogue,
        /// then preselects the first entry.
        /// </summary>
        public void setListSensors(List<string> sensors)
        {
            this.m_listFullSensors.Clear();
            foreach (string sensor in sensors)
            {
                this.m_listFullSensors.Add(sensor);
            }

            this.cbbSensorsAvailable.addValues(this.m_listFullSensors);
            this.cbbSensorsAvailable.setSelectedIndex(0);

        }


        /// <summary>
        /// Walks the stacked children and gives each IDialogControl a consecutive id starting at 0.
        /// Those ids are the positions that Item_evRemoveSensor uses as indexes.
        /// </summary>
        private void updateIds()
        {
            int iterator = 0;
            foreach (var field in this.stackedSensors.Children)
            {
                if (field is IDialogControl)
                {
                    ((field as IDialogControl)).setId(iterator++, -1);
                }
            }
        }

        private void BtnAddSensor_evCircleButtonClick(object sender)
        {
            bool bSensorAlreadyExist = false;
            // The duplicate check is an exact, case-sensitive string comparison, and a name
            // already shown is ignored without any message.
            string sensorToAdd = this.cbbSensorsAvailable.getSelectedValue();
            foreach (string values in m_instanciedSensors)
            {
                if (sensorToAdd.Equals(values))
                {
                    bSensorAlreadyExist = true;
                    break;
                }
            }

            if (!bSensorAlreadyExist)
            {
                this.addSensor(sensorToAdd);
                updateIds();
            }
        }

        /// <summary>
        /// The id is parsed into an index, and that position is removed from both the stack and the
        /// name list to keep them aligned. Renumbering then shifts later items down: removing id 1
        /// from ["a","b","c"] leaves ["a","c"], and "c" now has id 1.
        /// </summary>
        private void Item_evRemoveSensor(object sender, string id)
        {
            if (null != id)
            {
                int iId = -1;
                try
                {
                    int.TryParse(id, out iId);
                }
                catch
                {

                }

                if (-1 != iId)
                {
                    this.stackedSensors.Children.RemoveAt(iId);
                    this.m_instanciedSensors.RemoveAt(iId);
                }

                updateIds();
            }
        }

    }
}
