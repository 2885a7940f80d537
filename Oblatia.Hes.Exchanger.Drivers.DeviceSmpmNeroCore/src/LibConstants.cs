/*
 * Name prefixes shared by library paths and map file names.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore;

internal static class LibConstants
{
    internal const string LibNamePart = "Oblatia.Hes.Exchanger.Drivers";
    internal const string ProtoMapName = "PROTO_MAP_SMP_M_NERO";
}
