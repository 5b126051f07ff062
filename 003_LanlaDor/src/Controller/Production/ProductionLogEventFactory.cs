/*
 * Turns domain objects into flat lists of ProductionLogEvent entries of type Class, and reads such
 * logs back. The reflection-based export walks an object's public properties and writes each as
 * "Name:value" between an opening "<Type>" entry and a closing "</Type>" entry. It recurses into
 * values whose exact type is listed in isKnownObject, so nested objects appear as nested tag
 * pairs. The get overloads choose an entry set per kind of object: a full export for production
 * information, fixed fields for Bluetooth devices and base data, and an export without password
 * lines for users. readLogfile parses a file in getFormattedMessage's format back into one event
 * per line.
 */
using LanlaDor.Model;
using LanlaDor.Model.Production;
using SyvoMex.Log;
using SyvoMex.Model.Users;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace LanlaDor.Controller.Production
{
    public class ProductionLogEventFactory
    {
        /// <summary>
        /// Get a list all properties from an object
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private static PropertyInfo[] GetProperties(object obj)
        {
            return obj.GetType().GetProperties();
        }

        /// <summary>
        /// Example: an object with Serial = 42 and Ids = [1, 2] yields "&lt;Type&gt;", "Serial:42",
        /// "Ids:1;2" and "&lt;/Type&gt;". Properties whose value is null produce no entry. If
        /// reading a property throws, the exception is logged and the entries gathered so far are
        /// returned without the closing entry.
        /// </summary>
        private static List<ProductionLogEvent> export(object obToExport)
        {
            List<ProductionLogEvent> lProdLogEvents = new List<ProductionLogEvent>();
            try
            {
                lProdLogEvents.Add(openType(obToExport.GetType()));
                foreach (PropertyInfo infoProperty in GetProperties(obToExport))
                {
                    string strPropertyName = infoProperty.Name;
                    object oPropertyValue = infoProperty.GetValue(obToExport, null);
                    // A known type is exported recursively instead of being printed with ToString.
                    // Its entries, with their own tags, go between the parent's tags at this
                    // property's position.
                    if (isKnownObject(oPropertyValue))
                    {
                        List<ProductionLogEvent> lChild = export(oPropertyValue);
                        lProdLogEvents.AddRange(lChild);
                    }
                    else
                    {
                        if (strPropertyName != null && oPropertyValue != null)
                        {
                            ProductionLogEvent prodEvent = null;
                            // An empty list falls to the else branch, so it is written with the
                            // list object's own ToString rather than as an empty value.
                            if (oPropertyValue is IList && (oPropertyValue as IList).Count > 0)
                            {
                                string[] stringArray = new string[(oPropertyValue as IList).Count];
                                for (int j = 0; j < (oPropertyValue as IList).Count; j++)
                                {
                                    stringArray[j] = (oPropertyValue as IList)[j].ToString();
                                }

                                prodEvent = new ProductionLogEvent(string.Format("{0}:{1}", strPropertyName, string.Join(";", stringArray)));
                            }
                            else
                            {
                                prodEvent = new ProductionLogEvent(string.Format("{0}:{1}", strPropertyName, oPropertyValue.ToString()));
                            }
                            prodEvent.Type = LogEventType.Class;
                            lProdLogEvents.Add(prodEvent);
                        }
                    }
                }
                lProdLogEvents.Add(closeType(obToExport.GetType()));
            }
            catch (Exception e)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new LogItem(e));
            }

            return lProdLogEvents;
        }

        /// <summary>
        /// Matches exact runtime types only. A subclass of a listed type is not treated as known
        /// and is written with ToString. Null is never known.
        /// </summary>
        public static bool isKnownObject(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj.GetType().Equals(typeof(TagIncrementalEntries)))
            {
                return true;
            }
            if (obj.GetType().Equals(typeof(TagIncrementalEntryBase)))
            {
                return true;
            }
            if (obj.GetType().Equals(typeof(UserBase)))
            {
                return true;
            }
            if (obj.GetType().Equals(typeof(MassProductionInformations)))
            {
                return true;
            }
            if (obj.GetType().Equals(typeof(TagBleBase300)))
            {
                return true;
            }
            if (obj.GetType().Equals(typeof(TagWle)))
            {
                return true;
            }
            if (obj.GetType().Equals(typeof(TagWleConfig)))
            {
                return true;
            }
            if (obj.GetType().Equals(typeof(TagWleValues)))
            {
                return true;
            }
            if (obj.GetType().Equals(typeof(TagQp)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Type.ToString gives the namespace-qualified type name, so the entry reads "&lt;"
        /// followed by that full name and "&gt;".
        /// </summary>
        public static ProductionLogEvent openType(Type type)
        {
            return new ProductionLogEvent(string.Format("<{0}>", type.ToString())) { Type = LogEventType.Class };
        }

        /// <summary>
        /// Uses the same type name as openType, so the two entries can be paired by name.
        /// </summary>
        public static ProductionLogEvent closeType(Type type)
        {
            return new ProductionLogEvent(string.Format("</{0}>", type.ToString())) { Type = LogEventType.Class };
        }

        /// <summary>
        /// Get event for MassProductionInfos
        /// </summary>
        /// <param name="prodInfos"></param>
        /// <returns></returns>
        public static List<ProductionLogEvent> get(MassProductionInformations prodInfos)
        {
            return export(prodInfos);
        }

        /// <summary>
        /// Get events for Bluetooth Device
        /// </summary>
        /// <param name="ble"></param>
        /// <returns></returns>
        public static List<ProductionLogEvent> get(DmCommonClassLibrary.Model.Bluetooth.BleDevice ble)
        {
            // Logs only the device name and address plus the timestamp and RSSI read from the
            // device's JSON payload, not a reflected export.
            List<ProductionLogEvent> wleEvents = new List<ProductionLogEvent>
            {
                ProductionLogEventFactory.openType(ble.GetType())
            };

            JalnotorBaseData jalnotorBaseData = new JalnotorBaseData();
            jalnotorBaseData.fromJson(ble.jalnotor_base_object_json);
            
            wleEvents.Add(new ProductionLogEvent(string.Format("Name:{0}", ble.LocalName), LogEventType.Class));
            wleEvents.Add(new ProductionLogEvent(string.Format("Ble Adress:{0}", ble.MacAdress), LogEventType.Class));
            wleEvents.Add(new ProductionLogEvent(string.Format("TimeStamp:{0}", jalnotorBaseData.timestamp), LogEventType.Class));
            wleEvents.Add(new ProductionLogEvent(string.Format("Rssi:{0}", jalnotorBaseData.rssi), LogEventType.Class));

            wleEvents.Add(ProductionLogEventFactory.closeType(ble.GetType()));              
            
            return wleEvents;
        }

        /// <summary>
        /// Get events for Wirepas Device
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static List<ProductionLogEvent> get(JalnotorBaseData data)
        {
            // Logs the whole data object as one Data entry holding its JSON, between the type
            // tags.
            List<ProductionLogEvent> wleEvents = new List<ProductionLogEvent>
            {
                ProductionLogEventFactory.openType(data.GetType()),
                new ProductionLogEvent(string.Format("TimeStamp:{0}", data.timestamp), LogEventType.Class),
                new ProductionLogEvent(string.Format("Data:{0}", data.toJson()), LogEventType.Class),
                ProductionLogEventFactory.closeType(data.GetType())
            };
            return wleEvents;
        }

        /// <summary> 
        /// Get events from user 
        /// Does not add password in logs
        /// </summary> 
        /// <param name="user"></param> 
        /// <returns></returns> 
        public static List<ProductionLogEvent> get(UserBase user)
        {
            List<ProductionLogEvent> prodEvents = export(user);
            try
            {
                // The filter looks at the whole formatted line in lower case. Any entry whose
                // date, type or message contains "password" in any letter case is dropped. An
                // exception during filtering is ignored, and the list is returned as it stands.
                prodEvents.RemoveAll(item => item.getFormattedMessage().ToLower().Contains("password"));
            }
            catch { }
            return prodEvents;
        }

        /// <summary>
        /// Read Logfile
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static List<ProductionLogEvent> readLogfile(string filepath)
        {
            // A missing file gives an empty list rather than an error.
            List<ProductionLogEvent> logevents = new List<ProductionLogEvent>();

            if (System.IO.File.Exists(filepath))
            {
                string[] sLines = System.IO.File.ReadAllLines(filepath);
                foreach (string sLine in sLines)
                {
                    // Every line becomes an event, blank ones included. An empty line has no
                    // space, so its event gets the current time, type Info and an empty message.
                    ProductionLogEvent log = new ProductionLogEvent();
                    log.updateFromFormattedMessage(sLine);
                    logevents.Add(log);
                }
            }

            return logevents;
        }
    }
}
