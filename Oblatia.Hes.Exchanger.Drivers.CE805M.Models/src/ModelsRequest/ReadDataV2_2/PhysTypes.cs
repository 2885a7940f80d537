using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;

/// <summary>
/// Codes are implicit, counted from 0 in declaration order, so PHT_Uca1 is 55. Adding or moving a
/// member renumbers everything after it while JSON names stay the same.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum PhysTypes : byte
{
    /// <summary>
    /// Активная энергия прямого направления
    /// </summary>
    PHT_WAI,

    /// <summary>
    /// Активная энергия обратного направления
    /// </summary>
    PHT_WAE,

    /// <summary>
    /// Реактивная энергия прямого направления
    /// </summary>
    PHT_WRI,

    /// <summary>
    /// Реактивная энергия обратного направления
    /// </summary>
    PHT_WRE,

    /// <summary>
    /// Реактивная энергия первого квадранта (Q1)
    /// </summary>
    PHT_WRI_QI,

    /// <summary>
    /// Реактивная энергия второго квадранта (Q2)
    /// </summary>
    PHT_WRI_QII,

    /// <summary>
    /// Реактивная энергия третьего квадранта (Q3)
    /// </summary>
    PHT_WRE_QIII,

    /// <summary>
    /// Реактивная энергия четвертого квадранта (Q4)
    /// </summary>
    PHT_WRE_QIV,

    /// <summary>
    /// Напряжение фазы A
    /// </summary>
    PHT_U_PHASE_A,

    /// <summary>
    /// Напряжение фазы B
    /// </summary>
    PHT_U_PHASE_B,

    /// <summary>
    /// Напряжение фазы C
    /// </summary>
    PHT_U_PHASE_C,

    /// <summary>
    /// Напряжение между фазами A-B
    /// </summary>
    PHT_Ua_Ub,

    /// <summary>
    /// Напряжение между фазами B-C
    /// </summary>
    PHT_Ub_Uc,

    /// <summary>
    /// Напряжение между фазами C-A
    /// </summary>
    PHT_Uc_Ua,

    /// <summary>
    /// Ток фазы A
    /// </summary>
    PHT_I_PHASE_A,

    /// <summary>
    /// Ток фазы B
    /// </summary>
    PHT_I_PHASE_B,

    /// <summary>
    /// Ток фазы C
    /// </summary>
    PHT_I_PHASE_C,

    /// <summary>
    /// Межфазный угол между током и напряжением фазы A
    /// </summary>
    PHT_I_U_PHASE_A,

    /// <summary>
    /// Межфазный угол между током и напряжением фазы B
    /// </summary>
    PHT_I_U_PHASE_B,

    /// <summary>
    /// Межфазный угол между током и напряжением фазы C
    /// </summary>
    PHT_I_U_PHASE_C,

    /// <summary>
    /// Активная мощность фазы A
    /// </summary>
    PHT_P_PHASE_A,

    /// <summary>
    /// Активная мощность фазы B
    /// </summary>
    PHT_P_PHASE_B,

    /// <summary>
    /// Активная мощность фазы C
    /// </summary>
    PHT_P_PHASE_C,

    /// <summary>
    /// Активная мощность суммарная
    /// </summary>
    PHT_P,

    /// <summary>
    /// Активная мощность прямой энергии
    /// </summary>
    PHT_Pi,

    /// <summary>
    /// Активная мощность обратной энергии
    /// </summary>
    PHT_Pe,

    /// <summary>
    /// Реактивная мощность фазы A
    /// </summary>
    PHT_Q_PHASE_A,

    /// <summary>
    /// Реактивная мощность фазы B
    /// </summary>
    PHT_Q_PHASE_B,

    /// <summary>
    /// Реактивная мощность фазы C
    /// </summary>
    PHT_Q_PHASE_C,

    /// <summary>
    /// Реактивная мощность суммарная
    /// </summary>
    PHT_Q,

    /// <summary>
    /// Реактивная мощность прямой энергии
    /// </summary>
    PHT_Qi,

    /// <summary>
    /// Реактивная мощность обратной энергии
    /// </summary>
    PHT_Qe,

    /// <summary>
    /// Полная мощность фазы A
    /// </summary>
    PHT_S_PHASE_A,

    /// <summary>
    /// Полная мощность фазы B
    /// </summary>
    PHT_S_PHASE_B,

    /// <summary>
    /// Полная мощность фазы C
    /// </summary>
    PHT_S_PHASE_C,

    /// <summary>
    /// Полная мощность суммарная
    /// </summary>
    PHT_S,

    /// <summary>
    /// Потери напряжения фазы A
    /// </summary>
    PHT_L_PHASE_A,

    /// <summary>
    /// Потери напряжения фазы B
    /// </summary>
    PHT_L_PHASE_B,

    /// <summary>
    /// Потери напряжения фазы C
    /// </summary>
    PHT_L_PHASE_C,

    /// <summary>
    /// Потери напряжения суммарные
    /// </summary>
    PHT_L,

    /// <summary>
    /// Коэффициент мощности фазы A
    /// </summary>
    PHT_cos_PHASE_A,

    /// <summary>
    /// Коэффициент мощности фазы B
    /// </summary>
    PHT_cos_PHASE_B,

    /// <summary>
    /// Коэффициент мощности фазы C
    /// </summary>
    PHT_cos_PHASE_C,

    /// <summary>
    /// Среднее значение коэффициента мощности фаз A, B и C с учетом знаков (усредняются значения COS фи фаз А, В и С)
    /// </summary>
    PHT_cos,

    /// <summary>
    /// Коэффициент реактивной мощности (tg фи) фазы А
    /// </summary>
    PHT_tg_PHASE_A,

    /// <summary>
    /// Коэффициент реактивной мощности (tg фи) фазы B
    /// </summary>
    PHT_tg_PHASE_B,

    /// <summary>
    /// Коэффициент реактивной мощности (tg фи) фазы C
    /// </summary>
    PHT_tg_PHASE_C,

    /// <summary>
    /// Среднее значение коэффициента реактивной мощности (tg фи) фаз А, В и С
    /// </summary>
    PHT_tg,

    /// <summary>
    /// Частота по напряжению фазы А
    /// </summary>
    PHT_f,

    /// <summary>
    /// Напряжение среднее трех фаз
    /// </summary>
    PHT_U,

    /// <summary>
    /// Ток фазы среднего трех фаз
    /// </summary>
    PHT_I,

    /// <summary>
    /// Ток 0-й последовательности
    /// </summary>
    PHT_I0,

    /// <summary>
    /// Межфазный угол между током и напряжением суммарный
    /// </summary>
    PHT_I_U,

    /// <summary>
    /// Напряжение между фазами A-B в первой точке учета
    /// </summary>
    PHT_Uab1,

    /// <summary>
    /// Напряжение между фазами B-C в первой точке учета
    /// </summary>
    PHT_Ubc1,

    /// <summary>
    /// Напряжение между фазами C-A в первой точке учета
    /// </summary>
    PHT_Uca1
}
