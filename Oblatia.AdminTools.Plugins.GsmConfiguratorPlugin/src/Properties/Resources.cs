// Strongly typed access to the strings in Resources.resx (the designer file is not in the source).
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Properties
{
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??=
            new global::System.Resources.ResourceManager("Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Properties.Resources", typeof(Resources).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string ValidateErrorBalanceTemplateError => ResourceManager.GetString("ValidateErrorBalanceTemplateError", Culture);
    }
}
