namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;

/// <summary>
/// Uplink ids must fit in 9 bits (7 low and 2 high in the header), so 0x1FF is the largest
/// possible. 0x1DF is shared with the downlink writing-parameters id.
/// </summary>
public enum SmpmPacketsUlId
{
    Dummy = 0x00,

    //uplink
    SmpmUl8bUnbAnswerId = 0x003,
    SmpmUl8bNotUnbAnswerId = 0x1FD,
    SmpmUl16bPowerSupplyParamId = 0x1C2,
    SmpmUl16bMeterConditionId = 0x1C3,
    SmpmUl16bMeterInfoId = 0x1C4,
    SmpmUl16bDailyEnergyId = 0x1C5,
    SmpmUl16bMonthlyEnergyId = 0x1C6,
    SmpmUl16bHourProfilesId = 0x1C7,
    /// <summary>
    /// Four consecutive ids, one per energy kind, in the same order as SmpmEneType.
    /// </summary>
    SmpmUl16bCurrentEnergyAPlusId = 0x1C8,
    SmpmUl16bCurrentEnergyAMinusId = 0x1C9,
    SmpmUl16bCurrentEnergyRPlusId = 0x1CA,
    SmpmUl16bCurrentEnergyRMinusId = 0x1CB,

    SmpmUl16bShortJournalUId =
        0x1CC, //Краткий журнал - вспомогательные источники энергии (резервное питание, внешняя батарея)

    SmpmUl16bShortJournalIId = 0x1CD, //Краткий журнал - вспомогательные силовые интерфейсы (канал управления)

    SmpmUl16bShortJournalPowerOnOffId = 0x1CE,
    SmpmUl16bShortJournalDataCorrectionId = 0x1CF,
    SmpmUl16bShortJournalExternalInfluenceId = 0x1D0,
    SmpmUl16bShortJournalCommunicationEventsId = 0x1D1,
    SmpmUl16bShortJournalAccessControlId = 0x1D2,
    SmpmUl16bShortJournalSelfDiagnosisId = 0x1D3,
    SmpmUl16bShortJournalExceedTanId = 0x1D4,
    SmpmUl16bShortJournalQualityNetworkParametersId = 0x1D5,
    SmpmUl16bShortJournalTimeСorrectionId = 0x1D6,
    SmpmUl16bHyperJournalId = 0x1DE, //Гипержурнал - нулевая ячейка при ПУСКЕ
    SmpmUl16bReadingParametersId = 0x1DF,
    SmpmUl16bFullJournalUId = 0x1E1,
    SmpmUl16bFullJournalIId = 0x1E2,
    SmpmUl16bFullJournalPowerOnOffId = 0x1E3,
    SmpmUl16bFullJournalDataCorrectionId = 0x1E4,
    SmpmUl16bFullJournalExternalInfluencesId = 0x1E5,
    SmpmUl16bFullJournalCommunicationEventsId = 0x1E6,
    SmpmUl16bFullJournalAccessControlId = 0x1E7,
    SmpmUl16bFullJournalSelfDiagnosisId = 0x1E8,
    SmpmUl16bFullJournalExceedTanId = 0x1E9,
    SmpmUl16bFullJournalQualityNetworkId = 0x1EA,
    SmpmUl16bFullJournalTimeСorrectionId = 0x1EB,
    /// <summary>
    /// 0x1FF is the largest 9-bit id.
    /// </summary>
    DummyLast = 0x1FF,

    /// <summary>
    /// The Nero device core reads the clock from the meter condition packet under this name.
    /// </summary>
    CurrentTime = SmpmUl16bMeterConditionId,
}
