/*
 * Eight accounting group choices with explicit values zero to seven, so each group's value is its
 * number minus one.
 */
namespace Oblatia.AdminTools.Libs.CE805M.Common.Enums;


public enum AccountingGroupsListEnum
{
    AccountingGroup1 = 0,
    AccountingGroup2 = 1,
    AccountingGroup3 = 2,
    AccountingGroup4 = 3,
    AccountingGroup5 = 4,
    AccountingGroup6 = 5,
    AccountingGroup7 = 6,
    AccountingGroup8 = 7,
}
