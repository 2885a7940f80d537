/*
 * Sends three timing values as a five-byte payload of the downlink PLC command AFN 5, Fn 21, after
 * range and consistency checks.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class SetReRegistrationTimeoutCommand : CcoSetCommand
{
    private readonly byte _applicationTimeout;
    private readonly ushort _heartbeatTimeout;
    private readonly ushort _broadcastPeriod;

    public SetReRegistrationTimeoutCommand(object timeoutsParam)
    {
        // Expects a JSON array of three numeric strings in the order application timeout,
        // heartbeat timeout, broadcast period, for example ["2","60","30"]. Convert throws
        // FormatException or OverflowException for text that is not a number in the target type's
        // range.
        if (timeoutsParam is not string json)
            throw new ArgumentException("Ожидался JSON-массив строк", nameof(timeoutsParam));

        string[] timeouts = JsonSerializer.Deserialize<string[]>(json)!;
        _applicationTimeout = Convert.ToByte(timeouts[0]);
        _heartbeatTimeout = Convert.ToUInt16(timeouts[1]);
        _broadcastPeriod = Convert.ToUInt16(timeouts[2]);

        if (_applicationTimeout > 24)
            throw new ArgumentOutOfRangeException(nameof(timeoutsParam), "Application timeout must be 0–24 hours");
        if (_heartbeatTimeout != 0 && (_heartbeatTimeout < 20 || _heartbeatTimeout > 1440))
            throw new ArgumentOutOfRangeException(nameof(timeoutsParam), "Heartbeat timeout must be 0 or 20–1440 minutes");
        // After the range checks, a non-zero heartbeat must be at least twice the broadcast
        // period: with broadcast 30, heartbeat 60 passes, 50 fails, and 0 skips the rule.
        if (_broadcastPeriod < 10 || _broadcastPeriod > 1440)
            throw new ArgumentOutOfRangeException(nameof(timeoutsParam), "Broadcast period must be 10–1440 minutes");

        // Enforce business rule: heartbeatTimeout must be >= broadcastPeriod*2 when non-zero
        if (_heartbeatTimeout != 0 && _heartbeatTimeout < (ushort)(_broadcastPeriod * 2))
            throw new ArgumentException("Heartbeat timeout must be at least broadcastPeriod*2 when enabled", nameof(timeoutsParam));

        AFN = 5;
        Fn = 21;
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }

    /// <summary>
    /// Layout is the application byte, then heartbeat and broadcast as low-high byte pairs, so
    /// ["2","60","30"] gives 02 3C 00 1E 00.
    /// </summary>
    protected override byte[] BuildPayload()
    {
        byte[] data = new byte[5];
        int n = 0;
        data[n++] = _applicationTimeout;
        data[n++] = (byte)(_heartbeatTimeout & 0xFF);
        data[n++] = (byte)(_heartbeatTimeout >> 8);
        data[n++] = (byte)(_broadcastPeriod & 0xFF);
        data[n++] = (byte)(_broadcastPeriod >> 8);
        return data;
    }
}
