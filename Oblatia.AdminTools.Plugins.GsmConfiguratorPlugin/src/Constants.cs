/*
 * Declares module models with fixed integer codes and the sources a resource can come from.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Common;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    /// <summary>
    /// Members are not listed in numeric order, so any cast or stored integer depends on the
    /// explicit numbers.
    /// </summary>
    public enum ModuleType
    {
        Nx02 = 1,
        Gx04 = 3,
        Nx01 = 0,
        Gx01 = 2,
        GsmCtrl = 4,
        Unknown = 5
    }

    public enum ResourceSource 
    { 
        Plagin,
        UsbGsmTools 
    }
}
