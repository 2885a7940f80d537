/*
 * Byte-backed relay block states, with Auto as the zero value.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Constants;

public enum ERelayBlockStatus : byte
{
    Auto = 0,

    Unlocked = 1,

    Locked = 2
}
