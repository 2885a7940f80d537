/*
 * Validates a band given as a PlcBand name or as a number and sends it as the one-byte payload of
 * the downlink PLC command AFN 5, Fn 144.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class SetPlcBandCommand: CcoSetCommand
{
    private readonly byte _bandValue;

    public SetPlcBandCommand(object bandValueParam)
    {
        if (bandValueParam == null)
            throw new ArgumentNullException(nameof(bandValueParam));

        // Tolerant string input: accept raw values "0"/"5" or names
        if (bandValueParam is string str)
        {
            // The string is upper-cased and hyphens and spaces become underscores before a
            // case-insensitive enum parse. Enum.TryParse also accepts numeric strings, so "5"
            // parses even without a matching name.
            var normalized = str.Trim().ToUpperInvariant().Replace('-', '_').Replace(' ', '_');
            if (!Enum.TryParse<PlcBand>(normalized, true, out PlcBand enumValue))
            {
                throw new ArgumentException(
                    string.Format(LocalizationHelper.Get("Error_PLCBand_Parameter"), str));
            }
            _bandValue = Convert.ToByte(enumValue);
        }
        else
        {
            _bandValue = Convert.ToByte(bandValueParam);
        }

        // Only 0 and 5 pass, whichever path produced the value; for example, the string "3" parses
        // but is rejected here.
        if (_bandValue != 0
            && _bandValue != 5)
        {
            throw new ArgumentException(
                string.Format(LocalizationHelper.Get("Error_PLCBand_Parameter"), _bandValue));
        }

        AFN = 5;
        Fn = 144;
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }

    protected override byte[] BuildPayload()
    {
        return new[] { _bandValue };
    }
}
