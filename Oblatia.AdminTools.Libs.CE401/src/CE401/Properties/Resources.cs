namespace Oblatia.AdminTools.Libs.CE401.Properties {
    /// <summary>
    ///   The CE401 library's strings (Properties/Resources.resx), as the strongly typed resource class of the other
    ///   device UI libraries gives them.
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("Oblatia.AdminTools.Libs.CE401.Properties.Resources", typeof(Resources).Assembly);

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        ///   Looks up a localized string similar to CE401.
        /// </summary>
        internal static string LibName {
            get {
                return ResourceManager.GetString("LibName", Culture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CE401 meter (DLMS/SPODES).
        /// </summary>
        internal static string LibDescription {
            get {
                return ResourceManager.GetString("LibDescription", Culture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 11.x.401x.x.x.x.
        /// </summary>
        internal static string CE401Scopes {
            get {
                return ResourceManager.GetString("CE401Scopes", Culture);
            }
        }
    }
}
