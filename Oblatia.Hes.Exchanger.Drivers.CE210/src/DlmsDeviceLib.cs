/*
 * Describes the CE210 DLMS driver library to the exchanger core: its identity strings, its
 * version, the one protocol map it offers and a factory for its devices. Runtime must be assigned
 * before GetDeviceFactory is called, because the factory takes its value at that moment. Display
 * texts come from the Resources class through one static StringLocalizer, so SetCulture changes
 * the culture for every instance.
 */
using System.Globalization;
using System.Resources;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE210.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.CE210;

public class DlmsDeviceLib : IDeviceLibrary
{
    internal static CultureInfo Culture { get; private set; } = CultureInfo.InvariantCulture;

    internal static readonly StringLocalizer StringLocalizer = new(Resources.ResourceManager);

    private static ResourceManager ResourceManager => Resources.ResourceManager;

    internal static string GetLocalizedString(string stringName)
    {
        // A missing resource key gives an empty string instead of null.
        return ResourceManager.GetString(stringName, Culture) ?? "";
    }

    public string TagDesc { get; } = "DL-210";

	public string Symbol { get; } = "DL_CE_210";

    public DlmsDeviceLib()
    {
        AvailableMaps = ["PROTO_MAP_SPODES_CE210_V1"];
    }

    public Runtime Runtime { get; set; } = null!;

    public CeVersion Version => new(1, 0, 0);

    /// <summary>
    /// Each read builds a new empty dictionary, so this library exposes no settings.
    /// </summary>
    public IReadOnlyDictionary<string, Setting> Settings =>
        new Dictionary<string, Setting>();

    public SettingsForm Form { get; }

    public string[] AvailableMaps { get; }

    public DeviceFactory GetDeviceFactory()
    {
        return new DlmsDeviceFactory(Runtime);
    }

    public string GetString(string key)
    {
        return StringLocalizer[key];
    }

    public void SetCulture(CultureInfo cultureInfo)
    {
        StringLocalizer.SetCulture(cultureInfo);
    }

    public string Name => StringLocalizer["LibName"];

    public string Description => StringLocalizer["LibDescription"];

    public byte[] LibraryIcon => null!;
}
