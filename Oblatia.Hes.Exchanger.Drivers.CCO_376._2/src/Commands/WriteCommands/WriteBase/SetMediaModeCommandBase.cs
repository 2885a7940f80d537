/*
 * Holds one MediaMode byte and sends it as the whole payload. Derived commands only set AFN and Fn
 * after this constructor has validated the value and set direction, role and channel.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands.WriteBase;

public abstract class SetMediaModeCommandBase : CcoSetCommand
{
    private readonly byte _mediaMode;

    protected SetMediaModeCommandBase(object mediaModeParam)
    {
        if (mediaModeParam == null)
            throw new ArgumentNullException(nameof(mediaModeParam));

        // Enum.IsDefined is passed a byte and the error message lists values through Cast<byte>,
        // so MediaMode must have byte as its underlying type. A value MediaMode does not define
        // raises ArgumentOutOfRangeException that lists the allowed values.
        byte modeValue = Convert.ToByte(mediaModeParam);
        if (!Enum.IsDefined(typeof(MediaMode), modeValue))
        {
            throw new ArgumentOutOfRangeException(
                nameof(mediaModeParam),
                $"Invalid media mode value: {modeValue}. Allowed values: {string.Join(", ", Enum.GetValues(typeof(MediaMode)).Cast<byte>())}");
        }

        _mediaMode = modeValue;

        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }

    protected override byte[] BuildPayload()
    {
        return new[] { _mediaMode };
    }
}
