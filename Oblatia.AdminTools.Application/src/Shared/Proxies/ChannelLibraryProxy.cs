using System.Globalization;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Application.Shared.Proxies;

/// <summary>
/// A channel library as the device sees it in a session: the library itself, with the factory
/// replaced so that the device gets the session's own channel.
/// </summary>
internal sealed class ChannelLibraryProxy(IChannelFactory factory, IChannelLibrary original) : IChannelLibrary
{
    public string Symbol => original.Symbol;
    public string TagDesc => original.TagDesc;
    public CeVersion Version => original.Version;
    public string Name => original.Name;
    public string Description => original.Description;
    public byte[] LibraryIcon => original.LibraryIcon;
    public IReadOnlyDictionary<string, Setting> Settings => original.Settings;
    public SettingsForm Form => original.Form;

    public Runtime Runtime
    {
        get => original.Runtime;
        set => original.Runtime = value;
    }

    public void SetCulture(CultureInfo cultureInfo) => original.SetCulture(cultureInfo);

    public IChannelFactory GetChannelFactory() => factory;
}
