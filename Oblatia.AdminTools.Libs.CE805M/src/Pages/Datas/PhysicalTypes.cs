/*
 * Maps short measurement labels to the driver's PhysTypes values and turns a list of labels into
 * selectable MeasurementPhysType entries. The static dictionary is the only source for the
 * mapping, and GetPhysTypes reads it for every label.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Datas;

public class PhysicalTypes
{
    /// <summary>
    /// Keys are matched with the default ordinal, case-sensitive comparer, so "cosa" and "Cosa" are
    /// different labels. "U" and "Ua" are separate keys with separate values.
    /// </summary>
    private static Dictionary<string, PhysTypes> physTypeDict = new Dictionary<string, PhysTypes>()
    {
        { "A+", PhysTypes.PHT_WAI },
        { "A-", PhysTypes.PHT_WAE },
        { "R+", PhysTypes.PHT_WRI },
        { "R-", PhysTypes.PHT_WRE },
        { "R1+", PhysTypes.PHT_WRI_QI },
        { "R2+", PhysTypes.PHT_WRI_QII },
        { "R3-", PhysTypes.PHT_WRE_QIII },
        { "R4-", PhysTypes.PHT_WRE_QIV },
        { "Ua", PhysTypes.PHT_U_PHASE_A },
        { "Ub", PhysTypes.PHT_U_PHASE_B },
        { "Uc", PhysTypes.PHT_U_PHASE_C },
        { "Ua^Ub", PhysTypes.PHT_Ua_Ub },
        { "Ub^Uc", PhysTypes.PHT_Ub_Uc },
        { "Uc^Ua", PhysTypes.PHT_Uc_Ua },
        { "Ia", PhysTypes.PHT_I_PHASE_A },
        { "Ib", PhysTypes.PHT_I_PHASE_B },
        { "Ic", PhysTypes.PHT_I_PHASE_C },
        { "Ia^Ua", PhysTypes.PHT_I_U_PHASE_A },
        { "Ib^Ub", PhysTypes.PHT_I_U_PHASE_B },
        { "Ic^Uc", PhysTypes.PHT_I_U_PHASE_C },
        { "Pa", PhysTypes.PHT_P_PHASE_A },
        { "Pb", PhysTypes.PHT_P_PHASE_B },
        { "Pc", PhysTypes.PHT_P_PHASE_C },
        { "P", PhysTypes.PHT_P },
        { "P+", PhysTypes.PHT_Pi },
        { "P-", PhysTypes.PHT_Pe },
        { "Qa", PhysTypes.PHT_Q_PHASE_A },
        { "Qb", PhysTypes.PHT_Q_PHASE_B },
        { "Qc", PhysTypes.PHT_Q_PHASE_C },
        { "Q", PhysTypes.PHT_Q },
        { "Q+", PhysTypes.PHT_Qi },
        { "Q-", PhysTypes.PHT_Qe },
        { "Sa", PhysTypes.PHT_S_PHASE_A },
        { "Sb", PhysTypes.PHT_S_PHASE_B },
        { "Sc", PhysTypes.PHT_S_PHASE_C },
        { "S", PhysTypes.PHT_S },
        { "La", PhysTypes.PHT_L_PHASE_A },
        { "Lb", PhysTypes.PHT_L_PHASE_B },
        { "Lc", PhysTypes.PHT_L_PHASE_C },
        { "L", PhysTypes.PHT_L },
        { "cosa", PhysTypes.PHT_cos_PHASE_A },
        { "cosb", PhysTypes.PHT_cos_PHASE_B },
        { "cosc", PhysTypes.PHT_cos_PHASE_C },
        { "cos", PhysTypes.PHT_cos },
        { "tga", PhysTypes.PHT_tg_PHASE_A },
        { "tgb", PhysTypes.PHT_tg_PHASE_B },
        { "tgc", PhysTypes.PHT_tg_PHASE_C },
        { "tg", PhysTypes.PHT_tg },
        { "f", PhysTypes.PHT_f },
        { "U", PhysTypes.PHT_U },
        { "I", PhysTypes.PHT_I },
        { "Ir", PhysTypes.PHT_I0 },
        { "I^U", PhysTypes.PHT_I_U },
        { "Uab", PhysTypes.PHT_Uab1 },
        { "Ubc", PhysTypes.PHT_Ubc1 },
        { "Uca", PhysTypes.PHT_Uca1 },
    };
    
    /// <summary>
    /// Each label is looked up twice: once for the entry's id and once for its caption. Both use
    /// the enum member's name, and Main.GetString localises the caption by that name. An unknown
    /// label throws KeyNotFoundException. Duplicate labels give duplicate entries. Only the first
    /// entry is selected, and an empty array gives an empty result. Example: ["A+", "Ua"] gives
    /// PHT_WAI selected and PHT_U_PHASE_A not selected.
    /// </summary>
    public static MeasurementPhysType[] GetPhysTypes(string[] physTypes) => physTypes
        .Select((physType, index) => new MeasurementPhysType(physTypeDict[physType].ToString())
        {
            Caption = Main.GetString(physTypeDict[physType].ToString()),
            Selected = index == 0,
        }).ToArray();
}
