namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Constants;

/// <summary>
/// These are compile-time constants, so their values are copied into every caller assembly.
/// Changing one takes effect only after dependents are rebuilt.
/// </summary>
internal class DeviceConst
{
    /// <summary> Поддерживаемая версия библиотеки </summary>
    public const byte SupportedLibraryVersion = 1;

    /// <summary> Поддерживаемый функционал </summary>
    public const string StGetACPassiveSchedule = "ST_AC_PASSIVE_SHEDULE";
    /// <summary>
    /// These values are matched as exact strings. Renaming the member is harmless, but editing the
    /// string changes which feature it selects.
    /// </summary>
    public const string StGetACActiveSchedule = "ST_AC_ACTIVE_SHEDULE";
    public const string StGetACAllSchedules = "ST_TARIFF_SCHEDULE";
    public const string StGetSetACTime = "ST_AC_TIME";
    public const string StGetSetACDayProfilePassive = "ST_AC_PASSIVE_DAY_PROFILE_TABLE";
    public const string StGetSetACWeekProfilePassive = "ST_AC_PASSIVE_WEEK_PROFILE_TABLE";
    public const string StGetSetACSeasonProfilePassive = "ST_AC_PASSIVE_SEASON_PROFILE";
    public const string StGetSetACNamePassive = "ST_AC_PASSIVE_NAME";
    public const string StGetACDayProfileActive = "ST_AC_ACTIVE_DAY_PROFILE_TABLE";
    public const string StGetACWeekProfileActive = "ST_AC_ACTIVE_WEEK_PROFILE_TABLE";
    public const string StGetACSeasonProfileActive = "ST_AC_ACTIVE_SEASON_PROFILE";
    /// <summary>
    /// The prefixes differ by kind: ST_ marks a state read, FUNC_ and METHOD_ mark operations. Keep
    /// new entries consistent with that.
    /// </summary>
    public const string FuncActivateCalendar = "METHOD_AC_ACTIVATE_CALENDAR";
    public const string StGetSetSpecialTable = "ST_SPECIAL_DAYS_TABLE";
    public const string StGetAlarmRegister = "ST_ALARM_REGISTER";
    public const string StSetResetAlarmRegister = "FUNC_RESET_DEVICE_ALARMS";
    public const string MethodClockShiftTime = "METHOD_CLOCK_SHIFT_TIME";
    public const string StDeviceTime = "ST_DEVICE_TIME";
    public const string FuncSetTime = "FUNC_SET_TIME";

    /// <summary> Методы управления реле </summary>
    public const string FuncRelayTurnOn = "FUNC_RELAY_TURN_ON";
    /// <summary>
    /// Turn-on and turn-off are separate identifiers, not one function with a flag.
    /// </summary>
    public const string FuncRelayTurnOff = "FUNC_RELAY_TURN_OFF";

    /// <summary> Чтение смещения часов в секундах </summary>
    public const string StDeviceTimeOffset = "ST_DEVICE_TIME_OFFSET";
    /// <summary> Чтение свойства "Модель изделия" </summary>
    /// <value>Чтение свойства "Модель изделия". Результат: NumberProperty</value>
    public const string StDeviceModel = "ST_DEVICE_MODEL";
    /// <summary> Чтение свойства "Версия встроенного программного обеспечения" </summary>
    /// <value>Чтение свойства "Версия встроенного программного обеспечения". Результат: NumberProperty</value>
    public const string StFirmware = "ST_FIRMWARE";
    /// <summary> Чтение свойства "Тип схемы электросети" </summary>
    /// <value>Чтение свойства "Тип схемы электросети". Результат: NumberProperty</value>
    public const string StDeviceType = "ST_DEVICE_TYPE";
    /// <summary> Чтение свойства "Версия протокола SPODES_SPECIFICATION"</summary>
    /// <value>Чтение свойства "Версия протокола SPODES_SPECIFICATION". Результат: NumberProperty</value>
    public const string StSpodesVersion = "ST_SPODES_SPECIFICATION_VERSION";
    /// <summary> Чтение свойства "Дата выпуска" </summary>
    /// <value>Чтение свойства "Дата выпуска". Результат: DateProperty</value>
    public const string StDeviceManufactureDate = "ST_DEVICE_MANUFACTURE_DATE";
    /// <summary> Чтение свойства "Контрольная сумма ВПО" </summary>
    /// <value>Чтение свойства "Контрольная сумма ВПО". Результат: NumberProperty</value>
    public const string StNonMetrologyChecksum = "ST_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM";
    #region DI/DO

    /// <summary>
    /// These values equal the key names in Resources, such as DIO_LOADRELAY1 for the "Управление
    /// нагрузкой" caption. Changing a value breaks that caption lookup.
    /// </summary>
    public const string DioLoadRelay1 = "DIO_LOADRELAY1";
    public const string DioSignalRelay1 = "DIO_SIGNALRELAY1";
    public const string DioSignalRelay2 = "DIO_SIGNALRELAY2";
    public const string DioSignalRelay3 = "DIO_SIGNALRELAY3";
    public const string DioSignalRelay4 = "DIO_SIGNALRELAY4";
    /// <summary>
    /// These are building blocks, not full keys. Joining Dio, the suffix "LOADRELAY1" and
    /// DioControlMode gives "DIO_LOADRELAY1_CONTROL_MODE".
    /// </summary>
    public const string Dio = "DIO_";
    public const string DioControlMode = "_CONTROL_MODE";

        #endregion

        #region События

        /// <summary> Префикс параметра, возникшего события.</summary>
        public const string HesEventParameterPrefix = "EP_SPODES_";

        /// <summary> Префикс состояния, возникшего события.</summary>
        public const string HesEventTypePrefix = "ET_SPODES_";

        #endregion


        /// <summary> Поддерживаемый функционал: Пороги </summary>
        /// <value> Чтение всех пороговых значений.</value>
        public const string StGetThresholds = "ST_THRESHOLDS";

        /// <summary> Поддерживаемый функционал: Установки пороговых значений</summary>
        /// <value> Запись пороговых значений.</value>
        public const string FuncSetThresholds = "FUNC_SET_THRESHOLDS";

        /// <summary> Пороги для сравнения.</summary>
        /// <value>Код 1</value>
        public const string ThresholdOverDifferentialCurrentValue = "THR_OVER_DIFF_CURRENT_VALUE";

        /// <summary> Пороги для сравнения.</summary>
        /// <value>Код 2</value>
        public const string ThresholdOverDifferentialCurrentTime = "THR_OVER_DIFF_CURRENT_TIME";

        /// <summary> Пороги для сравнения.</summary>
        /// <value>Код 3</value>
        public const string ThresholdOverReactivePowerFactorValue = "THR_OVER_REACTIVE_POWER_FACTOR_VALUE";

        /// <summary> Пороги для сравнения.</summary>
        /// <value>Код 4</value>
        public const string ThresholdOverReactivePowerFactorTime = "THR_OVER_REACTIVE_POWER_FACTOR_TIME";

        /// <summary> Пороги для сравнения.</summary>
        /// <value>Код 5</value>
        public const string ThresholdOverActivePowerOnInterval = "THR_OVER_ACTIVE_POWER_ON_INTERVAL";

        /// <summary> Пороги для сравнения.</summary>
        /// <value>Код 6</value>
        public const string ThresholdOverActivePowerOnIntervalDuringPeakLoadHours = "THR_OVER_ACTIVE_POWER_ON_INTERVAL_DURING_PEAK";

        /// <summary> Пороги для сравнения.</summary>
        /// <value>Код 7</value>
        public const string ThresholdCurrentForFixingConsumptionIfVoltageMissing = "THR_CURRENT_FOR_FIXING_CONSUMPTION_IF_VOLTAGE_MISSING";

        /// <summary> Пороги для сравнения.</summary>
        /// <value>Код 8</value>
        public const string ThresholdMatchedSupplyVoltage = "THR_MATCHED_SUPPLY_VOLTAGE";

        /// <summary> Пороги для сравнения.</summary>
        /// <value>Код 9</value>
        public const string ThresholdVoltageMissing = "THR_VOLTAGE_MISSING";

        /// <summary> Пороги для сравнения.</summary>
        /// <value>Код 10</value>
        public const string ThresholdVoltageSag = "THR_VOLTAGE_SAG";

        /// <summary> Пороги для сравнения.</summary>
        /// <value>Код 11</value>
        public const string ThresholdVoltageSwell = "THR_VOLTAGE_SWELL";

        /// <summary> Пороги для сравнения.</summary>
        /// <value>Код 12</value>
        public const string ThresholdFrequencyDeviation = "THR_FREQUENCY_DEVIATION";

        /// <summary> Пороги для сравнения.</summary>
        /// <value> Код 13.  Пороговые значения активной мощности для работы лимитера</value>
        public const string ThresholdForLimiterActivePower = "THR_LIMITER_ACTIV_POWER_VALUE";

        /// <summary> Пороги для сравнения.</summary>
        /// <value> Код 14. Пороговые значения максимального тока для работы лимитера</value>
        public const string ThresholdForLimiterMaxCurrent = "THR_LIMITER_MAX_CURRENT_VALUE";

        /// <summary> Пороги для сравнения.</summary>
        /// <value> Код 15. Пороговые значения максимального напряжения для работы лимитера</value>
        public const string ThresholdForLimiterMaxVoltage = "THR_LIMITER_MAX_VOLTAGE_VALUE";

        /// <summary> Пороги для сравнения.</summary>
        /// <value> Код 16. Пороговые значения температуры на электронной плате</value>
        public const string ThresholdLimiterTemperature = "THR_LIMITER_TEMPERATURE";

    #region Limiters

    /// <summary> Чтение лимитеров </summary>
        /// <value> Прочитать параметры (таймауты и действия) лимитеров. Результат: LimitersProperty</value>
        public const string LimiterMinOverTime = "LIMITER_MIN_OVER_TIME_";

        /// <summary> Чтение лимитеров </summary>
        /// <value> Прочитать параметры (таймауты и действия) лимитеров. Результат: LimitersProperty</value>
        public const string LimiterMinUnderTime = "LIMITER_MIN_UNDER_TIME_";

        /// <summary> Чтение лимитеров </summary>
        /// <value> Прочитать параметры (таймауты и действия) лимитеров. Результат: LimitersProperty</value>
        public const string LimiterAction = "LIMITER_ACTION_";

        /// <summary> Чтение лимитеров </summary>
        /// <value> Прочитать параметры (таймауты и действия) лимитеров. Результат: LimitersProperty</value>
        public const string LimiterMonitor = "LIMITER_MONITOR_";

        /// <summary> Чтение лимитеров </summary>
        /// <value> Прочитать параметры (таймауты и действия) лимитеров. Результат: LimitersProperty</value>
        public const string LimiterActivePower = "ACTIV_POWER";

        /// <summary> Чтение лимитеров </summary>
        /// <value> Прочитать параметры (таймауты и действия) лимитеров. Результат: LimitersProperty</value>
        public const string LimiterCurrent = "CURRENT";

        /// <summary> Чтение лимитеров </summary>
        /// <value> Прочитать параметры (таймауты и действия) лимитеров. Результат: LimitersProperty</value>
        public const string LimiterVoltage = "VOLTAGE";

        /// <summary> Чтение лимитеров </summary>
        /// <value> Прочитать параметры (таймауты и действия) лимитеров. Результат: LimitersProperty</value>
        public const string LimiterMagnetic = "MAGNETIC";

        /// <summary> Чтение лимитеров </summary>
        /// <value> Прочитать параметры (таймауты и действия) лимитеров. Результат: LimitersProperty</value>
        public const string LimiterUnbalans = "UNBALANS";

        /// <summary> Чтение лимитеров </summary>
        /// <value> Прочитать параметры (таймауты и действия) лимитеров. Результат: LimitersProperty</value>
        public const string LimiterTemperature = "TEMPERATURE";

        /// <summary> Чтение лимитеров </summary>
        /// <value> Прочитать параметры (таймауты и действия) лимитеров. Результат: LimitersProperty</value>
        public const string LimiterOpenMeter = "LIMITER_OPEN_METER";

        /// <summary> Чтение лимитеров </summary>
        /// <value> Прочитать параметры (таймауты и действия) лимитеров. Результат: LimitersProperty</value>
        public const string LimiterOpenCover = "LIMITER_OPEN_COVER";

        /// <summary> Чтение всех сохраненных лимитеров </summary>
        /// <value> Прочитать параметры (таймауты и действия) лимитеров. Результат: LimitersProperty</value>
        public const string StGetLimiters = "ST_LIMITERS";

        /// <summary> Запись всех доступных лимитеров </summary>
        /// <value> Записать параметры (таймауты и действия) лимитеров. Результат: нет</value>
        public const string FuncSetLimiters = "FUNC_SET_LIMITERS";

        #endregion


        /// <summary> Метод запроса профиля мощности. Тип измерения: накопительные суммы </summary>
        /// <value> Интегральные данные. Тип результата: detail</value>
        public const string DbMeasTypeIntegral = "DT_INTEGRAL";

        /// <summary> Метод запроса профиля мощности, по интервалу. Тип измерения: интервальные данные </summary>
        /// <value> Интервальные данные. Тип результата: detail</value>
        public const string DbMeasTypeInterval = "DT_INTERVAL";

        ///<summary>Индекс атрибута периода опроса.</summary>
        ///<value>4</value>
        public const int AttributeCapturePeriodIndex = 4;
        
        /// <summary> Продолжительность часов высокой нагрузки </summary>
        /// <value>Продолжительность часов высокой нагрузки. Результат: NumberProperty</value>
        public const string StBigLoadHours = "ST_BIG_LOADS_HOURS";

        /// <summary> Продолжительность утренних и вечерних махсимумов </summary>
        /// <value>Продолжительность утренних и вечерних махсимумов. Результат: NumberProperty</value>
        public const string StMorningEveningMaxHours = "ST_MORNING_EVENING_MAX_HOURS";

        /// <summary> Согласованное напряжение электроснабжения </summary>
        /// <value>Согласованное напряжение электроснабжения. Результат: NumberProperty</value>
        public const string StAgreedVoltagePowerSupply = "ST_AGREED_VOLTAGE_POWER_SUPPLY";
        
        /// <summary> Уровень безопасности связи по ELITEplus </summary>
        /// <value> Уровень безопасности связи по ELITEplus. Результат: NumberProperty</value>
        public const string StHighGmacSecurityPolicyLevel = "ST_HIGH_GMAC_SECURITY_POLICY_LEVEL";
        
        /// <summary> Уровень безопасности связи с конфигуратором </summary>
        /// <value> Уровень безопасности связи с конфигуратором. Результат: NumberProperty</value>
        public const string StConfiguratorSecureLevel = "ST_CONFIGURATOR_SECURITY_LEVEL";
        
        /// <summary> Счетчик вызовов, защищенных шифрованием </summary>
        /// <value> Счетчик вызовов, защищенных шифрованием. Результат: NumberProperty</value>
        public const string StInvocationCounter = "ST_INVOCATION_COUNTER";
        
        /// <summary> Географические данные точки установки устройства </summary>
        /// <value> Географические данные точки установки устройства. Результат: GsmLocation</value>
        public const string StDevicePointData = "ST_DEVICE_POINT_DATA";
        
        /// <summary> Период записи параметров </summary>
        /// <value> Период записи параметров. Результат: State</value>
        public const string StParametersWritePeriod = "ST_PARAMETERS_WRITE_PERIOD";
        
        /// <summary> Статус блокировки реле </summary>
        /// <value> Статус блокировки реле. Результат: State</value>
        public const string StRelayBlockerStatus = "ST_RELAY_BLOCKER_STATUS";
        
        /// <summary> Детализация последней записи журнала device_chage_log </summary>
        /// <value> Детализация последней записи журнала device_chage_log. Результат: LastLogEntryDetails</value>
        public const string StLastLogEntryDetails = "ST_LAST_LOG_ENTRY_DETAILS";
        
        /// <summary> Настройка режима синхронизации часов </summary>
        /// <value> Настройка режима синхронизации часов. Результат: State</value>
        public const string StSettingTimeSynchronizationMode = "ST_SETTING_UP_TIME_SYNCHRONIZATION_MODE";
        
        /// <summary> Коэффициенты трансформации по энергии </summary>
        /// <value> Коэффициенты трансформации по энергии. Результат: GroupOfStructuresProperty</value>
        public const string StEnergySettingsTransformationCoeff = "ST_ENERGY_SETTINGS_TRANSFORMATION_COEFFICIENTS";
        
        /// <summary> Количество направлений учета энергии </summary>
        /// <value> Количество направлений учета энергии. Результат: GroupOfStructuresProperty</value>
        public const string StEnergySettingsDirectionNumber = "ST_ENERGY_SETTINGS_DIRECTIONS_NUMBER";
        
        /// <summary> Время окончания расчетного периода </summary>
        /// <value> Время окончания расчетного периода. Результат: DateTimeProperty</value>
        public const string StBillingPeriodEndTime = "ST_BILLING_PERIOD_END_TIME";

        /// <summary> Тип окончания расчетного периода </summary>
        /// <value> Тип окончания расчетного периода. Результат: State</value>
        public const string StBillingPeriodEndType = "ST_BILLING_PERIOD_END_TYPE";
    
        /// <summary> Дата начала для запроса </summary>
        public static DateTimeOffset DateTimeMin = new(year: 2022, month: 06, day: 28, hour: 0, minute: 0, second: 0,
                                                       offset: new TimeSpan(hours: 0, minutes: 0, seconds: 0));
}
