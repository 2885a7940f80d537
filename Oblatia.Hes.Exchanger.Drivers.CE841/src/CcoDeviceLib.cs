/*
 * Describes the DL_CE_841 device library to the host: its identity, version, settings and
 * localized texts. It also hands out a CcoDeviceFactory bound to the current runtime.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE841.Services;
using System.Collections.Generic;
using System.Globalization;

namespace Oblatia.Hes.Exchanger.Drivers.CE841;

public class CcoDeviceLib : IDeviceLibrary, IRuntimeRequiredLibrary
{
    public string TagDesc { get; } = "DL-841";
    
    public string Symbol { get; } = "DL_CE_841";
    /// <summary>
    /// Version and Form build a new instance on every read.
    /// </summary>
    public CeVersion Version => new(1, 1, 0);
    /// <summary>
    /// Read when GetDeviceFactory is called, so it must be set before then; the factory keeps the
    /// value it was given.
    /// </summary>
    public Runtime Runtime { get; set; }
    public SettingsForm Form => new(null);

    public DeviceFactory GetDeviceFactory()
    {
        return new CcoDeviceFactory(Runtime);
    }

    public IReadOnlyDictionary<string, Setting> Settings { get; } = new LibrarySettings();
    
    public string GetString(string key)
    {
        return LocalizationHelper.Get(key);
    }

    public void SetCulture(CultureInfo cultureInfo)
    {
        // Sets the culture on the static LocalizationHelper, which changes Name, Description,
        // GetString and the device's log texts alike.
        LocalizationHelper.SetCulture(cultureInfo);
    }

    public string Name => LocalizationHelper.Get("LibName");
    public string Description => LocalizationHelper.Get("LibDescription");
    public byte[] LibraryIcon => null;
    
    public string[] AvailableMaps { get; } = Array.Empty<string>();
}
