using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup
{
    /// <summary>
    /// Members take implicit values from their position, 0 to 127. JSON stores the names, but any
    /// cast to int depends on this order, so inserting a member shifts every later value.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum IndicationSetupSpodes : int
    {
        /// <summary>
        /// Each energy block has nine tariff members, T0 to T8. For example, PHT_WAI_T0 = 0 and
        /// PHT_WAE_T0 = 9.
        /// </summary>
        PHT_WAI_T0,        // Активная энергия А+ в сумме по фазам (тариф 00) ; 101
        PHT_WAI_T1,        // Активная энергия А+ в сумме по фазам (тариф 01) ; 101
        PHT_WAI_T2,        // Активная энергия А+ в сумме по фазам (тариф 02) ; 101
        PHT_WAI_T3,        // Активная энергия А+ в сумме по фазам (тариф 03) ; 101
        PHT_WAI_T4,        // Активная энергия А+ в сумме по фазам (тариф 04) ; 101
        PHT_WAI_T5,        // Активная энергия А+ в сумме по фазам (тариф 05) ; 101
        PHT_WAI_T6,        // Активная энергия А+ в сумме по фазам (тариф 06) ; 101
        PHT_WAI_T7,        // Активная энергия А+ в сумме по фазам (тариф 07) ; 101
        PHT_WAI_T8,        // Активная энергия А+ в сумме по фазам (тариф 08) ; 101

        PHT_WAE_T0,        // Активная энергия А- в сумме по фазам (тариф 00) ; 101
        PHT_WAE_T1,        // Активная энергия А- в сумме по фазам (тариф 01) ; 101
        PHT_WAE_T2,        // Активная энергия А- в сумме по фазам (тариф 02) ; 101
        PHT_WAE_T3,        // Активная энергия А- в сумме по фазам (тариф 03) ; 101
        PHT_WAE_T4,        // Активная энергия А- в сумме по фазам (тариф 04) ; 101
        PHT_WAE_T5,        // Активная энергия А- в сумме по фазам (тариф 05) ; 101
        PHT_WAE_T6,        // Активная энергия А- в сумме по фазам (тариф 06) ; 101
        PHT_WAE_T7,        // Активная энергия А- в сумме по фазам (тариф 07) ; 101
        PHT_WAE_T8,        // Активная энергия А- в сумме по фазам (тариф 08) ; 101

        PHT_WRI_T0,        // Реактивная энергия R+ в сумме по фазам (тариф 00) ; 101
        PHT_WRI_T1,        // Реактивная энергия R+ в сумме по фазам (тариф 01) ; 101
        PHT_WRI_T2,        // Реактивная энергия R+ в сумме по фазам (тариф 02) ; 101
        PHT_WRI_T3,        // Реактивная энергия R+ в сумме по фазам (тариф 03) ; 101
        PHT_WRI_T4,        // Реактивная энергия R+ в сумме по фазам (тариф 04) ; 101
        PHT_WRI_T5,        // Реактивная энергия R+ в сумме по фазам (тариф 05) ; 101
        PHT_WRI_T6,        // Реактивная энергия R+ в сумме по фазам (тариф 06) ; 101
        PHT_WRI_T7,        // Реактивная энергия R+ в сумме по фазам (тариф 07) ; 101
        PHT_WRI_T8,        // Реактивная энергия R+ в сумме по фазам (тариф 08) ; 101

        PHT_WRE_T0,        // Реактивная энергия R- в сумме по фазам (тариф 00) ; 101
        PHT_WRE_T1,        // Реактивная энергия R- в сумме по фазам (тариф 01) ; 101
        PHT_WRE_T2,        // Реактивная энергия R- в сумме по фазам (тариф 02) ; 101
        PHT_WRE_T3,        // Реактивная энергия R- в сумме по фазам (тариф 03) ; 101
        PHT_WRE_T4,        // Реактивная энергия R- в сумме по фазам (тариф 04) ; 101
        PHT_WRE_T5,        // Реактивная энергия R- в сумме по фазам (тариф 05) ; 101
        PHT_WRE_T6,        // Реактивная энергия R- в сумме по фазам (тариф 06) ; 101
        PHT_WRE_T7,        // Реактивная энергия R- в сумме по фазам (тариф 07) ; 101
        PHT_WRE_T8,        // Реактивная энергия R- в сумме по фазам (тариф 08) ; 101

        /// <summary>
        /// The "prev" blocks start at 36: PHT_WAIprev_T0 = 36 and PHT_WREprev_T0 = 63.
        /// </summary>
        PHT_WAIprev_T0,        // Активная энергия А+ в сумме по фазам с сброса (тариф 00) ; 101
        PHT_WAIprev_T1,        // Активная энергия А+ в сумме по фазам с сброса (тариф 01) ; 101
        PHT_WAIprev_T2,        // Активная энергия А+ в сумме по фазам с сброса (тариф 02) ; 101
        PHT_WAIprev_T3,        // Активная энергия А+ в сумме по фазам с сброса (тариф 03) ; 101
        PHT_WAIprev_T4,        // Активная энергия А+ в сумме по фазам с сброса (тариф 04) ; 101
        PHT_WAIprev_T5,        // Активная энергия А+ в сумме по фазам с сброса (тариф 05) ; 101
        PHT_WAIprev_T6,        // Активная энергия А+ в сумме по фазам с сброса (тариф 06) ; 101
        PHT_WAIprev_T7,        // Активная энергия А+ в сумме по фазам с сброса (тариф 07) ; 101
        PHT_WAIprev_T8,        // Активная энергия А+ в сумме по фазам с сброса (тариф 08) ; 101

        PHT_WAEprev_T0,        // Активная энергия А- в сумме по фазам с сброса (тариф 00) ; 101
        PHT_WAEprev_T1,        // Активная энергия А- в сумме по фазам с сброса (тариф 01) ; 101
        PHT_WAEprev_T2,        // Активная энергия А- в сумме по фазам с сброса (тариф 02) ; 101
        PHT_WAEprev_T3,        // Активная энергия А- в сумме по фазам с сброса (тариф 03) ; 101
        PHT_WAEprev_T4,        // Активная энергия А- в сумме по фазам с сброса (тариф 04) ; 101
        PHT_WAEprev_T5,        // Активная энергия А- в сумме по фазам с сброса (тариф 05) ; 101
        PHT_WAEprev_T6,        // Активная энергия А- в сумме по фазам с сброса (тариф 06) ; 101
        PHT_WAEprev_T7,        // Активная энергия А- в сумме по фазам с сброса (тариф 07) ; 101
        PHT_WAEprev_T8,        // Активная энергия А- в сумме по фазам с сброса (тариф 08) ; 101

        PHT_WRIprev_T0,        // Реактивная энергия R+ в сумме по фазам с сброса (тариф 00) ; 101
        PHT_WRIprev_T1,        // Реактивная энергия R+ в сумме по фазам с сброса (тариф 01) ; 101
        PHT_WRIprev_T2,        // Реактивная энергия R+ в сумме по фазам с сброса (тариф 02) ; 101
        PHT_WRIprev_T3,        // Реактивная энергия R+ в сумме по фазам с сброса (тариф 03) ; 101
        PHT_WRIprev_T4,        // Реактивная энергия R+ в сумме по фазам с сброса (тариф 04) ; 101
        PHT_WRIprev_T5,        // Реактивная энергия R+ в сумме по фазам с сброса (тариф 05) ; 101
        PHT_WRIprev_T6,        // Реактивная энергия R+ в сумме по фазам с сброса (тариф 06) ; 101
        PHT_WRIprev_T7,        // Реактивная энергия R+ в сумме по фазам с сброса (тариф 07) ; 101
        PHT_WRIprev_T8,        // Реактивная энергия R+ в сумме по фазам с сброса (тариф 08) ; 101

        PHT_WREprev_T0,        // Реактивная энергия R- в сумме по фазам с сброса (тариф 00) ; 101
        PHT_WREprev_T1,        // Реактивная энергия R- в сумме по фазам с сброса (тариф 01) ; 101
        PHT_WREprev_T2,        // Реактивная энергия R- в сумме по фазам с сброса (тариф 02) ; 101
        PHT_WREprev_T3,        // Реактивная энергия R- в сумме по фазам с сброса (тариф 03) ; 101
        PHT_WREprev_T4,        // Реактивная энергия R- в сумме по фазам с сброса (тариф 04) ; 101
        PHT_WREprev_T5,        // Реактивная энергия R- в сумме по фазам с сброса (тариф 05) ; 101
        PHT_WREprev_T6,        // Реактивная энергия R- в сумме по фазам с сброса (тариф 06) ; 101
        PHT_WREprev_T7,        // Реактивная энергия R- в сумме по фазам с сброса (тариф 07) ; 101
        PHT_WREprev_T8,        // Реактивная энергия R- в сумме по фазам с сброса (тариф 08) ; 101

        /// <summary>
        /// PHT_U = 72. Names below also appear in FreezeFrameCurrentMeasurementItem with other
        /// numbers, such as PHT_I = 79 here and 1 there, so convert between the two enums by name,
        /// not by cast.
        /// </summary>
        PHT_U,     // Фазное напряжение в сумме по фазам ; 001
        PHT_U_PHASE_A,     // Фазное напряжение фазы А ; 010
        PHT_U_PHASE_B,     // Фазное напряжение фазы В ; 010
        PHT_U_PHASE_C,     // Фазное напряжение фазы С ; 010

        PHT_Uab1,          // Линейное напряжение ; 110
        PHT_Ubc1,          // Линейное напряжение ; 110
        PHT_Uca1,          // Линейное напряжение ; 110

        /// <summary>
        /// PHT_I is 79 and PHT_I0 is 83.
        /// </summary>
        PHT_I,     // Действующий ток в сумме по фазам ; 001
        PHT_I_PHASE_A,     // Действующий ток фазы А ; 110
        PHT_I_PHASE_B,     // Действующий ток фазы В ; 110
        PHT_I_PHASE_C,     // Действующий ток фазы С ; 110
        PHT_I0,        // Действующий ток нулевого провода ; 001

        PHT_P,     // Активная мощность в сумме по фазам ; 111
        PHT_P_PHASE_A,     // Активная мощность фазы А ; 010
        PHT_P_PHASE_B,     // Активная мощность фазы В ; 010
        PHT_P_PHASE_C,     // Активная мощность фазы С ; 010

        PHT_Q,     // Реактивная мощность в сумме по фазам ; 110
        PHT_Q_PHASE_A,     // Реактивная мощность фазы А ; 010
        PHT_Q_PHASE_B,     // Реактивная мощность фазы В ; 010
        PHT_Q_PHASE_C,     // Реактивная мощность фазы С ; 010

        PHT_S,     // Полная мощность в сумме по фазам ; 111
        PHT_S_PHASE_A,     // Полная мощность фазы А ; 010
        PHT_S_PHASE_B,     // Полная мощность фазы В ; 010
        PHT_S_PHASE_C,     // Полная мощность фазы С ; 010

        PHT_cos,       // Коэффициент мощности в сумме по фазам ; 111
        PHT_cos_PHASE_A,       // Коэффициент мощности фазы А ; 010
        PHT_cos_PHASE_B,       // Коэффициент мощности фазы В ; 010
        PHT_cos_PHASE_C,       // Коэффициент мощности фазы С ; 010

        /// <summary>
        /// PHT_f is 100 and ST_DEVICE_TIME is 101.
        /// </summary>
        PHT_f,     // Частота сети ; 111

        ST_DEVICE_TIME,        // Дата и время текущая ; 111

        /// <summary>
        /// The port speed members take 102 to 105, in the order OPTO, COM1, COM2, COM3, matching
        /// the Port enum.
        /// </summary>
        ST_PORT_OPTO_COMM_SPEED,        // Скорость обмена оптопорта, Бод 
        ST_PORT_COM1_COMM_SPEED,        // Скорость обмена порта COM1, Бод 
        ST_PORT_COM2_COMM_SPEED,        // Скорость обмена порта COM2, Бод 
        ST_PORT_COM3_COMM_SPEED,        // Скорость обмена порта COM3, Бод 

        /// <summary>
        /// There is a COM3 member here, although IndicationInGroupsCEx07_Group6 only has COM1 and
        /// COM2.
        /// </summary>
        ST_COMM_MODULE_STATE_PORT_COM1,        // СОСТОЯНИЕ МОДУЛЯ СВЯЗИ НА COM1
        ST_COMM_MODULE_STATE_PORT_COM2,        // СОСТОЯНИЕ МОДУЛЯ СВЯЗИ НА COM2
        ST_COMM_MODULE_STATE_PORT_COM3,        // СОСТОЯНИЕ МОДУЛЯ СВЯЗИ НА COM3

        /// <summary>
        /// The relay members take 109 to 112.
        /// </summary>
        ST_DIO_LOADRELAY1,        // Реле нагрузки  ВКЛ/ОТКЛ  Rel1
        ST_DIO_SIGNALRELAY1,        //   Сигнальное реле 1   ВКЛ/ОТКЛ   Sign1
        ST_DIO_SIGNALRELAY2,        //   Сигнальное реле 2   ВКЛ/ОТКЛ   Sign2
        ST_DIO_SIGNALRELAY3,        //   Сигнальное реле 3   ВКЛ/ОТКЛ   Sign3

        ST_TERMINAL_COVER_OPENING_COUNTER,        // счетчик открытия крышки клеммной колодки
        ST_CASE_OPENING_COUNTER,        // счетчик открытия корпуса прибора

        ST_METROLOGICALLY_SIGNIFICANT_PART_VERSION,        // ВЕРСИЯ МЕТРОЛОГИЧЕСКИ ЗНАЧИМОЙ ЧАСТИ ПО
        ST_FIRMWARE,        // ВЕРСИЯ ПО

        /// <summary>
        /// The sum energy block again has nine tariffs, 117 to 125.
        /// </summary>
        PHT_WAsum_T0,           // суммарное
        PHT_WAsum_T1,           // суммарное
        PHT_WAsum_T2,           // суммарное
        PHT_WAsum_T3,           // суммарное
        PHT_WAsum_T4,           // суммарное
        PHT_WAsum_T5,           // суммарное
        PHT_WAsum_T6,           // суммарное
        PHT_WAsum_T7,           // суммарное
        PHT_WAsum_T8,           // суммарное

        /// <summary>
        /// ST_SERIAL_NUMBER = 126 and ST_BILLING_PERIOD_END_TIME = 127, the last member.
        /// </summary>
        ST_SERIAL_NUMBER, // Серийны номер
        ST_BILLING_PERIOD_END_TIME, // Дата окончания расчетного периода,
        // symbols the frames page lists
        INDI_COS_CONSTANT,
        INDI_COS_CURRENT,
        INDI_COS_LAST_CONSTANT,
        INDI_DELTA_F,
        INDI_DELTA_TETA,
        INDI_OVERDRAFT,
        INDI_SIN_CONSTANT,
        INDI_SIN_CURRENT,
        INDI_SIN_LAST_CONSTANT,
        INDI_U_ANALOG_ANGLES,
        ST_POWERS_FULL_PHASE,
        ST_POWERS_S_PHASE,
        WA,
        WT,
        WT_1,
        WT_2,
    }
}
