using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Datas;

/// <summary>
/// Maps the measurement codes from the configuration to quantity types with localized captions.
/// </summary>
public class PhysicalTypes
{
    /// <summary>
    /// Keys are case-sensitive, so "cos" and "Cos" are different codes; an unknown code makes the
    /// lookup throw KeyNotFoundException.
    /// </summary>
    private static Dictionary<string, PhysTypes> physTypeDict = new Dictionary<string, PhysTypes>()
    {
        { "A+", PhysTypes.Ap },
        { "A-", PhysTypes.An },
        { "R+", PhysTypes.Rp },
        { "R-", PhysTypes.Rn },
        { "R1+", PhysTypes.R1p },
        { "R2+", PhysTypes.R2p },
        { "R3-", PhysTypes.R3n },
        { "R4-", PhysTypes.R4n },
        { "Ua", PhysTypes.Ua },
        { "Ub", PhysTypes.Ub },
        { "Uc", PhysTypes.Uc },
        { "Ua^Ub", PhysTypes.UaUb },
        { "Ub^Uc", PhysTypes.UbUc },
        { "Uc^Ua", PhysTypes.UcUa },
        { "Ia", PhysTypes.Ia },
        { "Ib", PhysTypes.Ib },
        { "Ic", PhysTypes.Ic },
        { "Ia^Ua", PhysTypes.IaUa },
        { "Ib^Ub", PhysTypes.IbUb },
        { "Ic^Uc", PhysTypes.IcUc },
        { "Pa", PhysTypes.Pa },
        { "Pb", PhysTypes.Pb },
        { "Pc", PhysTypes.Pc },
        { "P", PhysTypes.P },
        { "P+", PhysTypes.Pp },
        { "P-", PhysTypes.Pn },
        { "Qa", PhysTypes.Qa },
        { "Qb", PhysTypes.Qb },
        { "Qc", PhysTypes.Qc },
        { "Q", PhysTypes.Q },
        { "Q+", PhysTypes.Qp },
        { "Q-", PhysTypes.Qn },
        { "Sa", PhysTypes.Sa },
        { "Sb", PhysTypes.Sb },
        { "Sc", PhysTypes.Sc },
        { "S", PhysTypes.S },
        { "La", PhysTypes.La },
        { "Lb", PhysTypes.Lb },
        { "Lc", PhysTypes.Lc },
        { "L", PhysTypes.L },
        { "cosa", PhysTypes.CosA },
        { "cosb", PhysTypes.CosB },
        { "cosc", PhysTypes.CosC },
        { "cos", PhysTypes.Cos },
        { "tga", PhysTypes.TgA },
        { "tgb", PhysTypes.TgB },
        { "tgc", PhysTypes.TgC },
        { "tg", PhysTypes.Tg },
        { "f", PhysTypes.F },
        { "U", PhysTypes.U },
        { "I", PhysTypes.I },
        { "Ir", PhysTypes.Ir },
        { "I^U", PhysTypes.IU },
        { "Uab", PhysTypes.Uab },
        { "Ubc", PhysTypes.Ubc },
        { "Uca", PhysTypes.Uca },
    };
    
    /// <summary>
    /// Only the first code is preselected; an empty input gives an empty array. A duplicate code
    /// gives two entries of the same type.
    /// </summary>
    public static MeasurementPhysType[] GetPhysTypes(string[] physTypes) => physTypes
        .Select((physType, index) => new MeasurementPhysType(physTypeDict[physType].ToString())
        {
            Caption = Main.GetString(physTypeDict[physType].ToString()),
            Selected = index == 0,
        }).ToArray();
}
