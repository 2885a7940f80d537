using System.Collections.Generic;
using System.Globalization;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE100;
using Oblatia.Hes.Exchanger.Drivers.CE100.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21
{
    /// <summary>
    /// Device library of the CE100 meter (DL_CE_100): the loader finds it and hands its factory
    /// the runtime; the device picks its protocol driver in Init.
    /// </summary>
    public class IecDeviceLib : IDeviceLibrary, IRuntimeRequiredLibrary
    {
        internal static readonly StringLocalizer StringLocalizer = new(Resources.ResourceManager);

        public string TagDesc { get; } = "DL-100";
        public string Symbol { get; } = "DL_CE_100";
        public Runtime Runtime { get; set; }
        public CeVersion Version => new(1, 0, 0);

        public IReadOnlyDictionary<string, Setting> Settings { get; } = new LibrarySettings();
        public SettingsForm Form => new();

        public DeviceFactory GetDeviceFactory() => new Ce100DeviceFactory(Runtime);

        public string GetString(string key) => StringLocalizer[key];
        public void SetCulture(CultureInfo cultureInfo) => StringLocalizer.SetCulture(cultureInfo);
        public string Name => StringLocalizer["LibName"];
        public string Description => StringLocalizer["LibDescription"];
        public byte[] LibraryIcon => null;
    }
}
