/*
 * Looks up each key through Main.GetString and returns the results as a new array in the same
 * order as the keys.
 */
using System.Linq;
using System.Text;
using Oblatia.AdminTools.SharedResources;

namespace Oblatia.AdminTools.Libs.CE805M.Common;

public class Localize
{
    public static string[] LocalizeStrings(string[] keys)
    {
        return keys.Select(key => Main.GetString(key)).ToArray();
    }
}
