/*
 * Bit flags naming the settings a session needs; All sets the low 24 bits.
 */
using System;

namespace Oblatia.AdminTools.DataModel
{
    [Flags]
    public enum SessionRequiredSettings
    {
        All = 0xFFFFFF,
        None = 0,
        SourceAddress = 1 << 0,
        DestinationAddress = 1 << 1,
        UserName = 1 << 2,
        Password = 1 << 3,
        Timeout = 1 << 4
    }
}
