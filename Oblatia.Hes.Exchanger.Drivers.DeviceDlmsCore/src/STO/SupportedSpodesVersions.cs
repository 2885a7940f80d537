
/*
 * Internal SPODES version list; each member's value equals its version number.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO;

internal enum SupportedSpodesVersions
{
    Version_20 = 20,
    Version_40 = 40,
}
