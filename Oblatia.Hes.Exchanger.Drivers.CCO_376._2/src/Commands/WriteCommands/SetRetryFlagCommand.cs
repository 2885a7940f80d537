/*
 * Sends one flag byte as the payload of the downlink PLC command AFN 5, Fn 23.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class SetRetryFlagCommand: CcoSetCommand
{
    private readonly byte _flagValue;

    public SetRetryFlagCommand(object flagValueParam)
    {
        // Any value Convert.ToByte can handle is accepted, with no check beyond the 0–255 range; a
        // null becomes 0.
        _flagValue = Convert.ToByte(flagValueParam);

        AFN = 5;
        Fn = 23;
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }

    protected override byte[] BuildPayload()
    {
        return new byte[] { _flagValue };
    }
}
