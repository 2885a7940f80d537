/*
 * The single factory that turns a device version and runtime into a CE841 meter object;
 * Main.CreateDevice delegates to it.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE841;

internal static class Utils
{
    public static AtUILibraryDevice CreateDevice(DeviceVersion version, Runtime runtime)
    {
        return new CeUiLibraryMeter(version, runtime);
    }
}
