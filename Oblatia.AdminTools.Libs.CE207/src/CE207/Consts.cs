/*
 * Holds the device version labels that the page attributes and Config's lookup tables use to
 * select a per-version page setup.
 */
namespace Oblatia.AdminTools.Libs.CE207
{
    static class Consts
    {
        public static class Symbols
        {
            public static class Versions
            {
                public const string SPODESv2 = "CE207 (SPODES v2)";
                public const string SPODESv4 = "CE207 (SPODES v4)";
                public const string SMPMv1 = "CE207 (SMPM v1)";
            }
        }
    }
}
