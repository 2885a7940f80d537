/*
 * Holds the CE307 device version strings that the page attributes and the per-version constructor
 * maps compare against: SPODES v2, SPODES v4 and SMPM v1.
 */
namespace Oblatia.AdminTools.Libs.CE307
{
    internal static class Consts
    {
        public static class Symbols
        {
            public static class Versions
            {
                public const string SPODESv2 = "CE307 (SPODES v2)";
                public const string SPODESv4 = "CE307 (SPODES v4)";
                public const string SMPMv1 = "CE307 (SMPM v1)";
            }
        }
    }
}
