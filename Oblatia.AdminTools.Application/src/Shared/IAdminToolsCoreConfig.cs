using Oblatia.AdminTools.Application.Features.ApplicationRootState;
using Oblatia.AdminTools.Application.Features.Channels;
using Oblatia.AdminTools.Application.Features.Devices;
using Oblatia.AdminTools.Application.Features.Devices.DeviceMode;
using Oblatia.AdminTools.Application.Features.Devices.Net;
using Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Exchange;
using Oblatia.AdminTools.Application.Features.Protocols;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Application.Shared;

/// <summary>
/// The services of the core, held together so that the facade and the entities reach them through one object.
/// </summary>
public interface IAdminToolsCoreConfig
{
    IHandlersProvider HandlersProvider { get; }
    IKeyValueStoreProvider KeyValueStoreManager { get; }
    /// <summary>
    /// The root state is reachable both as the concrete service and through
    /// IApplicationRootStateProvider below.
    /// </summary>
    ApplicationRootStateService ApplicationRootStateService { get; }
    IJobsService JobsService { get; }
    ILocalizedStringsProvider LocalizedStringsProvider { get; }
    IApplicationRootStateProvider RootStateProvider { get; }
    /// <summary>
    /// This is the same bus that carries CultureChangedEvent to the program and its plugins.
    /// </summary>
    IAdminToolsEventBus EventHub { get; }
    IDeviceLibraryExtensionRegistry DeviceLibraryExtensionRegistry { get; }
    IAtNetChannelService ChannelService { get; }
    ILoggerFactory LoggerFactory { get; }
    DeviceModeStore DeviceModeStore { get; }
    NetModeStore NetModeStore { get; }
    AtNetCommChannelStore AtNetCommChannelStore { get; }
    AtNetExchangeProtocolLibraryStore AtNetExchangeProtocolLibraryStore { get; }
    IDeviceSessionsManager SessionManager { get; }
    DeviceService DeviceService { get; }
    /// <summary>
    /// The Runtime type here is the one the channel, device and protocol libraries hold.
    /// </summary>
    Runtime Runtime { get; }
    /// <summary>
    /// Each CreateAdminToolsStorage call returns a storage that the caller disposes, as the
    /// scenario handlers do with using.
    /// </summary>
    IAdminToolsStorageFactory StorageFactory { get; }
    IAdminToolsLibraryStore LibraryStore { get; }
    AdminToolsScopedRuntimeFactory ScopedRuntimeFactory { get; }
    IExchangeJobHandler ExchangeJobHandler { get; }
}
