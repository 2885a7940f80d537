namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Properties {
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings_Pages_Common.
        /// </summary>
        internal static string Settings_Pages_Common {
            get {
                return ResourceManager.GetString("Settings_Pages_Common");
            }
        }
    }
}
