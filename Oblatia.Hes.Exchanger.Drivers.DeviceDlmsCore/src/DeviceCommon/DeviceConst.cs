/*
 * Gathers the string keys the driver uses to name device parameters, functions and methods, plus
 * the supported library versions, a reference moment and an attribute index. Nearly every member
 * is a compile-time const, so its value is copied into each assembly that uses it and changes
 * there only after a rebuild. Keys group by prefix, such as ST_, FUNC_, METHOD_, THR_, DIO_ and
 * LIMITER_. A few members are only prefixes or suffixes meant to be joined with other text. The
 * values are the keys themselves, so spellings such as SHEDULE or FILED must stay as written.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DeviceCommon
{
    /// <summary>
    /// Constants of the device.
    /// </summary>
    public class DeviceConst
    {
        /// <summary>Library version SPODES2</summary>
        public const byte SupportedLibraryVersionSpodes2 = 10; // Released library version supporting SPODES2.
        /// <summary>Library version SPODES4</summary>
        public const byte SupportedLibraryVersionSpodes4 = 12; // Released library version supporting SPODES4.

#region Часы, расписания тарифов и даты активации тарифов

        /// <summary>
        /// The value keeps the SHEDULE spelling; changing it changes the key itself.
        /// </summary>
        public const string StGetACPassiveSchedule = "ST_AC_PASSIVE_SHEDULE";
        public const string StGetACActiveSchedule = "ST_AC_ACTIVE_SHEDULE";

        /// <summary>
        /// Unlike its neighbours, the value has no AC_ part even though the field name has AC.
        /// </summary>
        public const string StGetACAllSchedules = "ST_TARIFF_SCHEDULE";

        /// <summary>
        /// Each extended key is the matching plain key with "_EXTENDED" appended, e.g.
        /// ST_AC_PASSIVE_SHEDULE becomes ST_AC_PASSIVE_SHEDULE_EXTENDED.
        /// </summary>
        public const string StGetACPassiveScheduleExtended = "ST_AC_PASSIVE_SHEDULE_EXTENDED";
        public const string StGetACActiveScheduleExtended = "ST_AC_ACTIVE_SHEDULE_EXTENDED";

        public const string StGetSetACTime = "ST_AC_TIME";
        /// <summary>
        /// Passive table keys are named GetSet, while their active counterparts below are named Get
        /// only.
        /// </summary>
        public const string StGetSetACDayProfilePassive = "ST_AC_PASSIVE_DAY_PROFILE_TABLE"; //OBIS 7.0 0.1.100
        public const string StGetSetACWeekProfilePassive = "ST_AC_PASSIVE_WEEK_PROFILE_TABLE"; //OBIS 7.0 0.1.101
        public const string StGetSetACSeasonProfilePassive = "ST_AC_PASSIVE_SEASON_PROFILE"; //OBIS 7.0 0.1.102
        public const string StGetSetACNamePassive = "ST_AC_PASSIVE_NAME"; //OBIS 7.0 0.1.103
        public const string StGetACDayProfileActive = "ST_AC_ACTIVE_DAY_PROFILE_TABLE"; //OBIS 7.0 0.1.104
        public const string StGetACWeekProfileActive = "ST_AC_ACTIVE_WEEK_PROFILE_TABLE"; //OBIS 7.0 0.1.105
        public const string StGetACSeasonProfileActive = "ST_AC_ACTIVE_SEASON_PROFILE"; //OBIS 7.0 0.1.106
        /// <summary>
        /// The field name starts with Func, but the value uses the METHOD_ prefix.
        /// </summary>
        public const string FuncActivateCalendar = "METHOD_AC_ACTIVATE_CALENDAR"; //OBIS 6.0 0.0.10
        public const string StGetSetSpecialTable = "ST_SPECIAL_DAYS_TABLE";//OBIS 7.0 0.1.101.0.255

        /// <summary>
        /// A static field rather than a const, since C# allows no DateTimeOffset constants; its
        /// zero offset makes it a UTC moment.
        /// </summary>
        public static DateTimeOffset DateTimeMin = new DateTimeOffset(2022, 6, 28, 0, 0, 0, TimeSpan.FromMilliseconds(0));
        public const string StGetAlarmRegister = "ST_ALARM_REGISTER"; //OBIS 1.0 8.0.0.255
        /// <summary>
        /// The value is spelled OTPUT and has the METHOD_ prefix although the field name starts
        /// with StSet.
        /// </summary>
        public const string StSetResetAlarmRegister = "METHOD_RESET_INITIATIVE_OTPUT_MESSAGES"; //OBIS 6.0.128.100.13.0.255

        public const string MethodClockShiftTime = "METHOD_CLOCK_SHIFT_TIME"; // OBIS 0.0.15.0.1.255 
        public const string StDeviceTime = "ST_DEVICE_TIME"; //OBIS 0.0.1.0.0.255
        public const string FuncSetTime = "FUNC_SET_TIME"; //OBIS 0.0.15.0.1.255
        /// <summary>
        /// On and off are separate keys even though their comments cite the same OBIS code.
        /// </summary>
        public const string FuncRelayTurnOn = "FUNC_RELAY_TURN_ON"; //OBIS 0 0 15 1 0 255
        public const string FuncRelayTurnOff = "FUNC_RELAY_TURN_OFF"; //OBIS 0 0 15 1 0 255
        public const string StDeviceTimeOffset = "ST_DEVICE_TIME_OFFSET"; //OBIS 0 0 15 1 1 255
        /// <summary>
        /// The AS_SERVER key is the plain offset key with "_AS_SERVER" appended.
        /// </summary>
        public const string StDeviceTimeOffsetAsServer = "ST_DEVICE_TIME_OFFSET_AS_SERVER"; //OBIS 0 0 15 1 0 255

        //Device Model
        public const string StDeviceModel = "ST_DEVICE_MODEL"; //OBIS 0 0 96 128 0 255
        public const string StFirmware = "ST_FIRMWARE"; //OBIS 0 0 96 128 1 255
        public const string StDeviceType = "ST_DEVICE_TYPE"; //OBIS 0 0 96 128 2 255
        public const string StSpodesVersion = "ST_SPODES_SPECIFICATION_VERSION"; //OBIS 0 0 96 128 3 255
        public const string StDeviceManufactureDate = "ST_DEVICE_MANUFACTURE_DATE"; //OBIS 0 0 96 128 4 255
        public const string StNonMetrologyChecksum = "ST_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM"; //OBIS 0 0 96 128 5 255

        //DIO
        public const string DioLoadRelay1 = "DIO_LOADRELAY1"; //OBIS 0 0 96 50 0 255,96 50 0 255,0 1,1792
        public const string DioSignalRelay1 = "DIO_SIGNALRELAY1"; //OBIS 0 0 96 60 0 255,96 60 0 255,0 1,1793
        public const string DioSignalRelay2 = "DIO_SIGNALRELAY2"; //OBIS 0 0 96 60 0 255,96 60 0 255,0 2,2048
        public const string DioSignalRelay3 = "DIO_SIGNALRELAY3"; //OBIS 0 0 96 60 0 255,96 60 0 255,0 3,2305
        public const string DioSignalRelay4 = "DIO_SIGNALRELAY4"; //OBIS 0 0 96 60 0 255,96 60 0 255,0 4,2560
        /// <summary>
        /// Prefix shared by the DIO keys above: "DIO_" + "SIGNALRELAY3" gives the value of
        /// DioSignalRelay3.
        /// </summary>
        public const string Dio = "DIO_";
        /// <summary>
        /// Despite the DIO word in its value, this key starts with ST_, not with Dio.
        /// </summary>
        public const string RelaySwitchPosition = "ST_DIO_HW_SWITCH_POSITION_RELAY"; //OBIS 0 0 96 63 8 255, CLASS_ID 1, VERSION 0 SPODES 2
        /// <summary>
        /// A suffix with a leading underscore; appended to a DIO key it gives e.g.
        /// DIO_LOADRELAY1_CONTROL_MODE.
        /// </summary>
        public const string DioControlMode = "_CONTROL_MODE";
        #endregion

        /// <summary>
        /// Префикс параметра для передачи команд в формате EP_SPODES_СИМВОЛ_СИМВОЛ_89
        /// </summary>
        public const string HesEventParameterPrefix = "EP_SPODES_";

        /// <summary>
        /// Префикс параметра для передачи команд в формате ET_SPODES_СИМВОЛ_СИМВОЛ_89
        /// </summary>
        public const string HesEventTypePrefix = "ET_SPODES_";

        /// <summary>
        /// Read and write keys form a pair here: ST_ for getting thresholds, FUNC_ for setting
        /// them.
        /// </summary>
        public const string StGetThresholds = "ST_THRESHOLDS";
        public const string FuncSetThresholds = "FUNC_SET_THRESHOLDS";

        #region Thresholds
        /// <summary>
        /// Threshold 0 0 96 50 0 1
        /// </summary>
        public const string ThresholdOverDifferentialCurrentValue = "THR_OVER_DIFF_CURRENT_VALUE";

        /// <summary>
        /// Listening time of threshold 0 0 96 50 0 2
        /// </summary>
        public const string ThresholdOverDifferentialCurrentTime = "THR_OVER_DIFF_CURRENT_TIME";

        /// <summary>
        /// Threshold 0 0 96 50 0 3
        /// </summary>
        public const string ThresholdOverReactivePowerFactorValue = "THR_OVER_REACTIVE_POWER_FACTOR_VALUE";

        /// <summary>
        /// Listening time of threshold 0 0 96 50 0 4
        /// </summary>
        public const string ThresholdOverReactivePowerFactorTime = "THR_OVER_REACTIVE_POWER_FACTOR_TIME";

        /// <summary>
        /// Threshold 0 0 96 50 0 6
        /// </summary>
        public const string ThresholdOverActivePowerOnInterval = "THR_OVER_ACTIVE_POWER_ON_INTERVAL";

        /// <summary>
        /// Threshold 0 0 96 50 0 7
        /// </summary>
        public const string ThresholdOverActivePowerOnIntervalDuringPeakLoadHours = "THR_OVER_ACTIVE_POWER_ON_INTERVAL_DURING_PEAK";

        /// <summary>
        /// Threshold 0 0 96 50 0 8
        /// </summary>
        public const string ThresholdCurrentForFixingConsumptionIfVoltageMissing = "THR_CURRENT_FOR_FIXING_CONSUMPTION_IF_VOLTAGE_MISSING";

        /// <summary>
        /// Threshold 0 0 96 50 0 10 0 Sags and Swells
        /// </summary>
        public const string ThresholdMatchedSupplyVoltage = "ST_AGREED_VOLTAGE_POWER_SUPPLY";

        /// <summary>
        /// Threshold 0 0 96 50 0 11 0 Sags and Swells
        /// </summary>
        public const string ThresholdVoltageMissing = "ST_VOLTAGE_MISSING_THRESHOLD";

        /// <summary>
        /// Threshold 0 0 96 50 0 12 0 Sags and Swells
        /// </summary>
        public const string ThresholdVoltageSag = "ST_VOLTAGE_SAG_THRESHOLD";

        /// <summary>
        /// Threshold 0 0 96 50 0 13 0 Sags and Swells
        /// </summary>
        public const string ThresholdVoltageSwell = "ST_VOLTAGE_SWELL_THRESHOLD";

        /// <summary>
        /// Threshold 0 0 96 50 0 14 0 Sags and Swells
        /// </summary>
        public const string ThresholdFrequencyDeviation = "ST_FREQUENCY_DEVIATION_THRESHOLD";
        #endregion

        #region Limiters
        public const string ThresholdForLimiterActivePower = "THR_LIMITER_ACTIV_POWER_VALUE";
        public const string ThresholdForLimiterMaxCurrent = "THR_LIMITER_MAX_CURRENT_VALUE";
        public const string ThresholdForLimiterMaxVoltage = "THR_LIMITER_MAX_VOLTAGE_VALUE";
        /// <summary>
        /// Unlike the three keys above, this value has no _VALUE ending.
        /// </summary>
        public const string ThresholdLimiterTemperature = "THR_LIMITER_TEMPERATURE";

        //---------- The following parameters are extended by a numeric suffix that is the number of the limiter.
        public const string LimiterMinOverTime = "LIMITER_MIN_OVER_TIME_";
        /// <summary>
        /// The limiter number is appended directly, e.g. LimiterMinUnderTime + 2 gives
        /// LIMITER_MIN_UNDER_TIME_2.
        /// </summary>
        public const string LimiterMinUnderTime = "LIMITER_MIN_UNDER_TIME_";
        public const string LimiterAction = "LIMITER_ACTION_";
        public const string LimiterMonitor = "LIMITER_MONITOR_";

        //---------- types of limiters
        public const string LimiterActivePower = "ACTIV_POWER";
        /// <summary>
        /// These type values carry no prefix, unlike the keys around them; ACTIV_POWER and UNBALANS
        /// keep their spelling.
        /// </summary>
        public const string LimiterCurrent = "CURRENT";
        public const string LimiterVoltage = "VOLTAGE";
        public const string LimiterMagnetic = "MAGNETIC";
        public const string LimiterUnbalans = "UNBALANS";
        public const string LimiterTemperature = "TEMPERATURE";

        /// <summary>
        /// These two start with LIMITER_ but don't end in an underscore, so no numeric suffix is
        /// expected.
        /// </summary>
        public const string LimiterOpenMeter = "LIMITER_OPEN_METER";
        public const string LimiterOpenCover = "LIMITER_OPEN_COVER";

        /// <summary>
        /// StGetLimiters and FuncSetLimiters mirror the thresholds pair: one ST_ key for reading,
        /// one FUNC_ key for writing.
        /// </summary>
        public const string StGetLimiters = "ST_LIMITERS";
        public const string StLimiterPowerActive = "ST_LIMITER_ACTIVE_POWER";
        public const string StLimiterCurrent = "ST_LIMITER_CURRENT";
        public const string StLimiterVoltage = "ST_LIMITER_VOLTAGE";
        public const string StLimiterImbalance = "ST_LIMITER_IMBALANCE";
        /// <summary>
        /// The value is spelled FILED as written.
        /// </summary>
        public const string StLimiterMagneticFieldPresent = "ST_LIMITER_MAGNETIC_FILED_PRESENT";
        public const string StLimiterTemperature = "ST_LIMITER_TEMPERATURE";
        public const string FuncSetLimiters = "FUNC_SET_LIMITERS";
        #endregion

        public const string DbMeasTypeIntegral = "DT_INTEGRAL";
        public const string DbMeasTypeInterval = "DT_INTERVAL";

        /// <summary>
        /// An int, not a string key: in a DLMS/COSEM profile generic object (class 7), attribute 4
        /// is capture_period.
        /// </summary>
        public const int AttributeCapturePeriodIndex = 4;

        public const string StBigLoadHours = "ST_BIG_LOADS_HOURS";
        public const string StMorningEveningMaxHours = "ST_MORNING_EVENING_MAX_HOURS";

        public const string StHighGmacSecurityPolicyLevel = "ST_HIGH_GMAC_LEVEL_SECURITY_POLICY";
        public const string StConfiguratorSecureLevel = "ST_CONFIGURATOR_SECURITY_LEVEL";

        /// <summary>
        /// In DLMS ciphering the invocation counter is the frame counter carried in each secured
        /// message.
        /// </summary>
        public const string StInvocationCounter = "ST_INVOCATION_COUNTER";

        public const string StDevicePointData = "ST_DEVICE_POINT_DATA";

        public const string StParametersWritePeriod = "ST_PARAMETERS_WRITE_PERIOD";
        public const string StRelayBlockerStatus = "ST_RELAY_BLOCKER_STATUS";
        public const string StLastLogEntryDetails = "ST_LAST_LOG_ENTRY_DETAILS";

        public const string StSettingTimeSynchronizationMode = "ST_SETTING_UP_TIME_SYNCHRONIZATION_MODE";

        /// <summary>
        /// Both specific energy-settings keys are ST_ENERGY_ACCOUNTING_SETTINGS with a suffix
        /// appended.
        /// </summary>
        public const string StEnergySettingsTransformationCoeff = "ST_ENERGY_ACCOUNTING_SETTINGS_TRANSFORMATION_COEFFICIENTS";
        public const string StEnergySettingsDirectionNumber = "ST_ENERGY_ACCOUNTING_SETTINGS_DIRECTIONS_NUMBER";
        public const string StEnergySettings = "ST_ENERGY_ACCOUNTING_SETTINGS";

        public const string StBillingPeriodEndTime = "ST_BILLING_PERIOD_END_TIME";
        public const string StBillingPeriodEndType = "ST_BILLING_PERIOD_END_TYPE";

        public const string StMasterMeter = "ST_MASTER_METER";

        public const string StActiveComProfile = "ST_ACTIVE_COM_PROFILE";
        public const string StProfileAveragingInterval = "ST_PROFILE_AVERAGING_INTERVAL";
        public const string StProfileConfiguration = "ST_PROFILE_CONFIGURATION";

        public const string StEmergencyTariffNumber = "ST_EMERGENCY_TARIFF_NUMBER";

        //Initiative messages
        public const string StPushMessageOutputPort = "ST_PUSH_MESSAGE_OUTPUT_PORT";
        /// <summary>
        /// Names and values diverge here: StPushMessagesFilter holds ST_INITIATIVE_EXIT_..., and
        /// StInitiativeMessagesOutputCause holds ST_PUSH_EVENT_SOURCE, so search by value.
        /// </summary>
        public const string StPushObjects = "ST_PUSH_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST";
        public const string StPushMessagesFilter = "ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER";
        public const string StInitiativeMessagesOutputCause = "ST_PUSH_EVENT_SOURCE";
        /// <summary>
        /// By its ST_DIO_ prefix, this value sits with the DIO keys rather than the push keys.
        /// </summary>
        public const string StRelaySignalContactState = "ST_DIO_SIGNALRELAY_CONTACTS_STATE";

        //Displays
        public const string StIndicationSetupSpodesAuto = "ST_INDICATION_SETUP_SPODES_AUTO";
        public const string StIndicationSetupSpodesButton = "ST_INDICATION_SETUP_SPODES_BUTTON";
        public const string StEventFilter = "ST_EVENTS_FILTER";
        public const string StDisplayCondition = "ST_DISPLAY_CONDITION";

        /// <summary>
        /// Both clock keys extend ST_DISPLAY_CONDITION; the button one ends in the singular
        /// _BY_BUTTON, though its field name says Buttons.
        /// </summary>
        public const string StDisplayConditionClockByGps = "ST_DISPLAY_CONDITION_CLOCK_BY_GPS";
        public const string StDisplayConditionClockByButtons = "ST_DISPLAY_CONDITION_CLOCK_BY_BUTTON";

        /// <summary>
        /// Журнал самодиагностики прибора
        /// </summary>
        internal const string StSelfDiagnosticLog = "ST_SELF_DIAGNOSTIC_LOG";
    }
}
