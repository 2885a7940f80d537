/*
 * Version names that CE310 pages list in their AtDeviceVersion attributes, one for SPODES v2 and
 * one for v4.
 */
#region Using START


#endregion Using END

#pragma warning disable CS1591, CS0419

namespace Oblatia.AdminTools.Libs.CE310.Consts
{
    static class Symbols
    {
        public static class Versions
        {
            public const string SPODESv2 = "CE310 (SPODES v2)";
            public const string SPODESv4 = "CE310 (SPODES v4)";
        }
    }


}
