/*
 * Sends a 16-bit PAN ID as the payload of the downlink PLC command AFN 0x05, Fn 17.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class SetNetPanIdCommand : CcoSetCommand
{
    private readonly ushort _panId;

    public SetNetPanIdCommand(object panIdParam)
    {
        // Convert.ToUInt16 throws OverflowException outside 0–65535 and FormatException for
        // non-numeric strings.
        _panId = Convert.ToUInt16(panIdParam);

        AFN = 0x05;
        Fn = 17;
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }

    /// <summary>
    /// The low byte goes first, so 0x1234 is sent as 34 12.
    /// </summary>
    protected override byte[] BuildPayload()
    {
        return new byte[]
        {
            (byte)(_panId & 0xFF),
            (byte)(_panId >> 8)
        };
    }
}
