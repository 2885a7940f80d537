/*
 * Factory that creates this library's meter device for a given version and runtime and returns it
 * as an AtDevice.
 */
using Oblatia.AdminTools.DataModel.Tree;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE210
{
    internal static class Utils
    {
        public static AtDevice CreateDevice(DeviceVersion version, Runtime runtime) => new CEMeter(version, runtime);
    }
}
