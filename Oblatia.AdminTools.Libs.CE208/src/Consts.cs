/*
 * Defines the two CE208 device version strings that the page classes list in their AtDeviceVersion
 * attributes.
 */
namespace Oblatia.AdminTools.Libs.CE208
{
    static class Consts
    {
        public static class Symbols
        {
            public static class Versions
            {
                public const string SPODESv2 = "CE208 (SPODES v2)";
                public const string SPODESv4 = "CE208 (SPODES v4)";
            }
        }
    }
}
