
/*
 * Event reaction codes: Off sets only the top bit, On is zero.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.RegisterMonitor;

public static class RegisterMonitorGeneral
{
    public enum EventsReaction : uint
    {
        On = 0x00000000,    //On
        Off = 0x80000000    //Off
    }
}
