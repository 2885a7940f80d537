/*
 * Sends one timeout byte as the payload of the downlink PLC command AFN 5, Fn 4.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class SetMaxNodeMonitoringTimeoutCommand : CcoSetCommand
{
    private readonly byte _timeoutSeconds;

    public SetMaxNodeMonitoringTimeoutCommand(object timeoutParam)
    {
        if (timeoutParam == null)
            throw new ArgumentNullException(nameof(timeoutParam));

        // Strings are trimmed and must parse as a decimal from 0 to 255, otherwise the localized
        // error quotes the original argument. Other types go through Convert.ToByte. No range
        // limit beyond the byte range is applied, so " 30 " gives 30.
        if (timeoutParam is string strParam)
        {
            strParam = strParam.Trim();
            if (!byte.TryParse(strParam, out byte parsed))
            {
                throw new ArgumentException(
                    string.Format(LocalizationHelper.Get("Error_ParameterNotRecognized"), timeoutParam));
            }
            _timeoutSeconds = parsed;
        }
        else
        {
            _timeoutSeconds = Convert.ToByte(timeoutParam);
        }

        AFN = 5;
        Fn = 4;
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }

    protected override byte[] BuildPayload()
    {
        return new byte[] { _timeoutSeconds };
    }
}
