/*
 * Setting numbers 1 to 5, assigned explicitly so none is zero.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters.Common
{
    public enum SettingNumbers
    {
        Rf1 = 1,
        Rf2 = 2,
        Rf3 = 3,
        RfStat = 4,
        ProfileIntervalTime = 5
    }
}
