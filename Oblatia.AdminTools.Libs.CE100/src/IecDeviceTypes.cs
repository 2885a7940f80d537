/*
 * Holds a single version string constant for the CE100 library.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice;

namespace Oblatia.AdminTools.Libs.CE100
{
    public static class IecDeviceTypes
    {
        public const string version = "CE100 (103)";
    }
}
