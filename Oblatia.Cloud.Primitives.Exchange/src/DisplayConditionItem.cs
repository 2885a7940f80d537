namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Условие индикации: the value is the bit index in the 16-bit display condition word. Each device
/// family names the bits differently, so names of different families share a bit. The page names
/// and the driver names of the same setting share a bit too; button time synchronization is bit 4
/// and GPS time synchronization bit 12, as in DiplayConditionItem.
/// </summary>
public enum DisplayConditionItem
{
    RelaySwitch = 0,
    RelayConnection = 1,
    RelayLoadControl = 2,
    RelayRemoteControl = 3,
    CurrentSumOrPhaseAConnectionRelay = 4,
    CurrentSumOrPhaseBConnectionRelay = 5,
    CurrentSumOrPhaseCConnectionRelay = 6,
    MagneticFieldTransmission = 7,
    PowerReverse = 8,
    PhaseReverse = 9,
    LoadControlState = 10,
    LoadLimit = 11,
    KoefK = 12,
    ResidualMagneticInduction = 13,
    ExternalImpactOnIp = 14,
    DefaultDisplay = 15,
    OverVoltage = RelaySwitch,
    UnderVoltage = RelayRemoteControl,
    ExceedingPowerLoss = LoadControlState,
    ExceedingPhaseLoss = LoadLimit,
    ExceedingCurrentLoss = KoefK,
    CoverIsOpen = RelayLoadControl,
    CoverIsClosed = CurrentSumOrPhaseAConnectionRelay,
    Key = CurrentSumOrPhaseBConnectionRelay,
    ConsumerAbsence = CurrentSumOrPhaseCConnectionRelay,
    ConsumerPresence = MagneticFieldTransmission,
    LongPresenceConsumer = PowerReverse,
    ByTimeSynchronization = 4,
    RadioChannel = ByTimeSynchronization,
    TimeSynchronizationByGps = 12,
    TimeSynchronizationInProgress = TimeSynchronizationByGps,
    AtuoScroll = 5,
    CalendarDate6HOnly = AtuoScroll,
    ByButton = 6,
    AutomaticTest = ByButton,
    PoorNetworkQuality = 7,
    BackupPowerEnergyAccounting = PoorNetworkQuality,
    PhaseSequenceError = 8,
    ErrorCodesBackupSystem = PhaseSequenceError,
    AllParameters = 9,
    TimeSynchronizationInProgressR = AllParameters,
    ByLanguage = 10,
    RussianLanguageEnable = ByLanguage,
}
