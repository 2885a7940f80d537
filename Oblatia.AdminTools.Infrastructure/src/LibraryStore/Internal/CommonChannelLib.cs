using System.Globalization;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Infrastructure.LibraryStore.Internal;

/// <summary>
/// A channel library that passes everything to the library it wraps; wrappers override what they guard.
/// </summary>
internal class CommonChannelLib(IChannelLibrary original) : IChannelLibrary
{
    /// <summary>
    /// Wrappers reach the wrapped channel library through this property.
    /// </summary>
    protected IChannelLibrary Original { get; } = original;

    public string Symbol => Original.Symbol;
    public string TagDesc => Original.TagDesc;
    public CeVersion Version => Original.Version;
    public string Name => Original.Name;
    public string Description => Original.Description;
    public byte[] LibraryIcon => Original.LibraryIcon;
    public IReadOnlyDictionary<string, Setting> Settings => Original.Settings;
    public SettingsForm Form => Original.Form;

    public Runtime Runtime
    {
        get => Original.Runtime;
        // Runtime is kept on the wrapped library, so setting it on the wrapper sets it there.
        set => Original.Runtime = value;
    }

    /// <summary>
    /// Only SetCulture and GetChannelFactory are virtual. Every other member always passes straight
    /// through.
    /// </summary>
    public virtual void SetCulture(CultureInfo cultureInfo) => Original.SetCulture(cultureInfo);

    public virtual IChannelFactory GetChannelFactory() => Original.GetChannelFactory();
}
