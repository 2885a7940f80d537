/*
 * Builds the set-time command with id 5. The given time is encoded once, at construction, into six
 * bytes: year minus 2000, month, day, hour, minute and second.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CMD_W_TIME : CommandAbstract
{
    private Memory<byte> timeToWrite { get; }

    public CMD_W_TIME(DateTime time)
    {
        Id = 5;
        // The DateTime's Kind is ignored and no time-zone conversion is applied; years outside
        // 2000–2255 wrap around in the byte cast.
        timeToWrite = new Memory<byte>([
            (byte)(time.Year - 2000),
            (byte)time.Month,
            (byte)time.Day,
            (byte)time.Hour,
            (byte)time.Minute,
            (byte)time.Second
        ]);
    }

    public override Memory<byte> ToBytes()
    {
        return timeToWrite;
    }
}
