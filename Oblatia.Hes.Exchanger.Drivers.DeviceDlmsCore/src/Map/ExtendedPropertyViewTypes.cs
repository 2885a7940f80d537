/*
 * Lists the formats that ConverterToViewType parses from a "viewType" map setting.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map;

internal enum ExtendedPropertyViewTypes
{
    Ip,
    Seconds,
    GsmModuleType,
    GsmModuleState
}
