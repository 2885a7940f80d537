using System.Globalization;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Extensions;
using Oblatia.AdminTools.Core.Shared;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Application.Shared.Entities;

/// <summary>
/// Wraps a protocol library and its settings as a protocol of the net; the device session takes the
/// protocol's symbol and settings from the stored record.
/// </summary>
internal sealed class ApplicationLevelAtLibraryExchangeProtocol : AtNetExchangeProtocol, IApplicationLevelEntity<AtNetExchangeProtocol>
{
    private readonly IProtocolLibrary _library;

    public ApplicationLevelAtLibraryExchangeProtocol(Guid id, IProtocolLibrary underlyingLibrary, string? settingsJson = null)
    {
        Id = id;
        _library = underlyingLibrary;
        SettingsWrapper = new(underlyingLibrary, settingsJson!);
        Data = new DirectoryLibData(underlyingLibrary.ToAtDirectoryLibraryFs())
        {
            SettingsPages = SettingsWrapper.AdminToolsSettingsPages
        };
    }

    public Guid Id { get; }
    public MetaStore Meta { get; } = new();
    public AtLibrarySettingsWrapper SettingsWrapper { get; }
    public string LibrarySymbol => _library.Symbol;

    public AtNetExchangeProtocol AsBaseEntity() => this;

    public override void LanguageSet(CultureInfo culture)
    {
        _library.SetCulture(culture);
        SettingsWrapper.RefreshCaption();
    }
}
