using System;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Constants
{
    public class DeviceConst
    {
        /// <summary>
        /// Fixed UTC lower bound for device dates; it is a static field, not readonly, so any code
        /// can reassign it.
        /// </summary>
        public static DateTimeOffset DateTimeMin = new(year: 2022, month: 6, day: 28, 0,0,0, TimeSpan.Zero);

        /// <summary>
        /// Поддерживаемая версия библиотеки
        /// </summary>
        public const byte SupportedLibraryVersion1 = 1;

        /// <summary>
        /// Атрибут устройства: Время устройства
        /// </summary>
        public const string StDeviceTime = "ST_DEVICE_TIME";

        /// <summary>
        /// Атрибут: ТУПД пассивный
        /// </summary>
        public const string StGetSetACDayProfilePassive = "ST_AC_PASSIVE_DAY_PROFILE_TABLE";

        /// <summary>
        /// Атрибут: ТУПД активный
        /// </summary>
        public const string StGetACDayProfileActive = "ST_AC_ACTIVE_DAY_PROFILE_TABLE";

        /// <summary>
        /// Атрибут: ТУПН пассивный
        /// </summary>
        public const string StGetSetACWeekProfilePassive = "ST_AC_PASSIVE_WEEK_PROFILE_TABLE";

        /// <summary>
        /// Атрибут: ТУПН активный
        /// </summary>
        public const string StGetACWeekProfileActive = "ST_AC_ACTIVE_WEEK_PROFILE_TABLE";

        /// <summary>
        /// Атрибут: ТУПС пассивный
        /// </summary>
        public const string StGetSetACSeasonProfilePassive = "ST_AC_PASSIVE_SEASON_PROFILE";

        /// <summary>
        /// Атрибут: ТУПС активный
        /// </summary>
        public const string StGetACSeasonProfileActive = "ST_AC_ACTIVE_SEASON_PROFILE";

        /// <summary>
        /// Атрибут: Имя календаря пассивного
        /// </summary>
        public const string StGetSetACNamePassive = "ST_AC_PASSIVE_NAME";

        /// <summary>
        ///  Атрибут:  Имя календаря активного
        /// </summary>
        public const string StGetSetACNameActive = "ST_AC_ACTIVE_NAME";

        /// <summary>
        /// Атрибут:  Время календаря пассивного
        /// </summary>
        public const string StGetSetACTime = "ST_AC_TIME";

        /// <summary>
        /// Атрибут: Лимитер активной мощности
        /// </summary>
        public const string LimiterActivePower = "ACTIV_POWER";

        /// <summary>
        /// Атрибут: Лимитер тока
        /// </summary>
        public const string LimiterCurrent = "CURRENT";

        /// <summary>
        /// Атрибут: Лимитер напряжения
        /// </summary>
        public const string LimiterVoltage = "VOLTAGE";

        /// <summary>
        /// Атрибут: Лимитер магнитной индукции
        /// </summary>
        public const string LimiterMagnetic = "MAGNETIC";

        /// <summary>
        /// Атрибут: Лимитер небаланса
        /// </summary>
        public const string LimiterUnbalans = "UNBALANS";

        /// <summary>
        /// Атрибут: Лимитер температуры
        /// </summary>
        public const string LimiterTemperature = "TEMPERATURE";

        /// <summary>
        /// Атрибут: Минимальное время нахождения выше порога 
        /// </summary>
        public const string LimiterMinOverTime = "LIMITER_MIN_OVER_TIME_";

        /// <summary>
        /// Атрибут: Минимальное время нахождения меньше порога
        /// </summary>
        public const string LimiterMinUnderTime = "LIMITER_MIN_UNDER_TIME_";

        /// <summary>
        /// Атрибут: Действие при срабатывании лимитера 
        /// </summary>
        public const string LimiterAction = "LIMITER_ACTION_";

        /// <summary>
        /// Атрибут: Необходимость мониторинга 
        /// </summary>
        public const string LimiterMonitor = "LIMITER_MONITOR_";

        /// <summary>
        /// Минимальное время возврата тока
        /// </summary>
        public const string StLimiterMinUnderTimeCurrent = "LIMITER_MIN_UNDER_TIME_CURRENT";

        /// <summary>
        /// Минимальное время возврата напряжения 
        /// </summary>
        public const string StLimiterMinUnderTimeVoltage = "LIMITER_MIN_UNDER_TIME_VOLTAGE";

        /// <summary>
        /// Минимальное время возврата магнитной индукции  
        /// </summary>
        public const string StLimiterMinUnderTimeMagnetic = "LIMITER_MIN_UNDER_TIME_MAGNETIC";
        /// <summary>
        /// Минимальное время возврата небаланса 
        /// </summary>
        public const string StLimiterMinUnderTimeUnbalans = "LIMITER_MIN_UNDER_TIME_UNBALANS";
        /// <summary>
        /// Минимальное время возврата температуры 
        /// </summary>
        public const string StLimiterMinUnderTimeTemperature = "LIMITER_MIN_UNDER_TIME_TEMPERATURE";
        /// <summary>
        /// Минимальное время возврата активной мощности 
        /// </summary>
        public const string StLimiterMinUnderTimeActivPower = "LIMITER_MIN_UNDER_TIME_ACTIV_POWER";
        /// <summary>
        /// Порог срабатывания дифферниальногго тока 
        /// </summary>
        public const string ThresholdOverDifferentialCurrentValue = "THR_OVER_DIFF_CURRENT_VALUE";
        /// <summary>
        /// Порог срабатывания лимитера активной мощности
        /// </summary>
        public const string ThresholdForLimiterActivePower = "THR_LIMITER_ACTIV_POWER_VALUE";

        /// <summary>
        /// Порог срабатывания лимитера тока 
        /// </summary>
        public const string ThresholdForLimiterMaxCurrent = "THR_LIMITER_MAX_CURRENT_VALUE";

        /// <summary>
        /// Порог срабатывания лимитера напряжения 
        /// </summary>
        public const string ThresholdForLimiterMaxVoltage = "THR_LIMITER_MAX_VOLTAGE_VALUE";

        /// <summary>
        /// Порог срабатывания лимитера температуры  
        /// </summary>
        public const string ThresholdLimiterTemperature = "THR_LIMITER_TEMPERATURE";
        /// <summary>
        /// Атрибут: Специальный день
        /// </summary>
        public const string StGetSetSpecialTable = "ST_SPECIAL_DAYS_TABLE";

        /// <summary>
        /// Атрибут: Напряжение питания
        /// </summary>
        public const string StAgreedVoltagePowerSupply = "ST_AGREED_VOLTAGE_POWER_SUPPLY";

        /// <summary>
        /// Атрибут: Коэффициент трансформации суммарных токов
        /// </summary>
        public const string StCurrentTransformationRatio = "ST_CURRENT_TRANSFORMATION_RATIO";

        /// <summary>
        /// Атрибут: Коэффициент трансформации суммарных напряжений 
        /// </summary>
        public const string StVoltageTransformationRatio = "ST_VOLTAGE_TRANSFORMATION_RATIO";

        /// <summary>
        /// Атрибут: Данные точки учёта устройства
        /// </summary>
        public const string StDevicePointData = "ST_DEVICE_POINT_DATA";

        /// <summary>
        /// Атрибут:Время окончания расчётного периода 
        /// </summary>
        public const string StBillingPeriodEndTime = "ST_BILLING_PERIOD_END_TIME";

        /// <summary>
        /// Коэффициенты трансформации векторных величин, применяемых для учёта системой сбора
        /// </summary>
        public const string StEnergySettingsTransformationCoeff = "ST_ENERGY_ACCOUNTING_SETTINGS_TRANSFORMATION_COEFFICIENTS";

        /// <summary>
        /// Количество направлений учета для системы сбора
        /// </summary>
        public const string StEnergySettingsDirectionNumber = "ST_ENERGY_ACCOUNTING_SETTINGS_DIRECTIONS_NUMBER";

        /// <summary>
        /// Параметры системных настроек, относящихся к учету в системе(ID 951)
        /// </summary>
        public const string StEnergySettings = "ST_ENERGY_ACCOUNTING_SETTINGS";
        /// <summary>
        /// Состояние реле
        /// </summary>
        public const string StDioLoadRelay1 = "ST_DIO_LOADRELAY1";

        /// <summary>
        /// Атрибут: Состояние переключателя реле
        /// </summary>
        public const string RelaySwitchPosition = "ST_DIO_HW_SWITCH_POSITION_RELAY";

        /// <summary>
        /// Атрибут: Режим управления реле
        /// </summary>
        public const string RelayControlMode = "ST_DIO_LOADRELAY1_CONTROL_MODE";

        /// <summary>
        /// Атрибут: Состояние реле
        /// </summary>
        public const string RelayControlsState = "ST_DIO_LOADRELAY1_CONTROLSTATE";

        /// <summary>
        /// Атрибут: Состояние блокировки реле
        /// </summary>
        public const string StRelayBlockerStatus = "ST_RELAY_BLOCKER_STATUS";

        /// <summary>
        /// Атрибут: Версия прошивки
        /// </summary>
        public const string StFirmware = "ST_FIRMWARE";

        /// <summary>
        /// Атрибут: Информация об устройстве(ID 417)
        /// </summary>
        public const string StDeviceType = "ST_DEVICE_TYPE";

        /// <summary>
        /// Атрибут: Версия СПОДЭС информации
        /// </summary>
        public const string StSmpmVersion = "ST_SMPM_SPECIFICATION_VERSION";

        /// <summary>
        /// Атрибут: Серийный номер
        /// </summary>
        public const string StSerialNum = "ST_SERIAL_NUMBER";

        /// <summary>
        /// Атрибут: Расширения активных расписаний
        /// </summary>
        public const string StGetACActiveScheduleExtended = "ST_AC_ACTIVE_SHEDULE_EXTENDED";

        /// <summary>
        /// Атрибут: Расширения пассивных расписаний
        /// </summary>
        public const string StGetACPassiveScheduleExtended = "ST_AC_PASSIVE_SHEDULE_EXTENDED";


        /// <summary>
        /// Атрибут: Все расписания
        /// </summary>
        public const string StGetACAllSchedules = "ST_TARIFF_SCHEDULE";


        /// <summary>
        /// Метод активации поля даты активации календаря
        /// </summary>
        public const string FuncActivateCalendar = "METHOD_AC_ACTIVATE_CALENDAR";

        /// <summary>
        /// Метод Коррекция времени (ID 418, MethodID 4).
        /// </summary>
        public const string MethodClockShiftTime = "METHOD_CLOCK_SHIFT_TIME";

        /// <summary>
        /// Функция: установить время устройства
        /// </summary>
        public const string FuncSetTime = "FUNC_SET_TIME";

        /// <summary>
        /// Функция: реле ВКЛ
        /// </summary>
        public const string FuncRelayTurnOn = "FUNC_RELAY_TURN_ON";

        /// <summary>
        /// Функция: реле ВЫКЛ
        /// </summary>
        public const string FuncRelayTurnOff = "FUNC_RELAY_TURN_OFF";

        /// <summary>
        /// Атрибут: Отклонения в секундах локального времени устройства от UTC
        /// </summary>
        public const string StDeviceTimeOffset = "ST_DEVICE_TIME_OFFSET";

        /// <summary>
        /// Потенциальные/токовые цепи устройства
        /// </summary>
        public const string DioLoadRelay1 = "DIO_LOADRELAY1";

        /// <summary>
        /// Информация по состоянию цепи DIO
        /// </summary>
        public const string Dio = "DIO_";

        /// <summary>
        /// Атрибут: Режим управления потенциальной цепью
        /// </summary>
        public const string DioControlMode = "_CONTROL_MODE";

        /// <summary>
        /// Префикс параметров события
        /// </summary>
        public const string HesEventParameterPrefix = "EP_SPODES_";

        /// <summary>
        /// Префикс типа событий
        /// </summary>
        public const string HesEventTypePrefix = "ET_SPODES_";

        /// <summary>
        /// Получение порогов лимитера
        /// </summary>
        public const string StGetThresholds = "ST_THRESHOLDS";

        /// <summary>
        /// Установить пороги лимитера
        /// </summary>
        public const string FuncSetThresholds = "FUNC_SET_THRESHOLDS";

        /// <summary>
        /// Мониторинги и действия лимитера
        /// </summary>
        public const string StGetLimiters = "ST_LIMITERS";

        /// <summary>
        /// Установить мониторинги и действия лимитера
        /// </summary>
        public const string FuncSetLimiters = "FUNC_SET_LIMITERS";
        
        
        #region

        /// <summary>
        /// Обозначение слоя параметров
        /// </summary>
        public const string DbMeasTypeParameters = "DT_PARAMETERS";

        /// <summary>
        /// Обозначение слоя интегральных значений измерений
        /// </summary>
        public const string DbMeasTypeIntegral = "DT_INTEGRAL";

        /// <summary>
        /// Обозначение слоя интервальных значений измерений
        /// </summary>
        public const string DbMeasTypeInterval = "DT_INTERVAL";

        /// <summary>
        /// Индекс атрибута для запросов исторических данных (capture_period)
        /// </summary>
        public const int AttributeCapturePeriodIndex = 4;

        /// <summary>
        /// Атрибут станадарта (дополнительный): Интервал усреднения профиля
        /// </summary>
        public const string StProfileAveragingInterval = "ST_PROFILE_AVERAGING_INTERVAL";

        /// <summary>
        /// Атрибут станадарта (дополнительный): Период профиля
        /// </summary>
        public const string StProfilePeriod = "ST_PROFILE_PERIOD";

        #endregion
    }
}
