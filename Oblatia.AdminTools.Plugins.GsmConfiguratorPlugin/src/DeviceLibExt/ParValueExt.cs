/*
 * Subclasses ParValue and adds two static factories that return a new ParValueBuilder, either with
 * or without a ValidateService.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Util;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools;
using Oblatia.AdminTools.PluginSDK;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt;

/// <summary>
/// Расширенный ParValue
/// </summary>
internal class ParValueExt : ParValue
{
	/// <summary>
	/// Each call returns a fresh builder built with no validation service.
	/// </summary>
	public static ParValueBuilder CreateBuilder() => new();

	/// <summary>
	/// Passes the service straight to the builder constructor; null is not checked here.
	/// </summary>
	public static ParValueBuilder CreateBuilder(ValidateService service) => new(service);
}
