/*
 * Runs startup initialization in two passes. The first pass covers the fixed types in _initOrder,
 * in list order. The second pass covers each injected ICoreServiceWithInit whose concrete type is
 * not in that list. For each type, RunInit looks for an IInitializer whose class implements
 * IInitializer<thatType> and awaits its Init, and a type with no such initializer is skipped
 * without notice.
 */
using Oblatia.AdminTools.Application.Shared;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Shared;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Shared;
using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Application
{
    public class AdminToolsCoreBootstrap : IAdminToolsCoreInitializer
    {
        private readonly ILogger<AdminToolsCoreBootstrap> _logger;
        private readonly IEnumerable<IInitializer> _initializers;
        private readonly IEnumerable<ICoreServiceWithInit> _servicesWithInit;
        private readonly IAdminToolsCoreConfig _config;

        /// <summary>
        /// The list sets the order in which these types are passed to RunInit, before any other
        /// service with init.
        /// </summary>
        private readonly IReadOnlyList<Type> _initOrder =
        [
            typeof(IAdminToolsStorageFactory),
            typeof(Features.Channels.AtNetCommChannelStore),
            typeof(Features.Protocols.AtNetExchangeProtocolLibraryStore),
            typeof(Features.Devices.DeviceMode.DeviceModeStore),
            typeof(Features.Devices.Net.NetModeStore),
            typeof(IApplicationRootStateProvider),
            typeof(Features.i18n.CoreCultureChangedHandler),
        ];

        public AdminToolsCoreBootstrap(
            ILogger<AdminToolsCoreBootstrap> logger,
            IEnumerable<IInitializer> initializers,
            IEnumerable<ICoreServiceWithInit> servicesWithInit,
            IAdminToolsCoreConfig config)
        {
            _logger = logger;
            _initializers = initializers;
            _servicesWithInit = servicesWithInit;
            _config = config;
        }

        public async Task Init(CancellationToken cancellationToken = default)
        {
            _logger.LogDebug(_config.LocalizedStringsProvider["InitStartMessage"]);
            await _initOrder.IterAsync(RunInit, cancellationToken);
            // The exclusion compares concrete runtime types, so a service is skipped here only
            // when its exact class appears in _initOrder.
            await _servicesWithInit.Where(x => !_initOrder.Contains(x.GetType())).Select(x => x.GetType()).IterAsync(RunInit, cancellationToken);
            _logger.LogDebug(_config.LocalizedStringsProvider["InitCompleteMessage"]);
        }

        private async Task RunInit(Type coreServiceType)
        {
            // If several initializers fit, the first one in the injected sequence wins. The
            // caller's token does not reach Init, because CancellationToken.None is passed.
            var processor = _initializers.FirstOrDefault(x => IsInitializerSuitableForThisType(x, coreServiceType));
            if (processor is null) return;
            await processor.Init(CancellationToken.None);
        }

        /// <summary>
        /// Builds the closed interface and checks assignability. For example, for DeviceModeStore
        /// an initializer class matches only if it implements IInitializer&lt;DeviceModeStore&gt;.
        /// </summary>
        private bool IsInitializerSuitableForThisType(IInitializer x, Type type) => x.GetType().IsAssignableTo(typeof(IInitializer<>).MakeGenericType(type));
    }
}
