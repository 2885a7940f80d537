/*
 * Defines the protocol constants: sentinel values for profile fields, packet ids for both
 * directions, packet lengths and sizes, and the ISmpmPacket contract the packet types implement.
 * Several enums give extra names to existing values, so one numeric id can carry several names.
 * The writers compare their final offsets against SmpmPacketSizes members and send SmpmPacketsDlId
 * values as their command, so editing these changes what the writers accept and send.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
public enum WeekSeasHourValues
{
    /// <summary>
    /// 31 is the top of the 5-bit hour field that SmpmDl16bWeekSeasBaseW accepts; SmpmMeterDayW
    /// rejects hours of 24 and above, so only the season writer takes this marker.
    /// </summary>
    NotDefined = 31
}
public enum WeekSeasMinutesValues
{
    NotDefined = 63
}
public enum WeekSeasDayValues
{
    /// <summary>
    /// The day markers take the three top 6-bit values, above any real day of the month.
    /// </summary>
    NotDefined = 63,
    LastDay = 62,
    PreLastDay = 61
}
public enum DayProfValues
{
    Off = 63
}
public enum CommonProfErrors
{
    /// <summary>
    /// Matches the top of the 0–62 range SmpmDl16bWeekProfBaseW allows for ErrCode.
    /// </summary>
    Err = 62
}
public enum WeekDays
{
    Monday = 0,
    Tuesday = 1,
    Wednesday = 2,
    Thursday = 3,
    Friday = 4,
    Saturday = 5,
    Sunday = 6,
    /// <summary>
    /// Count is a bound, not a day: 0 to Count − 1 covers Monday to Sunday, and 7 equals the
    /// SmpmWeekProfW slot count.
    /// </summary>
    Count = 7
}
public enum SpecialDaysTableMethods : byte
{
    /// <summary>
    /// Backed by byte, so a method code converts to a byte with a plain cast.
    /// </summary>
    Insert = 1,
    Remove = 2
}
public enum SpecialDaysTableYearValues
{
    /// <summary>
    /// 4095 is the largest 12-bit year, the same top that SmpmDl16bWeekSeasBaseW accepts.
    /// </summary>
    Any = 4095
}
public enum SmpmEneType
{
    APlus,
    AMinus,
    RPlus,
    RMinus,
    /// <summary>
    /// These aliases share values with the first four members, so a switch can use only one name of
    /// each pair as a case label, and ToString may return either name.
    /// </summary>
    ENE_T_ACTIVE_IMPORT = APlus,
    ENE_T_ACTIVE_EXPORT = AMinus,
    ENE_T_REACTIVE_IMPORT = RPlus,
    ENE_T_REACTIVE_EXPORT = RMinus
}
public enum ProfileInterval : uint
{
    /// <summary>
    /// Every interval divides 3600 evenly, from 60 up to 3600.
    /// </summary>
    Interval_60 = 60,
    Interval_120 = 120,
    Interval_180 = 180,
    Interval_300 = 300,
    Interval_600 = 600,
    Interval_900 = 900,
    Interval_1200 = 1200,
    Interval_1800 = 1800,
    Interval_3600 = 3600
}
public enum SmpmDffType
{
    SmpmDff83,
    SmpmDff53
}
public enum SmpmPacketSizes
{
    SmpmDl8bSetTimeSize = 58,
    SmpmDl8bSetLCRSize = 20,
    /// <summary>
    /// Writers compare their final offset with these; 128 is 16 × 8, the full SmpmPacketsSize.Big
    /// packet if offsets count bits.
    /// </summary>
    SmpmDl16bGetDataSize = 128,
    SmpmDl16SpecialDaysTableInsertSize = 56,
    SmpmDl16SpecialDaysTableRemoveSize = 28,
    SmpmUl8bUNBAnswerSize = 60,
    SmpmUl8bNotUNBAnswerSize = 32,
    SmpmUl16bPowerSupplyParamSize = 114,
    SmpmUl16bMeterConditionSize = 109,
    SmpmUl16bMeterInfoSize = 125,
    SmpmUl16bEnergySize = 126,
    SmpmUl16bHourProfilesSize = 126,
    SmpmUl16bIntegralEnergySize = 128,
    SmpmUl16bShortJournalSize = 127,
    SmpmUl16bHyperJournalSize = 128,
    SmpmUl16bRf1Size = 116,
    SmpmUl16bRf2Size = 124,
    SmpmUl16bRf3Size = 116,
    SmpmUl16bRfStatSize = 120,
    SmpmUl16bProfileIntervalTimeSize = 32,
    SmpmUl16bNetTopologySize = 21,
    SmpmUl16bMeshChnlNumSize = 29,
    SmpmUl16bLimPValSize = 52,
    SmpmUl16bLimPTimeSize = 52,
    SmpmUl16bLimIValSize = 52,
    SmpmUl16bLimITimeSize = 52,
    SmpmUl16bLimUValSize = 52,
    SmpmUl16bLimUTimeSize = 52,
    SmpmUl16bLimMagTimeSize = 52,
    SmpmUl16bLimDiffValSize = 52,
    SmpmUl16bLimDiffTimeSize = 52,
    SmpmUl16bLimTemValSize = 52,
    SmpmUl16bLimTemTimeSize = 52,
    SmpmUl16bTransKISize = 52,
    SmpmUl16bRelayLoadStateSize = 21,
    SmpmUl16bRelayLoadStatusSize = 22,
    SmpmUl16bRelayLoadModeSize = 23,
    SmpmUl16bPayDaySize = 28,
    SmpmUl16bDayProfSize = 128,
    SmpmUl16bWeekProfSize = 128,
    SmpmUl16bWeekSeasSize = 128,
    /// <summary>
    /// SmpmDl16bNameProfBaseW checks its downlink result against this uplink-named size; the six
    /// 8-bit characters use 48 of the 68.
    /// </summary>
    SmpmUl16bNameProfSize = 68,
    SmpmUl16bDataPassivActivationSize = 59,
    SmpmUl16bEneZeroingCntSize = 52,
    SmpmUl16bEneZeroingDateSize = 59,
    SmpmUl16bAgreeVoltageSize = 52,
    SmpmUl16bEneDirCntSize = 22,
    SmpmUl16bMeterPointIdSize = 128,
    SmpmUl16bRelayMonitorFilterSize = 52,
    SmpmUl16bSpecialDaysTableReadSize = 128
}
public enum SmpmPacketsSize
{
    Small = 8,
    /// <summary>
    /// Every writer in this set returns Big from GetPacketSize.
    /// </summary>
    Big = 16
}
public enum SmpmPacketsDlId
{
    Dummy = 0,
    SmpmDl8bSetTimeId = 2,
    SmpmDl8bSetLCRId = 170,
    SmpmDl16bGetDataId = 140,
    /// <summary>
    /// The writers' CmdNum. It shares 479 with SmpmUl16bReadingParametersId, so the direction comes
    /// from the enum type, not the value.
    /// </summary>
    SmpmDl16bWritingParametersId = 479,
    // Names the device core uses for the same commands.
    GetData = SmpmDl16bGetDataId,
    SetLCR = SmpmDl8bSetLCRId,
    SetTime = SmpmDl8bSetTimeId
}
public enum SmpmPacketsUlId
{
    Dummy = 0,
    SmpmUl8bUnbAnswerId = 3,
    SmpmUl8bNotUnbAnswerId = 509,
    SmpmUl16bPowerSupplyParamId = 450,
    SmpmUl16bMeterStateId = 451,
    SmpmUl16bMeterInfoId = 452,
    SmpmUl16bDailyEnergyId = 453,
    SmpmUl16bMonthlyEnergyId = 454,
    SmpmUl16bHourProfilesId = 455,
    SmpmUl16bCurrentEnergyAPlusId = 456,
    SmpmUl16bCurrentEnergyAMinusId = 457,
    SmpmUl16bCurrentEnergyRPlusId = 458,
    SmpmUl16bCurrentEnergyRMinusId = 459,
    SmpmUl16bShortJournalUId = 460,
    SmpmUl16bShortJournalIId = 461,
    SmpmUl16bShortJournalPowerOnOffId = 462,
    SmpmUl16bShortJournalDataCorrectionId = 463,
    SmpmUl16bShortJournalExternalInfluenceId = 464,
    SmpmUl16bShortJournalCommunicationEventsId = 465,
    SmpmUl16bShortJournalAccessControlId = 466,
    SmpmUl16bShortJournalSelfDiagnosisId = 467,
    SmpmUl16bShortJournalExceedTanId = 468,
    SmpmUl16bShortJournalQualityNetworkParametersId = 469,
    SmpmUl16bShortJournalTimeСorrectionId = 470,
    SmpmUl16bHyperJournalId = 478,
    SmpmUl16bReadingParametersId = 479,
    SmpmUl16bFullJournalUId = 481,
    SmpmUl16bFullJournalIId = 482,
    SmpmUl16bFullJournalPowerOnOffId = 483,
    SmpmUl16bFullJournalDataCorrectionId = 484,
    SmpmUl16bFullJournalExternalInfluencesId = 485,
    SmpmUl16bFullJournalCommunicationEventsId = 486,
    SmpmUl16bFullJournalAccessControlId = 487,
    SmpmUl16bFullJournalSelfDiagnosisId = 488,
    SmpmUl16bFullJournalExceedTanId = 489,
    SmpmUl16bFullJournalQualityNetworkId = 490,
    SmpmUl16bFullJournalTimeСorrectionId = 491,
    /// <summary>
    /// The CE100 packets: total energy (UL500), instant power (UL501) and the network parameters
    /// (0x1F6) as the CE100 device names them; meter info and version follow.
    /// </summary>
    SmpmUl16bCE100TotalEnergyId = 500,
    SmpmUl8bCE100InstantPowerId = 501,
    SmpmUl16bCE100PowerSupplyParams1PhaseId = 502,
    /// <summary>
    /// Both phase variants are 502, so the value alone cannot tell one-phase from three-phase
    /// packets.
    /// </summary>
    SmpmUl16bCE100PowerSupplyParams3PhaseId = 502,
    SmpmUl16bCE100MeterInfoId = 503,
    SmpmUl16bCE100MeterVersionId = 504,
    // Names the device core uses for the same packets: the answers accepted in any reply, the
    // integral, current energy and short journal packets (EPZ_GET06..15, 23 in journal order).
    Undefined = Dummy,
    Answer = SmpmUl8bNotUnbAnswerId,
    RftBus = SmpmUl8bUnbAnswerId,
    MeterInfo = SmpmUl16bMeterInfoId,
    GetDay = SmpmUl16bDailyEnergyId,
    GetMonth = SmpmUl16bMonthlyEnergyId,
    SMPM_PACKET_TYPE_ENERGY_DAYLY = SmpmUl16bDailyEnergyId,
    SMPM_PACKET_TYPE_ENERGY_MONTHLY = SmpmUl16bMonthlyEnergyId,
    CurrentEnergyAPlus = SmpmUl16bCurrentEnergyAPlusId,
    CurrentEnergyAMinus = SmpmUl16bCurrentEnergyAMinusId,
    CurrentEnergyRPlus = SmpmUl16bCurrentEnergyRPlusId,
    CurrentEnergyRMinus = SmpmUl16bCurrentEnergyRMinusId,
    ENERGY_CURR_IMPORT_A_PLUS = SmpmUl16bCurrentEnergyAPlusId,
    ENERGY_CURR_EXPORT_A_MINUS = SmpmUl16bCurrentEnergyAMinusId,
    ENERGY_CURR_IMPORT_R_PLUS = SmpmUl16bCurrentEnergyRPlusId,
    ENERGY_CURR_EXPORT_R_MINUS = SmpmUl16bCurrentEnergyRMinusId,
    EventU = SmpmUl16bShortJournalUId,
    EventI = SmpmUl16bShortJournalIId,
    EventPowerOnOff = SmpmUl16bShortJournalPowerOnOffId,
    EventDataCorrection = SmpmUl16bShortJournalDataCorrectionId,
    EventExternalInfluence = SmpmUl16bShortJournalExternalInfluenceId,
    EventCommunicationEvents = SmpmUl16bShortJournalCommunicationEventsId,
    EventAccessControl = SmpmUl16bShortJournalAccessControlId,
    EventSelfDiagnosis = SmpmUl16bShortJournalSelfDiagnosisId,
    EventExceedTan = SmpmUl16bShortJournalExceedTanId,
    EventQualityNetworkParameters = SmpmUl16bShortJournalQualityNetworkParametersId,
    EventTimeСorrection = SmpmUl16bShortJournalTimeСorrectionId,
    EPZ_GET06 = SmpmUl16bShortJournalUId,
    EPZ_GET07 = SmpmUl16bShortJournalIId,
    EPZ_GET08 = SmpmUl16bShortJournalPowerOnOffId,
    EPZ_GET09 = SmpmUl16bShortJournalDataCorrectionId,
    EPZ_GET10 = SmpmUl16bShortJournalExternalInfluenceId,
    EPZ_GET11 = SmpmUl16bShortJournalCommunicationEventsId,
    EPZ_GET12 = SmpmUl16bShortJournalAccessControlId,
    EPZ_GET13 = SmpmUl16bShortJournalSelfDiagnosisId,
    EPZ_GET14 = SmpmUl16bShortJournalExceedTanId,
    EPZ_GET15 = SmpmUl16bShortJournalQualityNetworkParametersId,
    EPZ_GET23 = SmpmUl16bShortJournalTimeСorrectionId,
    /// <summary>
    /// Highest value in this enum, above every listed id.
    /// </summary>
    DummyLast = 511
}
public interface ISmpmPacket<T>
{
    /// <summary>
    /// Fills buf by ref and reports success; the writers above return false before writing anything
    /// when a field check fails.
    /// </summary>
    bool Serialise(ref byte[] buf);
    /// <summary>
    /// Static abstract: callers reach Deserialise through a type parameter constrained to
    /// ISmpmPacket&lt;T&gt;, as with SmpmDl16bWeekProfPassivW.Deserialise, not through an instance.
    /// </summary>
    static abstract ISmpmPacket<T>? Deserialise(in byte[] buf, int size);
    T GetSmpmPacketId();
    int GetPacketSize();
}
public enum SmpmRelayLoadStatus
{
    Disconnected = 0,
    Connected = 1,
    ReadyForReconnection = 2
}

public enum SmpmRelayLoadMode
{
    None = 0,
    Mode1 = 1,
    Mode2 = 2,
    Mode3 = 3,
    Mode4 = 4,
    Mode5 = 5,
    Mode6 = 6
}
public enum SmpmNetMode
{
    /// <summary>
    /// Topology repeats these values as a separate type, so converting between the two needs a
    /// cast.
    /// </summary>
    Star = 0,
    Mesh = 1
}
public enum Topology
{
    Star = 0,
    Mesh = 1
}
