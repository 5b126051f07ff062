/*
 * Builds new tag configuration objects from the controls of the NFC configuration page, for BLE
 * tags (TagBle, TagBleBase200) and Quuppa tags (TagQp). Each builder picks a firmware version and
 * asks TagFactory for an instance of that version. It sets the title to that version, copies info
 * from the current tag, and fills properties from whichever controls appear in a dictionary keyed
 * by resource names. The min and max builders read textboxes through manageJsonField and take the
 * version from a version textbox when one is found. The enum builders copy item lists out of
 * button CommandParameter values and always use the latest firmware version. An empty dictionary
 * yields a blank tag of the matching type instead of a versioned instance.
 */
using LanlaDor.Views.Navigation.Components;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using System.Collections.Generic;
using System.Windows.Controls;
using C = BraviRen.Components.Basics;

namespace LanlaDor.Views.GuiFactory
{
    using Properties = LanlaDor.Properties.Resources;

    /// <summary>
    /// Fabrique des éléments d'interfaces de configurations de TAG BLE
    /// via la page de configuration NFC
    /// </summary>
    public partial class GuiNfcTagBleFactory
    {
        #region méthodes publiques
        /// <summary>
        /// Met à jour les constantes max du tag
        /// </summary>
        public static object? updateTagQpMaxValues(Dictionary<string, UserControl> components, TagQp? currentTag)
        {
            // Routes to the TagQp overload and passes EnuJsonProperty.maximum as the target
            // property handed to manageJsonField for every present field.
            return updateTagAddditionnalValues(components, EnuJsonProperty.maximum, currentTag);
        }

        /// <summary>
        /// Met à jour les constantes min du tag
        /// </summary>
        public static object? updateTagMinValues(Dictionary<string, UserControl> components, TagBle? currentTag)
        {
            // Same routing with EnuJsonProperty.minimum, but the TagBle overload is chosen because
            // currentTag is typed TagBle.
            return updateTagAddditionnalValues(components, EnuJsonProperty.minimum, currentTag);
        }

        /// <summary>
        /// Met à jour les constantes min du tag
        /// </summary>
        public static object? updateTagQpMinValues(Dictionary<string, UserControl> components, TagQp? currentTag)
        {
            // Quuppa counterpart of the minimum builder, resolved to the TagQp overload by the
            // currentTag type.
            return updateTagAddditionnalValues(components, EnuJsonProperty.minimum, currentTag);
        }

        /// <summary>
        /// Met à jour les données du tag
        /// </summary>
        public static object? updateTagEnumValues(Dictionary<string, Button> components, TagBle? currentTag)
        {
            // An empty dictionary returns a default TagBle at once, with no version lookup and
            // nothing copied from currentTag.
            if (components.Count <= 0)
            {
                return new TagBle();
            }

            string version = "";
            // The version always comes from the BLE factory's latest firmware, never from a
            // control on the page; the empty initial value is overwritten immediately.
            version = TagBleFactory.getInstance().getLastFirmwareVersion();

            // On crée un nouvel objet conforme à la version choisie
            object newTag = TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, version);

            // Only a TagBleBase200 is filled; any other object the factory returns is passed back
            // untouched, without title, info or properties.
            if (newTag is TagBleBase200)
            {
                // Records whether at least one of the three list buttons supplied a list, which
                // decides further down whether properties is kept at all.
                bool isCurrentComponent = false;
                TagBleBase200 concretTag = newTag as TagBleBase200;
                concretTag.title = version;
                // The title is set to the version string and info is carried over from currentTag,
                // so the new tag keeps the current tag's identity under the chosen version.
                concretTag.info = currentTag.info;

                // The properties object, each JsonField and its items list are created on demand
                // so that the copies below never write into null.
                if (concretTag.properties == null)
                {
                    concretTag.properties = new GenericProperties();
                }

                // A button counts only if its key is present and its CommandParameter is a
                // List<object>; a missing key or any other parameter type leaves Power as the
                // factory built it.
                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbPower) && components[Properties.UcTagBleConfigureNfc_ltbPower].CommandParameter is List<object>)
                {
                    if (concretTag.properties.Power == null)
                    {
                        concretTag.properties.Power = new JsonField();
                    }

                    if (concretTag.properties.Power.items == null)
                    {
                        concretTag.properties.Power.items = new List<object>();
                    }

                    // Clearing before copying makes the items mirror the button's list exactly: a
                    // parameter list [a, b] gives items [a, b] whatever the instance held before.
                    concretTag.properties.Power.items.Clear();
                    foreach (object o in components[Properties.UcTagBleConfigureNfc_ltbPower].CommandParameter as List<object>)
                    {
                        concretTag.properties.Power.items.Add(o);
                    }

                    isCurrentComponent = true;
                }

                // Format follows the same pattern as Power, with its own button key and the same
                // List<object> requirement.
                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbFormat) && components[Properties.UcTagBleConfigureNfc_ltbFormat].CommandParameter is List<object>)
                {
                    if (concretTag.properties.Format == null)
                    {
                        concretTag.properties.Format = new JsonField();
                    }

                    if (concretTag.properties.Format.items == null)
                    {
                        concretTag.properties.Format.items = new List<object>();
                    }

                    concretTag.properties.Format.items.Clear();
                    foreach (object o in components[Properties.UcTagBleConfigureNfc_ltbFormat].CommandParameter as List<object>)
                    {
                        concretTag.properties.Format.items.Add(o);
                    }

                    isCurrentComponent = true;
                }

                // MagLat is handled the same way, and is the last of the three lists this method
                // copies.
                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbMagLat) && components[Properties.UcTagBleConfigureNfc_ltbMagLat].CommandParameter is List<object>)
                {
                    if (concretTag.properties.MagLat == null)
                    {
                        concretTag.properties.MagLat = new JsonField();
                    }

                    if (concretTag.properties.MagLat.items == null)
                    {
                        concretTag.properties.MagLat.items = new List<object>();
                    }

                    concretTag.properties.MagLat.items.Clear();
                    foreach (object o in components[Properties.UcTagBleConfigureNfc_ltbMagLat].CommandParameter as List<object>)
                    {
                        concretTag.properties.MagLat.items.Add(o);
                    }

                    isCurrentComponent = true;
                }

                // When none of Power, Format or MagLat had a list, properties is set to null, so
                // the tag carries only title and info.
                if (!isCurrentComponent)
                {
                    concretTag.properties = null;
                }
            }

            // The result is typed object, so callers must test its type; it is a TagBleBase200
            // only when the factory built one for the latest version.
            return newTag;
        }

        /// <summary>
        /// Met à jour les données du tag
        /// </summary>
        public static object? updateTagQpEnumValues(Dictionary<string, Button> components, TagQp? currentTag)
        {
            // An empty dictionary returns a default TagQp, mirroring the BLE enum builder.
            if (components.Count <= 0)
            {
                return new TagQp();
            }

            string version = "";
            // The version is always the Quuppa factory's latest firmware; no version control is
            // consulted.
            version = TagQpFactory.getInstance().getLastFirmwareVersion();

            // On crée un nouvel objet conforme à la version choisie
            object newTag = TagFactory.getInstance().createInstance(JalnotorTagTechno.Quuppa, version);

            // Only a TagQp instance gets the version as its title and the current tag's info.
            if (newTag is TagQp)
            {
                // On partage les données actuelles avec le nouvel objet qui vient d'être crée à l'instant
                int i = 0;

                TagQp concretTag = newTag as TagQp;
                concretTag.title = version;
                concretTag.info = currentTag.info;

                if (concretTag.properties == null)
                {
                    concretTag.properties = new TagQp.Properties();
                }

                if (i == 0)
                {
                    concretTag.properties = null;
                }
            }

            return newTag;
        }
        /// <summary>
        /// Met à jour les données du tag addditionnel
        /// </summary>
        public static object? updateTagAddditionnalValues(Dictionary<string, UserControl> components, EnuJsonProperty targetProperty, TagBle currentTag)
        {
            // An empty dictionary returns a default TagBle, skipping the version lookup, the
            // property filling and the TagBleTools.substract call at the end.
            if (components.Count <= 0)
            {
                return new TagBle();
            }

            string version = "";
            // When a version textbox is found among the components, its value wins over the
            // factory's latest firmware version, so the instance matches the version shown on the
            // page.
            C.LabelizedTextbox versionComponent = getVersionComponent(components);

            // Récupération de la version
            version = versionComponent != null ? versionComponent.getValue() : TagBleFactory.getInstance().getLastFirmwareVersion();

            // On crée un nouvel objet conforme à la version choisie
            object newTag = TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, version);

            // Only a TagBleBase200 has its properties filled; for any other type these steps are
            // skipped, but the substract call below still runs.
            if (newTag is TagBleBase200)
            {
                TagBleBase200 concretTag = newTag as TagBleBase200;
                concretTag.title = version;
                concretTag.info = currentTag.info;

                // Each present field reads its control as a UcGridTextbox and passes the existing
                // JsonField of the new instance to manageJsonField, storing whatever that call
                // returns back into the same property.
                if (concretTag.properties == null)
                {
                    concretTag.properties = new GenericProperties();
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbAdInterval))
                {
                    // AdvRec and LogRec are the only BLE fields that pass typeof(int) to
                    // manageJsonField; every other field here uses the call without a type
                    // argument.
                    concretTag.properties.AdvRec = manageJsonField(targetProperty, concretTag.properties.AdvRec, (components[Properties.UcTagBleConfigureNfc_ltbAdInterval] as UcGridTextbox).box.Text, typeof(int));
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbLogInterval))
                {
                    concretTag.properties.LogRec = manageJsonField(targetProperty, concretTag.properties.LogRec, (components[Properties.UcTagBleConfigureNfc_ltbLogInterval] as UcGridTextbox).box.Text, typeof(int));
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbName))
                {
                    concretTag.properties.Name = manageJsonField(targetProperty, concretTag.properties.Name, (components[Properties.UcTagBleConfigureNfc_ltbName] as UcGridTextbox).box.Text);
                }

                // The Power, Format and MagLat keys are the same ones that updateTagEnumValues
                // looks up among Buttons; here they are read as textboxes holding the min or max
                // text.
                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbPower))
                {
                    concretTag.properties.Power = manageJsonField(targetProperty, concretTag.properties.Power, (components[Properties.UcTagBleConfigureNfc_ltbPower] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbFormat))
                {
                    concretTag.properties.Format = manageJsonField(targetProperty, concretTag.properties.Format, (components[Properties.UcTagBleConfigureNfc_ltbFormat] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbEnable))
                {
                    concretTag.properties.EN = manageJsonField(targetProperty, concretTag.properties.EN, (components[Properties.UcTagBleConfigureNfc_ltbEnable] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbUUID))
                {
                    concretTag.properties.UUID = manageJsonField(targetProperty, concretTag.properties.UUID, (components[Properties.UcTagBleConfigureNfc_ltbUUID] as UcGridTextbox).box.Text);
                }
                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbMajor))
                {
                    concretTag.properties.Major = manageJsonField(targetProperty, concretTag.properties.Major, (components[Properties.UcTagBleConfigureNfc_ltbMajor] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbMinor))
                {
                    concretTag.properties.Minor = manageJsonField(targetProperty, concretTag.properties.Minor, (components[Properties.UcTagBleConfigureNfc_ltbMinor] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbNid))
                {
                    concretTag.properties.NID = manageJsonField(targetProperty, concretTag.properties.NID, (components[Properties.UcTagBleConfigureNfc_ltbNid] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbBid))
                {
                    concretTag.properties.BID = manageJsonField(targetProperty, concretTag.properties.BID, (components[Properties.UcTagBleConfigureNfc_ltbBid] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbLoggerEnable))
                {
                    concretTag.properties.LogEN = manageJsonField(targetProperty, concretTag.properties.LogEN, (components[Properties.UcTagBleConfigureNfc_ltbLoggerEnable] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbAccelerationThreshold))
                {
                    concretTag.properties.AccThresh = manageJsonField(targetProperty, concretTag.properties.AccThresh, (components[Properties.UcTagBleConfigureNfc_ltbAccelerationThreshold] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbManufacturerData))
                {
                    concretTag.properties.MfrData = manageJsonField(targetProperty, concretTag.properties.MfrData, (components[Properties.UcTagBleConfigureNfc_ltbManufacturerData] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbManufacturerId))
                {
                    concretTag.properties.MfrID = manageJsonField(targetProperty, concretTag.properties.MfrID, (components[Properties.UcTagBleConfigureNfc_ltbManufacturerId] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbMagLat))
                {
                    concretTag.properties.MagLat = manageJsonField(targetProperty, concretTag.properties.MagLat, (components[Properties.UcTagBleConfigureNfc_ltbMagLat] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbMovLat))
                {
                    concretTag.properties.MovLat = manageJsonField(targetProperty, concretTag.properties.MovLat, (components[Properties.UcTagBleConfigureNfc_ltbMovLat] as UcGridTextbox).box.Text);
                }
            }

            // Runs after every field is set, with currentTag first and the new tag second; if the
            // factory's object is not a TagBle, the second argument is null.
            TagBleTools.substract(currentTag, newTag as TagBle);

            // The as cast yields null when the factory's object is not a TagBle, so callers can
            // receive null even with a non-empty dictionary.
            return newTag as TagBle;
        }

        /// <summary>
        /// Met à jour les données du tag addditionnel
        /// </summary>
        public static object? updateTagAddditionnalValues(Dictionary<string, UserControl> components, EnuJsonProperty targetProperty, TagQp currentTag)
        {
            // An empty dictionary returns a default TagQp without looking up a version or reading
            // currentTag.
            if (components.Count <= 0)
            {
                return new TagQp();
            }

            string version = "";
            // Same version rule as the BLE overload: a found version textbox wins, otherwise the
            // Quuppa factory's latest firmware is used.
            C.LabelizedTextbox versionComponent = getVersionComponent(components);

            // Récupération de la version
            version = versionComponent != null ? versionComponent.getValue() : TagQpFactory.getInstance().getLastFirmwareVersion();

            // On crée un nouvel objet conforme à la version choisie
            object newTag = TagFactory.getInstance().createInstance(JalnotorTagTechno.Quuppa, version);

            // Only a TagQp instance is filled; any other type skips straight to the cast below.
            if (newTag is TagQp)
            {
                TagQp concretTag = newTag as TagQp;
                concretTag.title = version;
                concretTag.info = currentTag.info;

                if (concretTag.properties == null)
                {
                    concretTag.properties = new TagQp.Properties();
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbName))
                {
                    concretTag.properties.Name = manageJsonField(targetProperty, concretTag.properties.Name, (components[Properties.UcTagBleConfigureNfc_ltbName] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbEnable))
                {
                    // EN, AccEN and StorageLS pass typeof(int) here, while Name, MacAddr,
                    // AccThresh and MovLat do not; EN takes no type argument in the BLE overload.
                    concretTag.properties.EN = manageJsonField(targetProperty, concretTag.properties.EN, (components[Properties.UcTagBleConfigureNfc_ltbEnable] as UcGridTextbox).box.Text, typeof(int));
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbMacAddr))
                {
                    concretTag.properties.MacAddr = manageJsonField(targetProperty, concretTag.properties.MacAddr, (components[Properties.UcTagBleConfigureNfc_ltbMacAddr] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbAccEN))
                {
                    concretTag.properties.AccEN = manageJsonField(targetProperty, concretTag.properties.AccEN, (components[Properties.UcTagBleConfigureNfc_ltbAccEN] as UcGridTextbox).box.Text, typeof(int));
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbAccelerationThreshold))
                {
                    concretTag.properties.AccThresh = manageJsonField(targetProperty, concretTag.properties.AccThresh, (components[Properties.UcTagBleConfigureNfc_ltbAccelerationThreshold] as UcGridTextbox).box.Text);
                }

                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbMovLat))
                {
                    concretTag.properties.MovLat = manageJsonField(targetProperty, concretTag.properties.MovLat, (components[Properties.UcTagBleConfigureNfc_ltbMovLat] as UcGridTextbox).box.Text);
                }
                if (components.ContainsKey(Properties.UcTagBleConfigureNfc_ltbStorageLS))
                {
                    concretTag.properties.StorageLS = manageJsonField(targetProperty, concretTag.properties.StorageLS, (components[Properties.UcTagBleConfigureNfc_ltbStorageLS] as UcGridTextbox).box.Text, typeof(int));
                }
            }

            // Unlike the BLE overload, no TagBleTools.substract step runs before returning; the
            // cast yields null when the instance is not a TagQp.
            return newTag as TagQp;
        }
        #endregion

        #region méthodes locales
        /// <summary>
        /// Retourne le contenu des composants passés en paramètres pour le type de Technologie correpsondant
        /// </summary>
        public static object? getTagValues(JalnotorTagTechno techno, Dictionary<string, UserControl> components)
        {
            // Dispatch is by technology: Ble, LORA and Wirepas each go to their own reader, and
            // any other value, Quuppa included, falls through to null.
            if (techno.Equals(JalnotorTagTechno.Ble))
            {
                return getTagValuesBluetooth(components);
            }
            if (techno.Equals(JalnotorTagTechno.LORA))
            {
                return getTagLoRaValues(components);
            }
            if (techno.Equals(JalnotorTagTechno.Wirepas))
            {
                return getTagValuesWirepas(components);
            }

            return null;
        }
        #endregion
    }
}
