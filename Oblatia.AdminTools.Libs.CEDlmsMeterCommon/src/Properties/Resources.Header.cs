namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties {
    /// <summary>
    ///   The head of the strongly-typed resource class whose properties stand in the Resources.*.cs
    ///   partials: the ResourceManager over Resources.resx and the culture of the lookups.
    /// </summary>
    public partial class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
    }
}
