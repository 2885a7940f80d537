namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Constants
{
    /// <summary>
    /// String keys for states, methods and functions, used to look up meter objects and commands.
    /// The values must match the names expected elsewhere, so renaming a value breaks those lookups
    /// even when the constant name stays the same.
    /// </summary>
    public class DeviceStates
    {
        #region AsciiCueConstants
        // ========= Методы работы с календарем =======

        /// <summary>
        /// Пассивный сезонный график
        /// </summary>
        public const string StGetACPassiveSchedule = "ST_AC_PASSIVE_SHEDULE";
        /// <summary>
        /// Активный сезонный график
        /// </summary>
        public const string StGetACActiveSchedule = "ST_AC_ACTIVE_SHEDULE";
        /// <summary>
        /// Все данные расписания
        /// </summary>
        public const string StGetACAllSchedules = "ST_TARIFF_SCHEDULE";
        /// <summary>
        /// Пассивный сезонный регламентированный график
        /// </summary>
        public const string StGetACPassiveScheduleExtended = "ST_AC_PASSIVE_SHEDULE_EXTENDED";
        /// <summary>
        /// Активный сезонный регламентированный график
        /// </summary>
        public const string StGetACActiveScheduleExtended = "ST_AC_ACTIVE_SHEDULE_EXTENDED";
        /// <summary>
        /// получение и установка активного сезонного регламентированного графика
        /// </summary>
        public const string StGetActiveCalendarState = "ST_ACTIVE_SHEDULE_STATE";

        /// <summary>
        /// Установка и чтение времени устройства
        /// </summary>
        public const string StGetSetACTime = "ST_AC_TIME";
        /// <summary>
        /// Получение и установка пассивного суточного профиля
        /// </summary>
        public const string StGetSetACDayProfilePassive = "ST_AC_PASSIVE_DAY_PROFILE_TABLE";
        /// <summary>
        /// Получение и установка пассивного недельного шаблона
        /// </summary>
        public const string StGetSetACWeekProfilePassive = "ST_AC_PASSIVE_WEEK_PROFILE_TABLE";
        /// <summary>
        /// Получение и установка пассивного сезонного профиля
        /// </summary>
        public const string StGetSetACSeasonProfilePassive = "ST_AC_PASSIVE_SEASON_PROFILE";
        /// <summary>
        /// Получение и установка пассивного календаря
        /// </summary>
        public const string StGetSetACNamePassive = "ST_AC_PASSIVE_NAME";
        /// <summary>
        /// Получение и установка активного суточного профиля
        /// </summary>
        public const string StGetACDayProfileActive = "ST_AC_ACTIVE_DAY_PROFILE_TABLE";
        /// <summary>
        /// Получение и установка активного недельного шаблона
        /// </summary>
        public const string StGetACWeekProfileActive = "ST_AC_ACTIVE_WEEK_PROFILE_TABLE";
        /// <summary>
        /// Получение и установка активного сезонного профиля
        /// </summary>
        public const string StGetACSeasonProfileActive = "ST_AC_ACTIVE_SEASON_PROFILE";
        /// <summary>
        /// Активация активного сезонного графика, как только вступит в силу команда будет очищена 
        /// </summary>
        public const string FuncActivateCalendar = "METHOD_AC_ACTIVATE_CALENDAR";
        /// <summary>
        /// Получение и установка таблицы исключений тарифного расписания
        /// </summary>
        public const string StGetSetSpecialTable = "ST_SPECIAL_DAYS_TABLE";
        /// <summary>
        /// Получение информации по событиям на реле
        /// </summary>
        public const string StGetAlarmRegister = "ST_ALARM_REGISTER";
        /// <summary>
        /// Сброс сообщений в журнале событий
        /// </summary>
        public const string StSetResetAlarmRegister = "METHOD_RESET_INITIATIVE_OTPUT_MESSAGES";
        /// <summary>
        /// Корректировка времени (захват времени)
        /// </summary>
        public const string MethodClockShiftTime = "METHOD_CLOCK_SHIFT_TIME";

        /// <summary>
        /// Чтение времени устройства
        /// </summary>
        public const string StDeviceTime = "ST_DEVICE_TIME";
        /// <summary>
        /// Установка даты и времени устройства
        /// </summary>
        public const string FuncSetTime = "FUNC_SET_TIME";
        /// <summary>
        /// Включение реле
        /// </summary>
        public const string FuncRelayTurnOn = "FUNC_RELAY_TURN_ON";
        /// <summary>
        /// Выключение реле
        /// </summary>
        public const string FuncRelayTurnOff = "FUNC_RELAY_TURN_OFF";
        /// <summary>
        /// Получение смещения между локальным временем устройства и UTC-временем (данные в секундах)
        /// </summary>
        public const string StDeviceTimeOffset = "ST_DEVICE_TIME_OFFSET";
        /// <summary>
        /// Получение смещения между локальным временем устройства и UTC-временем на сервере (данные в секундах)
        /// </summary>
        public const string StDeviceTimeOffsetAsServer = "ST_DEVICE_TIME_OFFSET_AS_SERVER";
        /// <summary>
        /// Модель устройства
        /// </summary>
        public const string StDeviceModel = "ST_DEVICE_MODEL";
        /// <summary>
        /// Версия прошивки
        /// </summary>
        public const string StFirmware = "ST_FIRMWARE";
        /// <summary>
        /// Тип устройства
        /// </summary>
        public const string StDeviceType = "ST_DEVICE_TYPE";
        /// <summary>
        /// Версия спецификации
        /// </summary>
        public const string StSpodesVersion = "ST_SPODES_SPECIFICATION_VERSION";
        /// <summary>
        /// Дата изготовления
        /// </summary>
        public const string StDeviceManufactureDate = "ST_DEVICE_MANUFACTURE_DATE";
        /// <summary>
        /// Контрольная сумма не метрологически значимой части
        /// </summary>
        public const string StNonMetrologyChecksum = "ST_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM";
        #endregion
        #region DI/DO constants
        /// <summary>
        /// Кодовое обозначение интерфейса контроля состояния (телеметрии) реле нагрузки
        /// </summary>
        public const string DioLoadRelay1 = "LOADRELAY1";
        /// <summary>
        /// Кодовое обозначение интерфейса контроля состояния (телеметрии) сигнального реле №1
        /// </summary>
        public const string DioSignalRelay1 = "SIGNALRELAY1";
        /// <summary>
        /// Кодовое обозначение интерфейса контроля состояния (телеметрии) сигнального реле №2
        /// </summary>
        public const string DioSignalRelay2 = "SIGNALRELAY2";
        /// <summary>
        /// Кодовое обозначение интерфейса контроля состояния (телеметрии) сигнального реле №3
        /// </summary>
        public const string DioSignalRelay3 = "SIGNALRELAY3";
        /// <summary>
        /// Кодовое обозначение интерфейса контроля состояния (телеметрии) сигнального реле №4
        /// </summary>
        public const string DioSignalRelay4 = "SIGNALRELAY4";
        /// <summary>
        /// Префикс к кодовому обозначению ДИО
        /// </summary>
        public const string Dio = "DIO_";
        /// <summary>
        /// Положение переключателя состояния реле
        /// </summary>
        public const string RelaySwitchPosition = "ST_DIO_HW_SWITCH_POSITION_RELAY";
        /// <summary>
        /// Статус сигнализатора блокировки реле нагрузки 1
        /// </summary>
        public const string StRelayBlockerStatus = "ST_RELAY_BLOCKER_STATUS";
        /// <summary>
        /// Состояние сигнальных реле
        /// </summary>
        public const string StRelaySignalContactState = "ST_DIO_SIGNALRELAY_CONTACTS_STATE";
        /// <summary>
        /// Управление дискретным выходом
        /// </summary>
        public const string StDiscreteOutput = "ST_DISCRETE_OUTPUT";
        /// <summary>
        /// Постфикс команды контроля, от префикса DIO_ указанного выше
        /// </summary>
        public const string DioControlMode = "_CONTROL_MODE";
        /// <summary>
        /// Постфикс состояния контроля, от префикса DIO_ указанного выше
        /// </summary>
        public const string DioTelemetryMode = "_TELEMETRY_MODE";
        /// <summary>
        /// Состояние арбитра
        /// </summary>
        public const string ST_ARBITRATOR = "ST_ARBITRATOR";
        /// <summary>
        /// Префикс для вычленения из объекта параметра м его значение
        /// </summary>
        public const string HesEventParameterPrefix = "EP_SPODES_";
        /// <summary>
        /// Префикс для вычленения из объекта параметра м его значение
        /// </summary>
        public const string HesEventTypePrefix = "ET_SPODES_";

        #endregion
        #region Thresholds
        /// <summary>
        /// Настройки всех команд порогов
        /// </summary>
        public const string StGetThresholds = "ST_THRESHOLDS";
        /// <summary>
        /// Установка порогов
        /// </summary>
        public const string FuncSetThresholds = "FUNC_SET_THRESHOLDS";

        #region Threshold`s unit
        /// <summary>
        /// Диференциалы токов, A
        /// </summary>
        public const string ThresholdOverDifferentialCurrentValue = "THR_OVER_DIFF_CURRENT_VALUE";
        /// <summary>
        /// Диференциалы токов, мин
        /// </summary>
        public const string ThresholdOverDifferentialCurrentTime = "THR_OVER_DIFF_CURRENT_TIME";
        /// <summary>
        /// Порог превышения реактивной мощности, %
        /// </summary>
        public const string ThresholdOverReactivePowerFactorValue = "THR_OVER_REACTIVE_POWER_FACTOR_VALUE";
        /// <summary>
        /// Время интегрирования превышения реактивной мощности, мин
        /// </summary>
        public const string ThresholdOverReactivePowerFactorTime = "THR_OVER_REACTIVE_POWER_FACTOR_TIME";
        /// <summary>
        ///  Порог превышения активной мощности, кВт
        /// </summary>
        public const string ThresholdOverActivePowerOnInterval = "THR_OVER_ACTIVE_POWER_ON_INTERVAL";
        /// <summary>
        /// Порог превышения активной мощности в часы пик, кВт
        /// </summary>
        public const string ThresholdOverActivePowerOnIntervalDuringPeakLoadHours = "THR_OVER_ACTIVE_POWER_ON_INTERVAL_DURING_PEAK";
        /// <summary>
        /// Граница тока для фиксации потребления при исчезновении напряжения
        /// </summary>
        public const string ThresholdCurrentForFixingConsumptionIfVoltageMissing = "ST_CURRENT_THRESHOLD_PERSENT_OF_NOMINAL";
        /// <summary>
        ///  границы согласованного напряжения питания
        /// </summary>
        public const string ThresholdMatchedSupplyVoltage = "ST_AGREED_VOLTAGE_POWER_SUPPLY";
        /// <summary>
        /// границы отсутствия напряжения питания
        /// </summary>
        public const string ThresholdVoltageMissing = "ST_VOLTAGE_MISSING_THRESHOLD";
        /// <summary>
        /// границы напряжения при его провале
        /// </summary>
        public const string ThresholdVoltageSag = "ST_VOLTAGE_SAG_THRESHOLD";
        /// <summary>
        /// границы напряжения при его перенапряжении
        /// </summary>
        public const string ThresholdVoltageSwell = "ST_VOLTAGE_SWELL_THRESHOLD";
        /// <summary>
        /// Статус порога отклонения частоты сети (Положительное и отрицательное отклонения частоты записываются в один статус)
        /// </summary>
        public const string ThresholdFrequencyDeviation = "ST_FREQUENCY_DEVIATION_THRESHOLD";
        #endregion

        #region Thresholds for Limiter
        /// <summary>
        /// Значение граничного значения активной мощности лимитеров
        /// </summary>
        public const string ThresholdForLimiterActivePower = "THR_LIMITER_ACTIV_POWER_VALUE";
        /// <summary>
        /// Максимально допустимое значение тока, А
        /// </summary>
        public const string ThresholdForLimiterMaxCurrent = "THR_LIMITER_MAX_CURRENT_VALUE";
        /// <summary>
        /// Максимально допустимое значение напряжения,  В
        /// </summary>
        public const string ThresholdForLimiterMaxVoltage = "THR_LIMITER_MAX_VOLTAGE_VALUE";
        /// <summary>
        /// Максимально допустимое значение температуры,  С°
        /// </summary>
        public const string ThresholdLimiterTemperature = "THR_LIMITER_TEMPERATURE";

        /// <summary>
        /// Limiter prefixes end with an underscore and are joined to a suffix from the list below.
        /// For example, LIMITER_MONITOR_ plus ACTIV_POWER gives "LIMITER_MONITOR_ACTIV_POWER", the
        /// same text as the internal LIMITER_MONITOR_ACTIV_POWER constant.
        /// </summary>
        public const string LimiterMinOverTime = "LIMITER_MIN_OVER_TIME_";
        public const string LimiterMinUnderTime = "LIMITER_MIN_UNDER_TIME_";
        public const string LimiterAction = "LIMITER_ACTION_";
        public const string LimiterMonitor = "LIMITER_MONITOR_";
        /// <summary>
        /// Limiter suffixes. The "ACTIV" and "UNBALANS" spellings are part of the key and must stay
        /// as written.
        /// </summary>
        public const string LimiterActivePower = "ACTIV_POWER";
        public const string LimiterCurrent = "CURRENT";
        public const string LimiterVoltage = "VOLTAGE";
        public const string LimiterMagnetic = "MAGNETIC";
        public const string LimiterUnbalans = "UNBALANS";
        public const string LimiterTemperature = "TEMPERATURE";
        /// <summary>
        /// These two are complete names and take no suffix.
        /// </summary>
        public const string LimiterOpenMeter = "LIMITER_OPEN_METER";
        public const string LimiterOpenCover = "LIMITER_OPEN_COVER";
        /// <summary>
        /// Команда для получения данных о текущем состоянии лимитеров
        /// </summary>
        public const string StGetLimiters = "ST_LIMITERS";
        /// <summary>
        /// Текущий статус лимитера по активной мощности
        /// </summary>
        public const string StLimiterPowerActive = "ST_LIMITER_ACTIVE_POWER";
        /// <summary>
        /// Текущий статус лимитера по току
        /// </summary>
        public const string StLimiterCurrent = "ST_LIMITER_CURRENT";
        /// <summary>
        /// Текущий статус лимитера по напряжению
        /// </summary>
        public const string StLimiterVoltage = "ST_LIMITER_VOLTAGE";
        /// <summary>
        /// Текущий статус лимитера по небалансу токов
        /// </summary>
        public const string StLimiterImbalance = "ST_LIMITER_IMBALANCE";
        /// <summary>
        /// Текущий статус лимитера по магнитному полю
        /// </summary>
        public const string StLimiterMagneticFieldPresent = "ST_LIMITER_MAGNETIC_FILED_PRESENT";
        /// <summary>
        /// Текущий статус лимитера по температуре
        /// </summary>
        public const string StLimiterTemperature = "ST_LIMITER_TEMPERATURE";
        /// <summary>
        /// Команда записи настроек лимитеров
        /// </summary>
        public const string FuncSetLimiters = "FUNC_SET_LIMITERS";
        #endregion
        #endregion

        #region Загрузка профилей мощности 
        /// <summary>
        /// Кодовое имя единицы измерения тока (единица по умолчанию)
        /// </summary>
        public const string DbProfileScaleCurrent = "CURRENT";
        /// <summary>
        /// Тип измерения - ток
        /// </summary>
        public const string DbMeasTypeCurrent = "DT_CURRENT";
        /// <summary>
        /// Тип измерения - интеграл
        /// </summary>
        public const string DbMeasTypeIntegral = "DT_INTEGRAL";
        /// <summary>
        /// Тип измерения - интервал
        /// </summary>
        public const string DbMeasTypeInterval = "DT_INTERVAL";
        /// <summary>
        /// Компонента атрибута запроса периода усреднения профиля
        /// </summary>
        public const int AttributeCapturePeriodIndex = 4;
        #endregion

        #region Статусы для самодиагностики
        /// <summary>
        /// Дополнительные статусы - количество часов превышения мощности выше первого порога 
        /// </summary>
        public const string StBigLoadHours = "ST_BIG_LOADS_HOURS";
        /// <summary>
        /// Количество часов выше порога в ночную часть суток (кроме выходных дней)
        /// </summary>
        public const string StMorningEveningMaxHours = "ST_MORNING_EVENING_MAX_HOURS";
        /// <summary>
        /// Уровень безопасности GMAC High в порте оптопорта
        /// </summary>
        public const string StHighGmacSecurityPolicyLevel = "ST_HIGH_GMAC_LEVEL_SECURITY_POLICY";
        /// <summary>
        /// Уровень доступа пароля конфигуратора
        /// </summary>
        public const string StConfiguratorSecureLevel = "ST_CONFIGURATOR_SECURITY_LEVEL";
        /// <summary>
        /// Объект гарантированного счетчика исходящих и вводящих запросов через GMAC интерфейс.
        /// </summary>
        public const string StInvocationCounter = "ST_INVOCATION_COUNTER";
        /// <summary>
        /// Данные для получения значений состояний PointData (PSTN) EN-PSTN
        /// </summary>
        public const string StDevicePointData = "ST_DEVICE_POINT_DATA";

        /// <summary>
        /// Интервал приращения счетчиков энергии
        /// </summary>
        public const string StParametersWritePeriod = "ST_PARAMETERS_WRITE_PERIOD";
        /// <summary>
        /// Детальная информация о последней записи в журнал нарушений.
        /// </summary>
        public const string StLastLogEntryDetails = "ST_LAST_LOG_ENTRY_DETAILS";
        /// <summary>
        ///  Время режима синхронизации времени
        /// </summary>
        public const string StSettingTimeSynchronizationMode = "ST_SETTING_UP_TIME_SYNCHRONIZATION_MODE";
        /// <summary>
        /// К.т. профилей первичных параметров сети для коэффициентов тт/тн/так и питающего напряжения первичным параметрам
        /// </summary>
        public const string StEnergySettingsTransformationCoeff = "ST_ENERGY_SETTINGS_TRANSFORMATION_COEFFICIENTS";
        /// <summary>
        ///  Количество измеряемых направлений О/П+ и О/П-
        /// </summary>
        public const string StEnergySettingsDirectionNumber = "ST_ENERGY_SETTINGS_DIRECTIONS_NUMBER";
        /// <summary>
        ///  Расчетный и номинальный период (в месяцах), номинальный межповерочный интервал, скользящее окно ActEnergy/ReactEnergy
        /// </summary>
        public const string StEnergySettings = "ST_ENERGY_SETTINGS";
        /// <summary>
        /// Время окончания расчетного периода
        /// </summary>
        public const string StBillingPeriodEndTime = "ST_BILLING_PERIOD_END_TIME";
        /// <summary>
        ///  Условие окончания расчетного периода
        /// </summary>
        public const string StBillingPeriodEndType = "ST_BILLING_PERIOD_END_TYPE";
        /// <summary>
        /// История подключений - выбранное подведомое устройство
        /// </summary>
        public const string StMasterMeter = "ST_MASTER_METER";
        /// <summary>
        /// Интерфейс RS485 подведомого устройства с ПК
        /// </summary>
        public const string StActiveComProfile = "ST_ACTIVE_COM_PROFILE";
        /// <summary>
        /// Период усреднения измренеий профилей
        /// </summary>
        public const string StProfileAveragingInterval = "ST_PROFILE_AVERAGING_INTERVAL";
        /// <summary>
        /// Конфигурация профилей  (Каждый бит положения n (n=0…7) соответствует профилю 0 … Если бит n установлен, то данный профиль исключен из загрузки в МПТ).
        /// </summary>
        public const string ST_PROFILE_CONFIGURATION = "ST_PROFILE_CONFIGURATION";

        /// <summary>
        /// Текущее значение тарифа "Авария". Текущая тариф "С"
        /// </summary>
        public const string StEmergencyTariffNumber = "ST_EMERGENCY_TARIFF_NUMBER";
        /// <summary>
        /// Номер COM-порта для вывода сообщений типа "П-1"
        /// </summary>
        public const string StPush1MessageOutputPort = "ST_PUSH_1_MESSAGE_OUTPUT_PORT";
        /// <summary>
        /// Номер COM-порта для вывода сообщений типа "П-2"
        /// </summary>
        public const string StPush2MessageOutputPort = "ST_PUSH_2_MESSAGE_OUTPUT_PORT";
        /// <summary>
        /// Номер COM-порта для вывода сообщений типа "П-3"
        /// </summary>
        public const string StPush3MessageOutputPort = "ST_PUSH_3_MESSAGE_OUTPUT_PORT";
        /// <summary>
        /// Перечень объектов в сообщении типа "П-1"
        /// </summary>
        public const string StPush1Objects = "ST_PUSH_1_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST";
        /// <summary>
        /// Перечень объектов в сообщении типа "П-2"
        /// </summary>
        public const string StPush2Objects = "ST_PUSH_2_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST";
        /// <summary>
        /// Перечень объектов в сообщении типа "П-3"
        /// </summary>
        public const string StPush3Objects = "ST_PUSH_3_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST";
        /// <summary>
        /// Глобальный фильтр вывода сообщений в порты (НАНЕСЕНА МАСКА)
        /// </summary>
        public const string StPushMessagesFilter = "ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER";
        /// <summary>
        ///  Настройка выставления признака передачи сообщений типа "П-1"
        /// </summary>
        public const string StPush1OutputCause = "ST_PUSH_1_EVENT_SOURCE";
        /// <summary>
        ///  Настройка выставления признака передачи сообщений типа "П-2"
        /// </summary>
        public const string StPush2OutputCause = "ST_PUSH_2_EVENT_SOURCE";
        /// <summary>
        ///  Настройка выставления признака передачи сообщений типа "П-3"
        /// </summary>
        public const string StPush3OutputCause = "ST_PUSH_3_EVENT_SOURCE";
        /// <summary>
        /// Настройки индикации (конфигурация индикатора) – формат СПОДЕС
        /// </summary>
        public const string StIndicationSetupSpodesAuto = "ST_INDICATION_SETUP_SPODES_AUTO";
        /// <summary>
        /// Настройки индикации (конфигурация индикатора) в режиме “Кнопка”(первая группа)
        /// </summary>
        public const string ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_1 = "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_1";
        /// <summary>
        /// Настройки индикации (конфигурация индикатора) в режиме “Кнопка”(вторая группа)
        /// </summary>
        public const string ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_2 = "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_2";
        /// <summary>
        /// Настройки индикации (конфигурация индикатора) в режиме “Кнопка”(третья группа)
        /// </summary>
        public const string ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_3 = "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_3";
        /// <summary>
        /// Настройки индикации (конфигурация индикатора) в режиме “Кнопка”(четвертья группа)
        /// </summary>
        public const string ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_4 = "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_4";
        /// <summary>
        /// Время работы подсветки дисплея с момента надавливания кнопки
        /// </summary>
        public const string ST_INDICATION_BACKLIGHT_MODE = "ST_INDICATION_BACKLIGHT_MODE";
        /// <summary>
        /// Время режима индикации в режиме «Кнопка» (с периодичностью отображения (интервалом))
        /// </summary>
        public const string ST_INDICATION_DISPLAY_TIME = "ST_INDICATION_DISPLAY_TIME";
        /// <summary>
        /// Конфигурирует время индикации в режиме батарейного питания
        /// </summary>
        public const string ST_INDICATION_DISPLAY_PARAMETERS_IN_BATTERY_MODE = "ST_INDICATION_DISPLAY_PARAMETERS_IN_BATTERY_MODE";
        /// <summary>
        /// Биты, отвечающие за передачу в отображение группы А в порядке присвоенных им номеров (битовая маска)
        /// </summary>
        public const string StEventFilter = "ST_EVENTS_FILTER";
        /// <summary>
        /// Условия индикации
        /// </summary>
        public const string StDisplayCondition = "ST_DISPLAY_CONDITION";
        /// <summary>
        /// Признак запрета отображения признака достоверности времени GPS
        /// </summary>
        public const string StDisplayConditionClockByGps = "ST_DISPLAY_CONDITION_CLOCK_BY_GPS";
        /// <summary>
        /// Признак запрета отображения признака достоверности времени кнопки
        /// </summary>
        public const string StDisplayConditionClockByButtons = "ST_DISPLAY_CONDITION_CLOCK_BY_BUTTON";
        /// <summary>
        /// Признак разрешения автоматического перехода к следующей группе при индикации в режиме «Кнопка»
        /// </summary>
        public const string StDisplayConditionSpodesIndicationAutoscrollEnable = "ST_DISPLAY_CONDITION_SPODES_INDICATION_AUTOSCROLL_ENABLE";
        /// <summary>
        /// Признак разрешения отображения параметров из текущей группы при нажатии кнопки в режиме «Кнопка»
        /// </summary>
        public const string StDisplayConditionSpodesIndicationButtonScrollEnable = "ST_DISPLAY_CONDITION_SPODES_INDICATION_BUTTONSCROLL_ENABLE";
        /// <summary>
        /// Режим индикатора качества показаний
        /// </summary>
        public const string StDisplayConditionPowerQualityIndicator = "ST_DISPLAY_CONDITION_POWER_QUALITY_INDICATOR";
        /// <summary>
        /// Индикация срабатывания порога кода ошибки обратного чередования фаз
        /// </summary>
        public const string StDisplayConditionIncorrectPhaseRotation = "ST_DISPLAY_CONDITION_INCORRECT_PHASE_ROTATION";
        /// <summary>
        /// Разрешение вывода на индикацию в режиме "Кнопка" количества фаз с отличающейся Мгновенной мощностью от тревог в 0.5Вт
        /// </summary>
        public const string StDisplayConditionAllParametersByButtonsDisplay = "ST_DISPLAY_CONDITION_ALL_PARAMETERS_BY_BUTTON_DISPLAY";
        /// <summary>
        /// Разрешение Синхронизации часов по кнопке
        /// </summary>
        public const string StDisplayConditionSynchronizationTimeFromButton = "ST_DISPLAY_CONDITION_SYNCHRONIZATION_TIME_FROM_BUTTON";
        /// <summary>
        /// Разрешение перевода индикации на английский язык
        /// </summary>
        public const string StDisplayConditionEnglishTurnOn = "ST_DISPLAY_CONDITION_ENGLISH_LANGUAGE_TURN_ON";
        /// <summary>
        /// Настройки индикации (конфигурация индикатора) для прибора CEx08 – формат СПОДЕС в режиме батарейного питания
        /// </summary>
        public const string ST_INDICATION_PARAMETERS_IN_GROUPS_BATTERY_MODE_CEx08 = "ST_INDICATION_PARAMETERS_IN_GROUPS_BATTERY_MODE_CEx08";
        /// <summary>
        /// Настройки индикации (конфигурация индикатора) для прибора CEx08 – формат СПОДЕС в автоматическом режиме работы
        /// </summary>
        public const string ST_INDICATION_PARAMETERS_IN_GROUPS_AUTO_MODE_CEx08 = "ST_INDICATION_PARAMETERS_IN_GROUPS_AUTO_MODE_CEx08";
        /// <summary>
        /// Настройки индикации (конфигурация индикатора) для прибора CEx08 – формат СПОДЕС в режиме “Кнопка”
        /// </summary>
        public const string ST_INDICATION_PARAMETERS_IN_GROUPS_BUTTON_MODE_CEx08 = "ST_INDICATION_PARAMETERS_IN_GROUPS_BUTTON_MODE_CEx08";
        /// <summary>
        /// Настройки индикации (конфигурация индикатора) в режиме “Кнопка” для прибора CEx07 – формат СПОДЕС
        /// </summary>
        public const string ST_INDICATION_PARAMETERS_IN_GROUPS_IN_BUTTON_MODE_CEx07 = "ST_INDICATION_PARAMETERS_IN_GROUPS_IN_BUTTON_MODE_CEx07";
        /// <summary>
        /// Настройки индикации (конфигурация индикатора) в автоматическом режиме для прибора СЕх07 – формат СПОДЕС
        /// </summary>
        public const string ST_INDICATION_PARAMETERS_IN_GROUPS_IN_AUTOSCROLL_MODE_CEx07 = "ST_INDICATION_PARAMETERS_IN_GROUPS_IN_AUTOSCROLL_MODE_CEx07";
        /// <summary>
        /// Журнал самодиагностики
        /// </summary>
        internal const string StSelfDiagnosticLog = "ST_SELF_DIAGNOSTIC_LOG";
        /// <summary>
        /// Статус фиксации пломбы
        /// </summary>
        internal const string StSealsCurrentState = "ST_SEALS_CURRENT_STATE";
        /// <summary>
        /// Блокировка записи параметров без нажатия кнопки
        /// </summary>
        internal const string StWriteWithoutButtonBlock = "ST_WRITE_WITHOUT_BUTTON_BLOCK";
        /// <summary>
        /// Типы фаз
        /// </summary>
        internal const string StPhaseLinking = "ST_PHASES_LINKING";
        /// <summary>
        /// Информация о текущей блокировке синхронизации
        /// </summary>
        internal const string StSinchronizationBlockStatus = "ST_SYNCHRONIZATION_BLOCK_STATUS";
        /// <summary>
        /// Настройка контроля показаний
        /// </summary>
        internal const string StLocationState = "ST_LOCATION_CONTROL";
        /// <summary>
        /// Двухэлементный учет мощности. ST_TWO_ELEMENT_ACCOUNTING_SETTINGS
        /// </summary>
        internal const string StTwoElementMeteringSettings = "ST_TWO_ELEMENT_ACCOUNTING_SETTINGS";
        /// <summary>
        /// Состояние внутреннего формирователя метки времени
        /// </summary>
        internal const string ST_DEVICE_TIME_STATUS = "ST_DEVICE_TIME_STATUS";
        /// <summary>
        /// Источник получателя метки времени
        /// </summary>
        internal const string ST_DEVICE_TIME_SOURCE = "ST_DEVICE_TIME_SOURCE";
        /// <summary>
        /// Состояние счетчиков измерений события качества сети для дат, которые соответствуют началу некорректного контроля измерений в версии v.3.0.0
        /// </summary>
        internal const string ST_NETWORK_QUALITY_STATUS_FOR_CURRENT_DAY = "ST_NETWORK_QUALITY_STATUS_FOR_CURRENT_DAY";
        /// <summary>
        /// Состояние счетчиков измерений события качества сети
        /// </summary>
        internal const string ST_NETWORK_QUALITY_STATUS = "ST_NETWORK_QUALITY_STATUS";
        /// <summary>
        /// расписание фрейма замораживания
        /// </summary>
        internal const string ST_FREEZE_FRAME_SCHEDULE = "ST_FREEZE_FRAME_SCHEDULE";
        /// <summary>
        /// Информация, по камандам фрима замарозки
        /// </summary>
        internal const string ST_FREEZE_FRAME_SCHEDULE_FLAG = "ST_FREEZE_FRAME_SCHEDULE_FLAG";
        /// <summary>
        /// Активная мощность монитора лимитера превысила допустимое значение
        /// </summary>
        internal const string LIMITER_MONITOR_ACTIV_POWER = "LIMITER_MONITOR_ACTIV_POWER";
        /// <summary>
        /// Текущий интерфейс связи и сопряжения
        /// </summary>
        internal const string ST_CURRENT_CONNECTION_INTERFACE_PORT = "ST_CURRENT_CONNECTION_INTERFACE_PORT";
        /// <summary>
        /// Текущее состояние высокочастотного датчика вскрытия
        /// </summary>
        internal const string ST_HF_OPENING_SENSOR_CURRENT_STATE = "ST_HF_OPENING_SENSOR_CURRENT_STATE";
        /// <summary>
        /// Интервал мониторинга счетчиком параметров индикатора качества показаний
        /// </summary>
        internal const string ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL = "ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL";
        /// <summary>
        /// Internal key for the current threshold that must be exceeded within 30 seconds.
        /// </summary>
        internal const string ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND = "ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND";
        /// <summary>
        /// Internal key for the maximum current.
        /// </summary>
        internal const string ST_MAXIMUM_CURRENT = "ST_MAXIMUM_CURRENT";
        #endregion
    }
}
