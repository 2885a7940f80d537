/*
 * Validates a band value from 0 to 3 and sends it as the single payload byte of the downlink PLC
 * command AFN 5, Fn 16.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class SetHplcBandCommand : CcoSetCommand
{
    private readonly byte _bandValue;

    public SetHplcBandCommand(object bandValueParam)
    {
        if (bandValueParam == null)
            throw new ArgumentNullException(nameof(bandValueParam));

        // Strings are trimmed and parsed as decimal bytes, so " 2 " gives 2, while "0x2" or "300"
        // fail with the localized band error. Other inputs go through Convert.ToByte, which throws
        // for values outside 0–255.
        if (bandValueParam is string str)
        {
            if (byte.TryParse(str.Trim().ToUpperInvariant(), out byte parsed))
            {
                _bandValue = parsed;
            }
            else
            {
                throw new ArgumentException(
                    string.Format(LocalizationHelper.Get("Error_HPLCBand_Parameter"), str));
            }
        }
        else
        {
            _bandValue = Convert.ToByte(bandValueParam);
        }

        // Both paths end here, so any value from 4 to 255 is rejected with the same localized
        // message.
        if (_bandValue > 3)
        {
            throw new ArgumentException(
                string.Format(LocalizationHelper.Get("Error_HPLCBand_Parameter"), _bandValue));
        }

        AFN = 5;
        Fn = 16;
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }

    protected override byte[] BuildPayload()
    {
        return new[] { _bandValue };
    }
}
