/*
 * Sends a working band from 56 to 61, together with two fixed bytes, as the payload of the
 * downlink PLC command AFN 5, Fn 142.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class SetRfChannelCommand : CcoSetCommand
{
    private readonly byte _workingBand;
    private readonly byte _option = 0x07;
    private readonly byte _monitorBand = 0x38; // 56

    public SetRfChannelCommand(object workingBandParam)
    {
        _workingBand = Convert.ToByte(workingBandParam);
        if (_workingBand < 56 || _workingBand > 61)
            throw new ArgumentOutOfRangeException(nameof(workingBandParam), LocalizationHelper.Get("Error_WorkingBand"));

        AFN = 5;
        Fn = 142;
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }

    /// <summary>
    /// The order is option, working band, monitor band, so working band 58 gives 07 3A 38.
    /// </summary>
    protected override byte[] BuildPayload()
    {
        return new byte[] { _option, _workingBand, _monitorBand };
    }
}
