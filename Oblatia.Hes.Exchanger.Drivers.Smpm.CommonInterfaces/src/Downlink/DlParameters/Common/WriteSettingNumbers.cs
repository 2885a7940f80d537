/*
 * Lists the setting codes available when writing, each with an explicit number, so order and gaps
 * do not change them; codes sharing a name with ReadSettingNumbers carry the same number, which
 * keeps the two lists aligned.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common
{
    public enum WriteSettingNumbers
    {
        ProfileIntervalTime = 5,
        NetTopology = 6,
        /// <summary>
        /// Code 8 is skipped here, so casting 8 to this enum gives a value with no name.
        /// </summary>
        MeshChnlNum = 7,

        LimPVal =9,
        LimPTime = 10,
        LimIVal = 11,
        LimITime = 12,
        LimUVal = 13,
        LimUTime = 14,
        LimMagTime = 15,
        LimDiffVal  = 16,
        LimDiffTime = 17,
        LimTemVal = 18,
        LimTemTime = 19,

        TransKI = 20,

        RelayLoadState  = 21,
        RelayLoadStatus = 22,
        RelayLoadMode = 23,

        PayDay = 24,
        DayProfPassiv = 25,
        DayProfActive = 26,
        WeekProfPassiv = 27,
        WeekProfActive = 28,
        WeekSeasPassiv = 29,
        WeekSeasActive = 30,
        NameProfPassiv = 31,
        NameProfActive = 32,

        DataPassivActivation = 33,

    

        MeterPointId = 41,
        RelayMonitorFilter    = 42,
        SpecialDaysTable      = 43,
    }
}
