using LanlaDor.Properties;
using System.Collections.Generic;

namespace LanlaDor.Views.GuiFactory.Adapter
{
    /// <summary>
    /// Which fields the Bluetooth NFC configuration screen shows: by default all of them, an
    /// adapter file can hide some.
    /// </summary>
    public class GuiFactoryAdapter
    {
        private static GuiFactoryAdapter m_instance = null;

        private GuiFactoryAdapter()
        {
        }

        public static GuiFactoryAdapter getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new GuiFactoryAdapter();
            }
            return m_instance;
        }

        /// <summary>
        /// One visible item per field of the Bluetooth NFC configuration screen, named as
        /// GuiNfcTagBleFactory names the field.
        /// </summary>
        public List<GuiAdapterItem> getNfcBledefaultAdapter()
        {
            List<string> names = new List<string>()
            {
                Resources.UcTagBleConfigureNfc_ltbFirmwareVersion,
                Resources.UcTagBleConfigureNfc_ltbName,
                Resources.UcTagBleConfigureNfc_ltbEnable,
                Resources.UcTagBleConfigureNfc_ltbPower,
                Resources.UcTagBleConfigureNfc_ltbFormat,
                Resources.UcTagBleConfigureNfc_ltbAdInterval,
                Resources.UcTagBleConfigureNfc_ltbLogInterval,
                Resources.UcTagBleConfigureNfc_ltbUUID,
                Resources.UcTagBleConfigureNfc_ltbMajor,
                Resources.UcTagBleConfigureNfc_ltbMinor,
                Resources.UcTagBleConfigureNfc_ltbNid,
                Resources.UcTagBleConfigureNfc_ltbBid,
                Resources.UcTagBleConfigureNfc_ltbLoggerEnable,
                Resources.UcTagBleConfigureNfc_ltbAccelerationThreshold,
                Resources.UcTagBleConfigureNfc_ltbManufacturerData,
                Resources.UcTagBleConfigureNfc_ltbManufacturerId,
                Resources.UcTagBleConfigureNfc_ltbMovLat,
                Resources.UcTagBleConfigureNfc_ltbMagLat
            };

            List<GuiAdapterItem> items = new List<GuiAdapterItem>();
            foreach (string name in names)
            {
                items.Add(new GuiAdapterItem() { Name = name, Visibility = true });
            }
            return items;
        }

        /// <summary>
        /// The default items with the visibility the adapter gives them: a field named in any list
        /// of the adapter takes the visibility of the last such item; names the default does not
        /// hold are added after it.
        /// </summary>
        public List<GuiAdapterItem> mergeFromAdapter(GuiAdapter adapter)
        {
            List<GuiAdapterItem> merged = getNfcBledefaultAdapter();
            foreach (KeyValuePair<string, List<GuiAdapterItem>> list in adapter.items)
            {
                foreach (GuiAdapterItem item in list.Value)
                {
                    GuiAdapterItem known = merged.Find(a => a.Name == item.Name);
                    if (known != null)
                    {
                        known.Visibility = item.Visibility;
                    }
                    else
                    {
                        merged.Add(new GuiAdapterItem() { Name = item.Name, Visibility = item.Visibility });
                    }
                }
            }
            return merged;
        }
    }
}
