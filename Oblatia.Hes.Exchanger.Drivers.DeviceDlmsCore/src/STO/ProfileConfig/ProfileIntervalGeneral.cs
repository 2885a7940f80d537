/*
 * Holds a fixed table of three ProfileConfigVersion entries, each built from two strings, visible
 * only inside this assembly.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.ProfileConfig
{
    public static class ProfileIntervalGeneral
    {
        internal static readonly ProfileConfigVersion[] LimitationsDeviceTypes =
            [
                new ProfileConfigVersion("2076", "1"),
                new ProfileConfigVersion("2076", "2"),
                new ProfileConfigVersion("3076", "3")
            ];
    }
}
