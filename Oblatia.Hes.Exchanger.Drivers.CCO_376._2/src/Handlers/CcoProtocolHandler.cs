using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Constants;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.BaseResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Handlers;

/// <summary>
/// The CCO 376.2 frame layer: 0x68, the whole frame's length L (2 bytes, low first), the control
/// byte C (bit 7 direction, bit 6 initiating station, bits 0 to 5 the communication way), the user
/// data (R field, address field, AFN, DT1, DT2, data), the checksum CS (sum of C and the user data
/// mod 256) and 0x16. Each frame built takes the next message sequence number.
/// </summary>
public class CcoProtocolHandler
{
    private const int FrameOverhead = 6; // 0x68, L, L, C ... CS, 0x16
    private byte _sequenceNumber;

    public byte[] BuildFullFrame(CcoCommand command)
    {
        command.SequenceNumber = _sequenceNumber++;
        var userData = command.BuildCommand();
        var length = userData.Length + FrameOverhead;
        if (length > ushort.MaxValue)
            throw new ArgumentException(LocalizationHelper.Get("Error_FrameLength"));

        var frame = new byte[length];
        frame[0] = ProtocolConstants.Head;
        frame[1] = (byte)length;
        frame[2] = (byte)(length >> 8);
        frame[3] = (byte)((command.Direction == TransmissionDirection.Uplink ? 0x80 : 0)
                          | (command.StationRole == StationRole.Active ? 0x40 : 0)
                          | ((byte)command.CommunicationWay & 0x3F));
        userData.CopyTo(frame, 4);
        frame[^2] = Checksum(frame.AsSpan(3, length - 5));
        frame[^1] = ProtocolConstants.Tail;
        return frame;
    }

    /// <summary>
    /// Checks the frame (start, length, end, checksum, uplink direction) and hands the user data to
    /// the command; a malformed frame throws <see cref="InvalidDataException"/>.
    /// </summary>
    public CommandResponse ParseResponse(CcoCommand command, byte[] frame)
    {
        var data = command.ParseResponse(GetUserData(frame));
        return data is DenyResponse deny
            ? new CommandResponse { IsSuccess = false, Error = deny.ToString(), Data = deny }
            : new CommandResponse { IsSuccess = true, Data = data };
    }

    public static byte Checksum(ReadOnlySpan<byte> bytes)
    {
        byte sum = 0;
        foreach (var b in bytes)
            sum += b;
        return sum;
    }

    private static byte[] GetUserData(byte[] frame)
    {
        string? fault = null;
        if (frame == null || frame.Length < FrameOverhead || frame[0] != ProtocolConstants.Head)
            fault = "start";
        else if ((frame[1] | (frame[2] << 8)) != frame.Length)
            fault = "length";
        else if (frame[^1] != ProtocolConstants.Tail)
            fault = "end";
        else if (frame[^2] != Checksum(frame.AsSpan(3, frame.Length - 5)))
            fault = "checksum";
        else if ((frame[3] & 0x80) == 0)
            fault = "direction";
        if (fault != null)
            throw new InvalidDataException($"{LocalizationHelper.Get(LocalizationHelper.ErrorDeviceResponse)}: {fault}");
        return frame[4..^2];
    }
}
