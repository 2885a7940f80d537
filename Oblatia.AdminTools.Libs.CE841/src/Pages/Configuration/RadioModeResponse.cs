/*
 * Maps comma-decimal frequency strings to indexes 0 to 5 in steps of 0.1; for example, "869,1"
 * gives 4.
 */
namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration;

public static class RadioModeResponse
{
    public static readonly Dictionary<string, int> RadioModeResponseIndex = new()
    {
        { "868,7", 0 },
        { "868,8", 1 },
        { "868,9", 2 },
        { "869,0", 3 },
        { "869,1", 4 },
        { "869,2", 5 }
    };

}
