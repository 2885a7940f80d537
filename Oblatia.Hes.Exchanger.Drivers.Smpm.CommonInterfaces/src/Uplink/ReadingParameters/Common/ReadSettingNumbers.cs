/*
 * Lists the setting codes available when reading, each with an explicit number; it covers every
 * code from 1 to 43, while the write list covers only part of that range.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common
{
    public enum ReadSettingNumbers
    {        
        /// <summary>
        /// Codes 1 to 4 have no counterpart in WriteSettingNumbers.
        /// </summary>
        Rf1 = 1,
        Rf2 = 2,
        Rf3 = 3,
        RfStat = 4,

        ProfileIntervalTime = 5,
        NetTopology = 6,
        MeshChnlNum = 7,
        /// <summary>
        /// TcxoCalibVal fills the gap at 8 left in the write list.
        /// </summary>
        TcxoCalibVal = 8,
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

        /// <summary>
        /// Codes 34 to 40 exist only in this enum.
        /// </summary>
        EneZeroingCnt   = 34,
        EneZeroingDate  = 35,
        AgreeVoltage    = 36,
        ProfileParams   = 37,
        EneDirCnt       = 38,
        HdlcAddrOpto    = 39,
        HdlcAddrRs485   = 40,

        MeterPointId = 41,
        RelayMonitorFilter    = 42,
        SpecialDaysTable      = 43,
    }
}
