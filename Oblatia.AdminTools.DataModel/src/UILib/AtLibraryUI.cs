/*
 * Abstract base that a device library implements. It supplies identity text, an icon and a
 * file-system object, plus factories keyed by DeviceVersion: a protocol map, default session data,
 * new AtDevice instances, descriptions, and default channel and protocol settings.
 */
using System.Diagnostics.CodeAnalysis;
using HesLibrarySettingInfo = Oblatia.AdminTools.DataModel.Common.UILib.HesLibrarySettingInfo;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.DataModel.UILib;

public abstract class AtLibraryUI : ILibrary
{
    /// <summary>
    /// Символ библиотеки, например EC
    /// </summary>
    public abstract string Symbol { get; }
    public abstract string Name { get; }
    public abstract string Description { get; }
    public abstract byte[] LibraryIcon { get; }
    public abstract string HesDeviceLibSymbol { get; }
    /// <summary>
    /// TagDesc is get-only with an initializer and is not abstract or virtual, so derived libraries
    /// can neither override nor reassign it.
    /// </summary>
    public string TagDesc { get; } = "";
    public abstract DeviceLibraryFs DeviceLibraryFs { get; }

    public abstract string GetProtocolMap(DeviceVersion version);
    public abstract DeviceSessionData GetDefaultSessionData(DeviceVersion version);
    public abstract AtDevice CreateDevice(DeviceVersion version, Runtime runtime);
    public abstract AtDeviceDescription GetDeviceDescription(DeviceVersion version);
    
    /// <summary>
    /// A true result promises that settings is not null. On false, callers must not use settings;
    /// the same contract applies to the protocol variant below.
    /// </summary>
    public abstract bool GetDefaultChannelSettings(DeviceVersion version, [NotNullWhen(true)] out HesLibrarySettingInfo settings);
    public abstract bool GetDefaultProtocolSettings(DeviceVersion version, [NotNullWhen(true)] out HesLibrarySettingInfo settings);
    
    public abstract CeVersion Version { get; }
}
