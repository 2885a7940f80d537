
/*
 * Internal version label strings for two supported device versions, reached through
 * Consts.Symbols.Versions.
 */
namespace Oblatia.AdminTools.Libs.CE805M;

internal static class Consts
{
    public static class Symbols
    {
        public static class Versions
        {
            public const string USPD_v4_16 = "CE805M v4.16";
            public const string USPD_v4_17 = "CE805M v4.17";
        }
    }
}
