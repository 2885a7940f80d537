/*
 * Describes the TCP channel driver to the host: its symbol, localized name and description, icon,
 * settings table and settings form. It also hands out factories bound to Runtime. Runtime starts
 * as the stub instance and must be set first, because GetChannelFactory captures the value current
 * at that call. SetCulture switches the shared localizer for the whole driver.
 */
using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Stubs;
using Oblatia.Hes.Exchanger.Drivers.TCP.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.TCP;

public class TcpChannelLibraryDescirption : IChannelLibrary
{
    public string TagDesc { get; } = "TCP/IP";
    public string Symbol { get; } = "CHAN_TYPE_TCP";

    public Runtime Runtime { get; set; } = StubRuntime.Instance;
    public CeVersion Version { get; } = new(1, 0, 0);

    public string Name => Global.StringLocalizer["LibName"];

    public string Description => Global.StringLocalizer["LibDescrition"];

    public byte[] LibraryIcon => Resources.Icon;

    public IReadOnlyDictionary<string, Setting> Settings => Global.LibrarySettings;
    /// <summary>
    /// Each read builds a new form instance.
    /// </summary>
    public SettingsForm Form => new TcpChannelSettingsForm();

    public void SetCulture(System.Globalization.CultureInfo culture)
    {
        Global.StringLocalizer.SetCulture(culture);
    }

    public string GetString(string key)
    {
        return Global.StringLocalizer[key];
    }

    public IChannelFactory GetChannelFactory()
    {
        return new TcpChannelFactory(Runtime);
    }
}
