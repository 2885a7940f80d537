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
/// Positional record: each service becomes an init property, and equality compares all twenty-one
/// members, so configs built with one different service are unequal. Adding or reordering
/// parameters changes the constructor every creator calls.
/// </summary>
record AdminToolsCoreConfig(
    IHandlersProvider HandlersProvider,
    IKeyValueStoreProvider KeyValueStoreManager,
    ApplicationRootStateService ApplicationRootStateService,
    IJobsService JobsService,
    ILocalizedStringsProvider LocalizedStringsProvider,
    IApplicationRootStateProvider RootStateProvider,
    IAdminToolsEventBus EventHub,
    IDeviceLibraryExtensionRegistry DeviceLibraryExtensionRegistry,
    IAtNetChannelService ChannelService,
    ILoggerFactory LoggerFactory,
    DeviceModeStore DeviceModeStore,
    NetModeStore NetModeStore,
    AtNetCommChannelStore AtNetCommChannelStore,
    AtNetExchangeProtocolLibraryStore AtNetExchangeProtocolLibraryStore,
    IDeviceSessionsManager SessionManager,
    DeviceService DeviceService,
    Runtime Runtime,
    IAdminToolsStorageFactory StorageFactory,
    IAdminToolsLibraryStore LibraryStore,
    AdminToolsScopedRuntimeFactory ScopedRuntimeFactory,
    IExchangeJobHandler ExchangeJobHandler
) : IAdminToolsCoreConfig;
