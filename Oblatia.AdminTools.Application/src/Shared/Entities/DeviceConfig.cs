using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;

namespace Oblatia.AdminTools.Application.Shared.Entities;

/// <summary>
/// Неизменяемая конфигурация устройства для внутреннего слоя VM-приложения.
/// </summary>
public record DeviceConfig(
    Guid Id,
    AtUILibraryDevice UiLibraryDevice,
    AtLibraryUI UILibrary,
    IDeviceFavoriteGroupsRegistry FavoriteGroupsRegistry,
    ILocalizedStringsProvider LocalizedStringsProvider,
    IDeviceSessionsManager SessionsManager,
    IAdminToolsEventBus EventBus,
    IApplicationRootStateProvider StateProvider,
    IDeviceLibraryExtensionRegistry DeviceLibraryExtensionRegistry,
    AdminToolsScopedRuntimeFactory RuntimeFactory) ;
