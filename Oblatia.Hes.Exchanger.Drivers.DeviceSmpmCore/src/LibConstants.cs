/*
 * Holds the shared driver library name prefix and the proto map name prefix.
 */
using System.Diagnostics.CodeAnalysis;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore;

internal static class LibConstants
{
    internal const String LibNamePart = "Oblatia.Hes.Exchanger.Drivers";
    internal const String ProtoMapName = "PROTO_MAP_SMP_M";
}
