/*
 * Settings for one device: the library, channel and protocol symbols to use, their string
 * key-value configurations, and two logging flags.
 */
using Oblatia.Cloud.Primitives.Abstractions;

namespace Oblatia.Hes.Exchanger.Core.Model;

public class DeviceConfiguration{
    public Guid DeviceId { get; set; }
    public string DeviceLibrary { get; set; } = string.Empty;
    public string ChannelSymbol { get; set; } = string.Empty;
    /// <summary>
    /// Both dictionaries start empty so entries can be added without a null check, unless a setter
    /// later assigns null.
    /// </summary>
    public Dictionary<string, string> ChannelConfig { get; set; }  = new ();
    public string ProtocolSymbol { get; set; } = string.Empty;
    public string ProtocolMapSymbol { get; set; } = string.Empty;
    public Dictionary<string, string> ProtocolConfig { get; set; } = new ();
    public bool LogTrace { get; set; }
    public bool LogAppLevel { get; set; }
}
