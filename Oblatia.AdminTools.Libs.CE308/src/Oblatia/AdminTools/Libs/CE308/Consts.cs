/*
 * Holds the CE308 version strings, kept const because the data pages pass them to attributes,
 * which require constants.
 */
namespace Oblatia.AdminTools.Libs.CE308
{
    static class Consts
    {
        public static class Symbols
        {
            public static class Versions
            {
                public const string SPODESv2 = "CE308 (SPODES v2)";
                public const string SPODESv4 = "CE308 (SPODES v4)";
            }
        }
    }
}
