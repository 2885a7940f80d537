/*
 * Maps the string keys "0" to "5" to the strings "56" to "61"; each value is 56 plus the key, so
 * "2" gives "58".
 */
namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration;

public static class RadioModeRecord
{
    public static readonly Dictionary<string, string> RadioModeRecordIndex = new()
    {
        { "0", "56" },
        { "1", "57" },
        { "2", "58" },
        { "3", "59" },
        { "4", "60" },
        { "5", "61" }
    };
}
