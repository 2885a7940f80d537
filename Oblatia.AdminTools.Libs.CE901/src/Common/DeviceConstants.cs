/*
 * Holds two internal length constants that are visible only inside this assembly.
 */
namespace Oblatia.AdminTools.Libs.CE901.Common;

public static class DeviceConstants
{
    internal const int IDPAS_LENGTH = 9;
    internal const int CONPS_LENGTH = 6;
}
