/*
 * Presents the CE401 driver to the host: a fixed tag and symbol, version 1.0.0, one protocol map,
 * and a name and description looked up by resource key. The required Runtime, given when the
 * library is initialized, is passed to each device factory that GetDeviceFactory creates.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE401;

using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE401.Properties;
using System.Collections.Generic;
using System.Globalization;

public class DlmsDeviceLib : IDeviceLibrary, IRuntimeRequiredLibrary
{
    /// <summary>
    /// Shared by all instances, so SetCulture on any of them reaches this one localizer.
    /// </summary>
    internal static readonly StringLocalizer StringLocalizer = new(Resources.ResourceManager, null);

    public string TagDesc { get; } = "DL-401";

    public string Symbol { get; } = "DL_CE_401";

    public DlmsDeviceLib()
    {
        AvailableMaps = new[] { "PROTO_MAP_SPODES_CE401_V1" };
    }

    public required Runtime Runtime { get; set; }

    public CeVersion Version => new(1, 0, 0);

    /// <summary>
    /// Each read returns a new empty dictionary, so the library exposes no settings.
    /// </summary>
    public IReadOnlyDictionary<string, Setting> Settings => new Dictionary<string, Setting>();

    // У нас всего один вариант usprt, никакие настройки НЕ предусмотрены.
    public SettingsForm Form { get; }

    public string[] AvailableMaps { get; }

    public DeviceFactory GetDeviceFactory()
    {
        return new DlmsDeviceFactory(this.Runtime);
    }

    public void SetCulture(CultureInfo cultureInfo)
        => StringLocalizer.SetCulture(cultureInfo);

    public string Name => StringLocalizer["LibName"];

    public string Description => StringLocalizer["LibDescription"];

    public byte[] LibraryIcon => null;
}
