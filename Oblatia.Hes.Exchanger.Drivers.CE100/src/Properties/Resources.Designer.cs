namespace Oblatia.Hes.Exchanger.Drivers.CE100.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Oblatia.Hes.Exchanger.Drivers.CE100.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to The device is not initialized: Init has not run.
        /// </summary>
        internal static string Error_Device_Not_Initialized {
            get {
                return ResourceManager.GetString("Error_Device_Not_Initialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The session was not opened: the meter refused the password.
        /// </summary>
        internal static string Error_OpenSession_IncorrectPassword {
            get {
                return ResourceManager.GetString("Error_OpenSession_IncorrectPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protocol {0} is not supported by the CE100 driver.
        /// </summary>
        internal static string Error_Protocol_Not_Supported {
            get {
                return ResourceManager.GetString("Error_Protocol_Not_Supported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CE100 meter driver (IEC 62056-21).
        /// </summary>
        internal static string LibDescription {
            get {
                return ResourceManager.GetString("LibDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CE100.
        /// </summary>
        internal static string LibName {
            get {
                return ResourceManager.GetString("LibName", resourceCulture);
            }
        }
    }
}
