namespace Oblatia.AdminTools.Libs.CE805M.Properties {

    /// <summary>
    /// The icons of the tree's meter nodes (ResourcesIcons.resx; blank placeholders).
    /// </summary>
    internal class ResourcesIcons {

        private static global::System.Resources.ResourceManager? resourceMan;

        /// <summary>
        /// Created on first access. ??= takes no lock, so two threads may each create a manager.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
            => resourceMan ??= new global::System.Resources.ResourceManager("Oblatia.AdminTools.Libs.CE805M.Properties.ResourcesIcons", typeof(ResourcesIcons).Assembly);

        internal static byte[] Ico_Meter {
            // GetObject returns null for a missing resource and the cast passes null through, so
            // callers can receive null.
            get { return (byte[])ResourceManager.GetObject("Ico_Meter")!; }
        }

        internal static byte[] Ico_Channels {
            get { return (byte[])ResourceManager.GetObject("Ico_Channels")!; }
        }

        internal static byte[] Ico_Password {
            get { return (byte[])ResourceManager.GetObject("Ico_Password")!; }
        }
    }
}
