using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>Position of the module (header 44): reporting on/off, latitude, longitude.</summary>
    public class Geo : ModulParamsSettings
    {
        public Geo()
        {
            IsEnabled = Param(1, "Включено", false);
            // Latitude and longitude are plain strings with no validator.
            Latitude = Param(2, "Широта", "");
            Longitude = Param(3, "Долгота", "");
            // Header 44 shows as "2C"; set last so the parameters exist for the header setter.
            Header = 44;
        }

        public ModulParameter IsEnabled { get; }
        public ModulParameter Latitude { get; }
        public ModulParameter Longitude { get; }

        protected override IEnumerable<ModulParameter> Parameters => [Latitude, Longitude];
        protected override IEnumerable<ModulParameter> Flags => [IsEnabled];
    }
}
