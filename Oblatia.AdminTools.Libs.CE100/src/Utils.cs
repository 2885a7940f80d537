/*
 * Builds the CE100 meter for a version and runtime, the same way Main.CreateDevice does.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.Libs.CE100;

internal static class Utils
{
    public static AtUILibraryDevice CreateDevice(DeviceVersion version, Runtime runtime)
    {
        return new CeUiLibraryMeter(version, runtime);
    }
}
