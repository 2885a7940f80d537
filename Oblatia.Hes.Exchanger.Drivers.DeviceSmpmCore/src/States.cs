namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore;

/// <summary>
/// The state symbols that ReadState serves, by the names it reads them under.
/// </summary>
internal static class States
{
    /// <summary>
    /// The values are matched as exact strings, so keep the spelling SHEDULE as written. Where a
    /// symbol also appears in DevicePacketTypes, both classes give the same string.
    /// </summary>
    internal const string StAcActiveSheduleExtended = "ST_AC_ACTIVE_SHEDULE_EXTENDED";
    internal const string StAcPassiveSheduleExtended = "ST_AC_PASSIVE_SHEDULE_EXTENDED";
    internal const string StTariffSchedule = "ST_TARIFF_SCHEDULE";
    internal const string StAcActiveDayProfileTable = "ST_AC_ACTIVE_DAY_PROFILE_TABLE";
    internal const string StAcPassiveDayProfileTable = "ST_AC_PASSIVE_DAY_PROFILE_TABLE";
    internal const string StAcActiveWeekProfileTable = "ST_AC_ACTIVE_WEEK_PROFILE_TABLE";
    internal const string StAcPassiveWeekProfileTable = "ST_AC_PASSIVE_WEEK_PROFILE_TABLE";
    internal const string StAcActiveSeasonProfile = "ST_AC_ACTIVE_SEASON_PROFILE";
    internal const string StAcPassiveSeasonProfile = "ST_AC_PASSIVE_SEASON_PROFILE";
    internal const string StThresholds = "ST_THRESHOLDS";
    internal const string StLimiters = "ST_LIMITERS";
    internal const string StSpecialDaysTable = "ST_SPECIAL_DAYS_TABLE";
    internal const string StAgreedVoltagePowerSupply = "ST_AGREED_VOLTAGE_POWER_SUPPLY";
    internal const string StDevicePointData = "ST_DEVICE_POINT_DATA";
    internal const string StBillingPeriodEndTime = "ST_BILLING_PERIOD_END_TIME";
    internal const string StSmpmSpecificationVersion = "ST_SMPM_SPECIFICATION_VERSION";
    internal const string StProfilePeriod = "ST_PROFILE_PERIOD";
    internal const string StDeviceTime = "ST_DEVICE_TIME";
    internal const string StAcTime = "ST_AC_TIME";
    internal const string StCurrentTransformationRatio = "ST_CURRENT_TRANSFORMATION_RATIO";
    internal const string StVoltageTransformationRatio = "ST_VOLTAGE_TRANSFORMATION_RATIO";
    internal const string StProfileAveragingInterval = "ST_PROFILE_AVERAGING_INTERVAL";
    /// <summary>
    /// Serves the same flag as StEnergySettingsTransformationCoefficients below under the other
    /// name, so both strings must stay as they are.
    /// </summary>
    internal const string StEnergyAccountingSettingsTransformationCoefficients = "ST_ENERGY_ACCOUNTING_SETTINGS_TRANSFORMATION_COEFFICIENTS";
    internal const string StEnergyAccountingSettingsDirectionsNumber = "ST_ENERGY_ACCOUNTING_SETTINGS_DIRECTIONS_NUMBER";
    // The same flag under the name the shared pages (and the DLMS drivers) use.
    internal const string StEnergySettingsTransformationCoefficients = "ST_ENERGY_SETTINGS_TRANSFORMATION_COEFFICIENTS";
    /// <summary>
    /// The symbol writes LOADRELAY1 as one word, unlike the C# name, and the value is what gets
    /// matched.
    /// </summary>
    internal const string StDioLoadRelay1 = "ST_DIO_LOADRELAY1";
    internal const string StDioHwSwitchPositionRelay = "ST_DIO_HW_SWITCH_POSITION_RELAY";
    internal const string StDioLoadRelay1ControlMode = "ST_DIO_LOADRELAY1_CONTROL_MODE";
    internal const string StRelayBlockerStatus = "ST_RELAY_BLOCKER_STATUS";
    /// <summary>
    /// The value ends in CONTROLSTATE with no underscore, unlike CONTROL_MODE above. Match it
    /// exactly.
    /// </summary>
    internal const string StDioLoadRelay1ControlState = "ST_DIO_LOADRELAY1_CONTROLSTATE";
    internal const string StSerialNumber = "ST_SERIAL_NUMBER";
    internal const string StFirmware = "ST_FIRMWARE";
    internal const string StDeviceType = "ST_DEVICE_TYPE";
}
