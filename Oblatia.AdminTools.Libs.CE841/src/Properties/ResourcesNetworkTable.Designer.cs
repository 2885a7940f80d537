namespace Oblatia.AdminTools.Libs.CE841.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ResourcesNetworkTable {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourcesNetworkTable() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Oblatia.AdminTools.Libs.CE841.Properties.ResourcesNetworkTable" +
                            "", typeof(ResourcesNetworkTable).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CE841_ADDRESS_DEVICE {
            get {
                return ResourceManager.GetString("CE841_ADDRESS_DEVICE", resourceCulture);
            }
        }
        
        internal static string CE841_COMMUNICATION_MODE_DEVICE {
            get {
                return ResourceManager.GetString("CE841_COMMUNICATION_MODE_DEVICE", resourceCulture);
            }
        }
        
        internal static string CE841_ELEMENT_TYPE_NODE {
            get {
                return ResourceManager.GetString("CE841_ELEMENT_TYPE_NODE", resourceCulture);
            }
        }
        
        internal static string CE841_NUMBER_DEVICE {
            get {
                return ResourceManager.GetString("CE841_NUMBER_DEVICE", resourceCulture);
            }
        }
        
        internal static string CE841_ROUTING_LEVEL_DEVICE {
            get {
                return ResourceManager.GetString("CE841_ROUTING_LEVEL_DEVICE", resourceCulture);
            }
        }
        
        internal static string CE841_SHORT_ADDRESS_DEVICE {
            get {
                return ResourceManager.GetString("CE841_SHORT_ADDRESS_DEVICE", resourceCulture);
            }
        }
        
        internal static string CE841_SHORT_ADDRESS_PARENT_NODE_DEVICE {
            get {
                return ResourceManager.GetString("CE841_SHORT_ADDRESS_PARENT_NODE_DEVICE", resourceCulture);
            }
        }
        
        internal static string CE841_SIGNIFICANT_PART_VERSION {
            get {
                return ResourceManager.GetString("CE841_SIGNIFICANT_PART_VERSION", resourceCulture);
            }
        }
        
        internal static string CE841_TOPOLOGY_COORDINATOR {
            get {
                return ResourceManager.GetString("CE841_TOPOLOGY_COORDINATOR", resourceCulture);
            }
        }
        
        internal static string CE841_TOPOLOGY_INVALID {
            get {
                return ResourceManager.GetString("CE841_TOPOLOGY_INVALID", resourceCulture);
            }
        }
        
        internal static string CE841_TOPOLOGY_METER {
            get {
                return ResourceManager.GetString("CE841_TOPOLOGY_METER", resourceCulture);
            }
        }
        
        internal static string CE841_TOPOLOGY_PLC {
            get {
                return ResourceManager.GetString("CE841_TOPOLOGY_PLC", resourceCulture);
            }
        }
        
        internal static string CE841_TOPOLOGY_RADIO {
            get {
                return ResourceManager.GetString("CE841_TOPOLOGY_RADIO", resourceCulture);
            }
        }
        
        internal static string CE841_TOPOLOGY_RELAY {
            get {
                return ResourceManager.GetString("CE841_TOPOLOGY_RELAY", resourceCulture);
            }
        }
    }
}
