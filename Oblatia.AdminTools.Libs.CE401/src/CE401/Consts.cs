/*
 * Holds the version symbol strings that MainFs and the pages' AtDeviceVersion attributes refer to.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Shared;

namespace Oblatia.AdminTools.Libs.CE401
{
    internal static class Consts
    {
        public static class Symbols
        {
            public static class Versions
            {
                /// <summary>
                /// Only page attributes use this symbol.
                /// </summary>
                public const string SPODESv2 = "CE401 (SPODES v2)";
                public const string SPODESv4 = "CE401 (SPODES v4)";
            }
        }
    }
}
