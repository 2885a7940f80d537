/*
 * Static lookup tables that turn frequency band keys into integer indexes: one for PLC band names,
 * one for HPLC digit keys.
 */
namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration;

public static class FrequencyBandDictionary
{
    /// <summary>
    /// The key order matches the list in PlcFrequencyBandParameter, so "FCC" gives 0 and "CEN-A"
    /// gives 1.
    /// </summary>
    public static readonly Dictionary<string, int> PlcMap = new()
    {
        { "FCC", 0 },
        { "CEN-A", 1 }
    };

    public static readonly Dictionary<string, int> HplcMap = new()
    {
        { "0", 0 },
        { "1", 1 },
        { "2", 2 },
        { "3", 3 }
    };
}
