using System.ComponentModel;
using System.Globalization;
using Oblatia.AdminTools.Application.Features.ApplicationRootState;
using Oblatia.AdminTools.Application.Features.Channels;
using Oblatia.AdminTools.Application.Features.Devices.DeviceMode;
using Oblatia.AdminTools.Application.Features.Protocols;
using Oblatia.AdminTools.Application.Shared.Entities.Device;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Events;
using Oblatia.AdminTools.DataModel;
using Microsoft.Extensions.Logging;
using Resources = Oblatia.AdminTools.Application.Properties.Resources;

namespace Oblatia.AdminTools.Application.Features.i18n;

/// <summary>
/// Follows the culture of the root state: when it changes, the core's texts, the libraries, the
/// channels, protocols and devices of the net take it, the state is stored, and the change is
/// announced (CultureChangedEvent) to the rest of the program, plugins included.
/// </summary>
public sealed class CoreCultureChangedHandler(
    ApplicationRootStateService rootState,
    IAdminToolsLibraryStore libraryStore,
    AtNetCommChannelStore channels,
    AtNetExchangeProtocolLibraryStore protocols,
    DeviceModeStore devices,
    IAdminToolsEventBus eventBus,
    ILogger<CoreCultureChangedHandler> logger) : ICoreSingletonServiceWithInit
{
    /// <summary>
    /// Applies the current culture once before subscribing, so every part gets it even if the
    /// culture never changes later.
    /// </summary>
    internal void Start()
    {
        Apply(rootState.State.CultureInfo);
        rootState.State.PropertyChanged += OnStateChanged;
    }

    /// <summary>
    /// The handler is async void because it is an event handler. The save is wrapped so that its
    /// failure cannot escape.
    /// </summary>
    private async void OnStateChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Changes to any other property of the state are ignored.
        if (e.PropertyName != nameof(AtApplicationState.CultureInfo))
            return;
        var culture = rootState.State.CultureInfo;
        // Applies the culture before saving, so a slow or failing save never delays the new texts.
        Apply(culture);
        try
        {
            await rootState.SaveRootState();
        }
        catch (Exception ex)
        {
            // A failed save is only logged. The event below is still emitted, so the program
            // follows the culture held in memory.
            logger.LogError(ex, "The culture can't be stored");
        }
        eventBus.Emit(this, new CultureChangedEvent(culture));
    }

    private void Apply(CultureInfo culture)
    {
        Resources.Culture = culture;
        CultureInfo.CurrentUICulture = culture;
        // Sets the UI culture of this thread, and the default for threads that do not set their
        // own.
        CultureInfo.DefaultThreadCurrentUICulture = culture;
        // Channel, protocol and device libraries are handled alike through ILocalizable. Each call
        // goes through Try, so one failure does not stop the rest.
        foreach (var library in libraryStore.Channels.Select(x => x.Value).Cast<Hes.Exchanger.Core.Abstractions.ILocalizable>()
                     .Concat(libraryStore.Protocols.Select(x => x.Value))
                     .Concat(libraryStore.Devices.Select(x => x.Value)))
            Try(() => library.SetCulture(culture));
        // UI device libraries take the culture through their DeviceLibraryFs.
        foreach (var library in libraryStore.DevicesLibraryUI.Select(x => x.Value))
            Try(() => library.DeviceLibraryFs.LanguageSet(culture));
        // Net channels and protocols share LanguageSet through NetDirectoryLib.
        foreach (var element in channels.Values.Cast<NetDirectoryLib>().Concat(protocols.Values))
            Try(() => element.LanguageSet(culture));
        // OfType skips any device that is not an AtNetDeviceImpl.
        foreach (var device in devices.Values.OfType<AtNetDeviceImpl>())
            Try(() => device.LanguageSet(culture));
    }

    /// <summary>
    /// Logs a part's failure as a warning and swallows it, so the remaining parts still take the
    /// culture.
    /// </summary>
    private void Try(Action action)
    {
        try
        {
            action();
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "A part can't take the culture");
        }
    }
}

public sealed class CoreCultureChangedHandlerInitializer(CoreCultureChangedHandler handler) : IInitializer<CoreCultureChangedHandler>
{
    public Task Init(CancellationToken cancellation)
    {
        // Start subscribes to the state. Running it twice would apply, save and announce every
        // change twice.
        handler.Start();
        return Task.CompletedTask;
    }
}
