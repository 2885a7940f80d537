/*
 * Describes the CE308 driver library: fixed tag, symbol and version, one available map, an empty
 * settings set, and a name and description looked up by key. Runtime should be assigned before
 * GetDeviceFactory is called, because each call gives a new factory whatever Runtime holds at that
 * moment.
 */
using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE308.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.CE308;

public class DlmsDeviceLib : IDeviceLibrary, ILibrary, IHasSettings, ILocalizable, IRuntimeRequiredLibrary
{
    #region ILibrary. L10N

    /// <summary>
    /// This is static, so all instances share one localizer, and a culture set through any instance
    /// applies to every one.
    /// </summary>
    internal static readonly StringLocalizer StringLocalizer = new(Resources.ResourceManager, null);

    #endregion

    public DlmsDeviceLib()
    {
        AvailableMaps = new string[]
        {
            "PROTO_MAP_SPODES_CE308_V1"
        };
    }

    public string    TagDesc { get; } = "DL-308";
    public string    Symbol  { get; } = "DL_CE_308";
    public Runtime   Runtime { set; get; }
    public CeVersion Version => new(1, 0, 0);

    #region IHasSettings

    /// <summary>
    /// Each read builds a new empty dictionary, so no settings are exposed.
    /// </summary>
    public IReadOnlyDictionary<string, Setting> Settings => new Dictionary<string, Setting>();
    public SettingsForm                         Form     { get; }

    #endregion

    #region IDeviceLibrary

    public string[]      AvailableMaps { get; }
    public DeviceFactory GetDeviceFactory() => new DlmsDeviceFactory(Runtime);

    #endregion

    #region ILibrary

    public string GetString(string key) => StringLocalizer[key];
    public void   SetCulture(System.Globalization.CultureInfo cultureInfo) => StringLocalizer.SetCulture(cultureInfo);
    public string Name           => StringLocalizer["LibName"];
    public string Description    => StringLocalizer["LibDescription"];
    public Byte[] LibraryIcon    => null;

    #endregion
}
