/*
 * Exposes two public string constants, BU03 and BU04, for use by other code.
 */
namespace Oblatia.AdminTools.Libs.CE901.Common;

public static class IecDeviceTypes
{
    public const string BU03 = "EMR5CE9012.1";
    public const string BU04 = "EMR9CE9012.1";
}
