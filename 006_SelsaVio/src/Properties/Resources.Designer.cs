#pragma warning disable 1591

namespace SelsaVio.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaVio.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Available Nfc.
        /// </summary>
        internal static string ApplicationSettings_availableNfc {
            get {
                return ResourceManager.GetString("ApplicationSettings_availableNfc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Nfc.
        /// </summary>
        internal static string ApplicationSettings_currNfc {
            get {
                return ResourceManager.GetString("ApplicationSettings_currNfc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Available Nfc.
        /// </summary>
        internal static string ApplicationSettings_detectNfc_TooltipExplanation {
            get {
                return ResourceManager.GetString("ApplicationSettings_detectNfc_TooltipExplanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading.
        /// </summary>
        internal static string ApplicationSettings_detectNfc_TooltipTitle {
            get {
                return ResourceManager.GetString("ApplicationSettings_detectNfc_TooltipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The readers list contains %s readers.
        /// </summary>
        internal static string ApplicationSettings_numberReaderAvailableNfc {
            get {
                return ResourceManager.GetString("ApplicationSettings_numberReaderAvailableNfc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NFC Configuration.
        /// </summary>
        internal static string ApplicationSettings_sectionNfcConfiguration {
            get {
                return ResourceManager.GetString("ApplicationSettings_sectionNfcConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Available Nfc to the current Nfc.
        /// </summary>
        internal static string ApplicationSettings_setCurrentNfc_TooltipExplanation {
            get {
                return ResourceManager.GetString("ApplicationSettings_setCurrentNfc_TooltipExplanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Current Nfc.
        /// </summary>
        internal static string ApplicationSettings_setCurrentNfc_TooltipTitle {
            get {
                return ResourceManager.GetString("ApplicationSettings_setCurrentNfc_TooltipTitle", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
