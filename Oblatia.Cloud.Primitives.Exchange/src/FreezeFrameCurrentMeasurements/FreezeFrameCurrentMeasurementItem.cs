using System.ComponentModel;
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.FreezeFrameCurrentMeasurements
{
    /// <summary>
    /// Атрибут: Описание, РАЗРЯДНОСТЬ
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum FreezeFrameCurrentMeasurementItem : int
    {
        /// <summary>
        /// Дата и время текущая
        /// </summary>
        [Description("111")]
        ST_DEVICE_TIME, // Дата и время текущая ; 111

        /// <summary>
        /// Действующий ток в сумме по фазам
        /// </summary>
        [Description("001")]
        PHT_I, // Действующий ток в сумме по фазам ; 001

        /// <summary>
        /// Действующий ток фазы А
        /// </summary>
        [Description("110")]
        PHT_I_PHASE_A, // Действующий ток фазы А ; 110

        /// <summary>
        /// Действующий ток фазы В
        /// </summary>
        [Description("110")]
        PHT_I_PHASE_B, // Действующий ток фазы В ; 110

        /// <summary>
        /// Действующий ток фазы С
        /// </summary>
        [Description("110")]
        PHT_I_PHASE_C, // Действующий ток фазы С ; 110

        /// <summary>
        /// Действующий ток нулевого провода
        /// </summary>
        [Description("001")]
        PHT_I0, // Действующий ток нулевого провода ; 001

        /// <summary>
        /// Дифференциальный ток
        /// </summary>
        [Description("001")]
        PHT_IDiff, // Дифференциальный ток ; 001

        /// <summary>
        /// Фазное напряжение в сумме по фазам
        /// </summary>
        [Description("001")]
        PHT_U, // Фазное напряжение в сумме по фазам ; 001

        /// <summary>
        /// Фазное напряжение фазы А
        /// </summary>
        [Description("010")]
        PHT_U_PHASE_A, // Фазное напряжение фазы А ; 010

        /// <summary>
        /// Фазное напряжение фазы В
        /// </summary>
        [Description("010")]
        PHT_U_PHASE_B, // Фазное напряжение фазы В ; 010

        /// <summary>
        /// Фазное напряжение фазы С
        /// </summary>
        [Description("010")]
        PHT_U_PHASE_C, // Фазное напряжение фазы С ; 010

        /// <summary>
        /// Коэффициент мощности в сумме по фазам
        /// </summary>
        [Description("111")]
        PHT_cos, // Коэффициент мощности в сумме по фазам ; 111

        /// <summary>
        /// Коэффициент мощности фазы А
        /// </summary>
        [Description("010")]
        PHT_cos_PHASE_A, // Коэффициент мощности фазы А ; 010

        /// <summary>
        /// Коэффициент мощности фазы В
        /// </summary>
        [Description("010")]
        PHT_cos_PHASE_B, // Коэффициент мощности фазы В ; 010

        /// <summary>
        /// Коэффициент мощности фазы С
        /// </summary>
        [Description("010")]
        PHT_cos_PHASE_C, // Коэффициент мощности фазы С ; 010

        /// <summary>
        /// Частота сети
        /// </summary>
        [Description("111")]
        PHT_f, // Частота сети ; 111

        /// <summary>
        /// Полная мощность в сумме по фазам
        /// </summary>
        [Description("111")]
        PHT_S, // Полная мощность в сумме по фазам ; 111

        /// <summary>
        /// Полная мощность фазы А
        /// </summary>
        [Description("010")]
        PHT_S_PHASE_A, // Полная мощность фазы А ; 010

        /// <summary>
        /// Полная мощность фазы В
        /// </summary>
        [Description("010")]
        PHT_S_PHASE_B, // Полная мощность фазы В ; 010

        /// <summary>
        /// Полная мощность фазы С
        /// </summary>
        [Description("010")]
        PHT_S_PHASE_C, // Полная мощность фазы С ; 010

        /// <summary>
        /// Активная мощность в сумме по фазам
        /// </summary>
        [Description("111")]
        PHT_P, // Активная мощность в сумме по фазам ; 111

        /// <summary>
        /// Активная мощность фазы А
        /// </summary>
        [Description("010")]
        PHT_P_PHASE_A, // Активная мощность фазы А ; 010

        /// <summary>
        /// Активная мощность фазы В
        /// </summary>
        [Description("010")]
        PHT_P_PHASE_B, // Активная мощность фазы В ; 010

        /// <summary>
        /// Активная мощность фазы С
        /// </summary>
        [Description("010")]
        PHT_P_PHASE_C, // Активная мощность фазы С ; 010

        /// <summary>
        /// Реактивная мощность в сумме по фазам
        /// </summary>
        [Description("110")]
        PHT_Q, // Реактивная мощность в сумме по фазам ; 110

        /// <summary>
        /// Реактивная мощность фазы А
        /// </summary>
        [Description("010")]
        PHT_Q_PHASE_A, // Реактивная мощность фазы А ; 010

        /// <summary>
        /// Реактивная мощность фазы В
        /// </summary>
        [Description("010")]
        PHT_Q_PHASE_B, // Реактивная мощность фазы В ; 010

        /// <summary>
        /// Реактивная мощность фазы С
        /// </summary>
        [Description("010")]
        PHT_Q_PHASE_C, // Реактивная мощность фазы С ; 010

        /// <summary>
        /// Активная энергия А+ в сумме по фазам (тариф 00)
        /// </summary>
        [Description("101")]
        PHT_WAI_T0, // Активная энергия А+ в сумме по фазам (тариф 00) ; 101

        /// <summary>
        /// Активная энергия А- в сумме по фазам (тариф 00)
        /// </summary>
        [Description("101")]
        PHT_WAE_T0, // Активная энергия А- в сумме по фазам (тариф 00) ; 101

        /// <summary>
        /// Реактивная энергия R+ в сумме по фазам (тариф 00)
        /// </summary>
        [Description("101")]
        PHT_WRI_T0, // Реактивная энергия R+ в сумме по фазам (тариф 00) ; 101

        /// <summary>
        /// Реактивная энергия R- в сумме по фазам (тариф 00)
        /// </summary>
        [Description("101")]
        PHT_WRE_T0, // Реактивная энергия R- в сумме по фазам (тариф 00) ; 101

        /// <summary>
        /// Активная энергия А+ фазы А (тариф 00)
        /// </summary>
        [Description("010")]
        PHT_WAI_PHASE_A, // Активная энергия А+ фазы А (тариф 00) ; 010

        /// <summary>
        /// Активная энергия А+ фазы В (тариф 00)
        /// </summary>
        [Description("010")]
        PHT_WAI_PHASE_B, // Активная энергия А+ фазы В (тариф 00) ; 010

        /// <summary>
        /// Активная энергия А+ фазы С (тариф 00)
        /// </summary>
        [Description("010")]
        PHT_WAI_PHASE_C, // Активная энергия А+ фазы С (тариф 00) ; 010

        /// <summary>
        /// Активная энергия А- фазы А (тариф 00)
        /// </summary>
        [Description("010")]
        PHT_WAE_PHASE_A, // Активная энергия А- фазы А (тариф 00) ; 010

        /// <summary>
        /// Активная энергия А- фазы В (тариф 00)
        /// </summary>
        [Description("010")]
        PHT_WAE_PHASE_B, // Активная энергия А- фазы В (тариф 00) ; 010

        /// <summary>
        /// Активная энергия А- фазы С (тариф 00)
        /// </summary>
        [Description("010")]
        PHT_WAE_PHASE_C, // Активная энергия А- фазы С (тариф 00) ; 010

        /// <summary>
        /// Реактивная энергия R+ фазы А (тариф 00)
        /// </summary>
        [Description("010")]
        PHT_WRI_PHASE_A, // Реактивная энергия R+ фазы А (тариф 00) ; 010

        /// <summary>
        /// Реактивная энергия R+ фазы В (тариф 00)
        /// </summary>
        [Description("010")]
        PHT_WRI_PHASE_B, // Реактивная энергия R+ фазы В (тариф 00) ; 010

        /// <summary>
        /// Реактивная энергия R+ фазы С (тариф 00)
        /// </summary>
        [Description("010")]
        PHT_WRI_PHASE_C, // Реактивная энергия R+ фазы С (тариф 00) ; 010

        /// <summary>
        /// Реактивная энергия R— фазы А (тариф 00)
        /// </summary>
        [Description("010")]
        PHT_WRE_PHASE_A, // Реактивная энергия R- фазы А (тариф 00) ; 010

        /// <summary>
        /// Реактивная энергия R— фазы В (тариф 00)
        /// </summary>
        [Description("010")]
        PHT_WRE_PHASE_B, // Реактивная энергия R— фазы В (тариф 00) ; 010

        /// <summary>
        /// Реактивная энергия R— фазы С (тариф 00)
        /// </summary>
        [Description("010")]
        PHT_WRE_PHASE_C, // Реактивная энергия R— фазы С (тариф 00) ; 010

        /// <summary>
        /// Энергия потерь в линии (тариф 00)
        /// </summary>
        [Description("110")]
        PHT_WlPwrLn_T0, // Энергия потерь в линии (тариф 00) ; 110

        /// <summary>
        /// Энергия потерь в трансформаторе тока (тариф 00)
        /// </summary>
        [Description("110")]
        PHT_WlTr_T0, // Энергия потерь в трансформаторе тока (тариф 00) ; 110

        /// <summary>
        /// Линейное напряжение А/В
        /// </summary>
        [Description("110")]
        PHT_Uab1, // Линейное напряжение ; 110

        /// <summary>
        /// Линейное напряжение B/C
        /// </summary>
        [Description("110")]
        PHT_Ubc1, // Линейное напряжение ; 110

        /// <summary>
        /// Линейное напряжение C/A
        /// </summary>
        [Description("110")]
        PHT_Uca1, // Линейное напряжение ; 110

        /// <summary>
        /// Максимум мощности за текущие сутки
        /// </summary>
        [Description("110")]
        PHT_Pmax, // Максимум мощности за текущие сутки ; 110

        /// <summary>
        /// Пиковое ненормируемое значение за текущие сутки
        /// </summary>
        [Description("110")]
        PHT_Ppeak, // Пиковое ненормируемое значение за текущие сутки ; 110
    }
}
