/*
 * Holds the CE210 version display strings for SPODES v2 and v4 as constants.
 */
namespace Oblatia.AdminTools.Libs.CE210;

internal static class Consts
{
    public static class Symbols
    {
        public static class Versions
        {
            public const string SPODESv2 = "CE210 (SPODES v2)";
            public const string SPODESv4 = "CE210 (SPODES v4)";
        }
    }
}
