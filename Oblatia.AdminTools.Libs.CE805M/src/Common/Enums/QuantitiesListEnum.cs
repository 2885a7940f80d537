/*
 * Quantity groups to collect, each member naming one or several measured quantities together.
 */
namespace Oblatia.AdminTools.Libs.CE805M.Common.Enums;

public enum QuantitiesListEnum
{
    APlus,
    AMinus_RMinus_RPlus,
    U_I_P_cosPhi,
    PPlus,
    PMinus_QPlus_QMinus
}
