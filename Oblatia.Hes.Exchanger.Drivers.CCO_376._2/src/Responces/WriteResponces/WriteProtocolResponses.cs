/*
 * Holds the device's replies to write and forward commands: a confirmation with a wait time, a
 * denial with an error status, and a long forward-data payload.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Extensions;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;

public class ConfirmResponse
{
    public ushort WaitTimeSeconds { get; set; }

    public override string ToString() => $"Confirm: wait {WaitTimeSeconds}s";
}

public class DenyResponse
{
    public ErrorStatus ErrorStatus { get; set; }
    public override string ToString()
    {
        string errorFormat = LocalizationHelper.Get("ModemErrorFormat");
        string errorText = ErrorStatus.ToLocalizedString();
        // The localized format receives the error text as {0} and the numeric status code as {1}.
        return string.Format(errorFormat, errorText, (int)ErrorStatus);
    }
}

public class ForwardDataLongMessageResponse
{
    public byte ProtocolType { get; set; }
    public ushort PayloadLength { get; set; }
    public byte[] Payload { get; set; } = null!;

    public override string ToString() =>
        $"ProtocolType={ProtocolType}, Length={PayloadLength}, Payload={BitConverter.ToString(Payload).Replace("-", "")}";
}
