/*
 * Declares an enum whose three members are SaveAll, SaveSelected and All.
 */
namespace Oblatia.AdminTools.Plugins.Excel;

public enum PageSaveToExcelTypes
{
    SaveAll,
    SaveSelected,
    All
}
