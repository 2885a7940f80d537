/*
 * Decodes relay replies: a control echo, a single relay state with its read time, packed per-meter
 * states in 2-bit and 4-bit widths, per-meter command results, and an extended result that carries
 * energy readings. The multi-meter replies begin with a first-meter index and a meter count, each
 * read as a ushort through BitConverter in host byte order. The count then drives a loop over the
 * packed payload that follows at byte 4.
 */
using System.Collections;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;

public class CEAC_RELAY_CONTROL_ANSWER
{
    public CeaRelayAction Action { get; }
    public byte ActionPriority { get; }
    private BitArray SCIFlags { get; }

    public CEAC_RELAY_CONTROL_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        Action = (CeaRelayAction)span[0];
        ActionPriority = span[1];
        // Bytes 2–5 are not read; everything from byte 6 to the end becomes the bit set, with bit
        // 0 as the lowest bit of byte 6.
        SCIFlags = new BitArray(span[6..].ToArray());
    }
}

/// <summary>
/// The load-relay decoder below always supplies a presence value; the property is nullable only by
/// its type.
/// </summary>
public class RelayStateAndPresence(RelayState relayState, LoadRelayPresence? loadRelayPresence)
{
    public RelayState RelayState { get; } = relayState;
    public LoadRelayPresence? LoadRelayPresence { get; } = loadRelayPresence;
}

public class CEAC_R_MWDI_RELAY_ST_EX_ANSWER
{
    public RelayState RelayState { get; }
    public DateTime StateReadTimeStamp { get; }

    public CEAC_R_MWDI_RELAY_ST_EX_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        RelayState = (RelayState)span[0];
        // The timestamp begins at byte 1, right after the state byte.
        StateReadTimeStamp = UspdTypeConverter.GetDT32Date(span[1..], TimeSpan.Zero);
    }
}

public class CEAC_R_MWDI_RELAY_ST_FORMAT_2_ANSWER_LOAD
{
    public ushort FirstMeterIndex { get; }
    public ushort MetersCount { get; }
    public IEnumerable<RelayStateAndPresence> RelayStates { get; }

    public CEAC_R_MWDI_RELAY_ST_FORMAT_2_ANSWER_LOAD(Memory<byte> bytes)
    {
        var span = bytes.Span;
        FirstMeterIndex = BitConverter.ToUInt16(span.Slice(0, 2).ToArray());
        MetersCount = BitConverter.ToUInt16(span.Slice(2, 2).ToArray());
        RelayStates = parseRelayStates(span[4..], MetersCount);
    }

    /// <summary>
    /// Each meter takes 4 bits, two meters per byte with the low nibble first: bits 0–1 hold the
    /// state and bits 2–3 the presence. For example, byte 0x96 yields state 2 and presence 1 for
    /// the first meter and state 1 and presence 2 for the second. A zero count returns an empty
    /// list, and the buffer must hold count×4/8 bytes, rounded up.
    /// </summary>
    private IEnumerable<RelayStateAndPresence> parseRelayStates(Span<byte> bytes, ushort metersCount)
    {
        var answer = new List<RelayStateAndPresence>();
        const ushort oneChange = 4;
        for (var offset = 0; offset < metersCount * oneChange; offset += oneChange)
        {
            // offset is a bit position, so offset/8 selects the byte and offset%8 is the shift
            // within it.
            var bits = bytes[offset / 8] >> offset % 8;
            answer.Add(new RelayStateAndPresence((RelayState)(byte)((bits & 0x3) >> 0),
                (LoadRelayPresence)(byte)((bits & 0xC) >> 2)));
        }

        return answer;
    }
}

public class CEAC_R_MWDI_RELAY_ST_FORMAT_2_ANSWER_SIGNAL
{
    public ushort FirstMeterIndex { get; }
    public ushort MetersCount { get; }
    public IEnumerable<RelayState> RelayStates { get; }

    public CEAC_R_MWDI_RELAY_ST_FORMAT_2_ANSWER_SIGNAL(Memory<byte> bytes)
    {
        var span = bytes.Span;
        FirstMeterIndex = BitConverter.ToUInt16(span.Slice(0, 2).ToArray());
        MetersCount = BitConverter.ToUInt16(span.Slice(2, 2).ToArray());
        RelayStates = parseRelayStates(span[4..], MetersCount);
    }

    /// <summary>
    /// Each meter takes 2 bits, four per byte with the lowest bits first; for example, the sixth
    /// meter has bit offset 10, so byte 1 is shifted right by 2 and masked with 0x3.
    /// </summary>
    private IEnumerable<RelayState> parseRelayStates(Span<byte> bytes, ushort metersCount)
    {
        var answer = new List<RelayState>();
        const ushort oneChange = 2;
        for (var offset = 0; offset < metersCount * oneChange; offset += oneChange)
        {
            var bits = bytes[offset / 8] >> offset % 8;
            answer.Add((RelayState)(byte)((bits & 0x3) >> 0));
        }

        return answer;
    }
}

public class CEAC_R_RELAY_CTRL_RES_ANSWER
{
    public ushort FirstMeterIndex { get; }
    public ushort MetersCount { get; }
    public IEnumerable<CommandExecution> CommandExecutions { get; }

    public CEAC_R_RELAY_CTRL_RES_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        FirstMeterIndex = BitConverter.ToUInt16(span.Slice(0, 2).ToArray());
        MetersCount = BitConverter.ToUInt16(span.Slice(2, 2).ToArray());
        const byte timestampSize = 4;
        const byte commandTimestampSize = 1;

        // Each meter record is 5 bytes: a 4-byte DT32 timestamp followed by a result code.
        const byte commandSize = timestampSize + commandTimestampSize;
        // Slicing the full expected length up front throws if the buffer holds fewer than count×5
        // bytes after the header.
        var commands = bytes.Slice(4, MetersCount * commandSize).Span;
        var answer = new List<CommandExecution>();
        for (var offset = 0; offset < MetersCount * commandSize; offset += commandSize)
        {
            // The length argument simplifies to 4; for the third meter, offset 10 reads the
            // timestamp from bytes 10–13 of the records and the code from byte 14.
            var time = UspdTypeConverter.GetDT32Date(commands.Slice(offset, offset + timestampSize - offset),
                TimeSpan.Zero);
            var execCode = commands[offset + timestampSize];
            var item = new CommandExecution(time, (CommandExecutionResult)execCode);
            answer.Add(item);
        }

        CommandExecutions = answer;
    }
}

/// <summary>
/// Holds one meter's command result; the time is whatever the DT32 decoder produced with a zero
/// offset.
/// </summary>
public struct CommandExecution(DateTime executionTime, CommandExecutionResult executionResult)
{
    public DateTime ExecutionLocalTime { get; } = executionTime;
    public CommandExecutionResult ExecutionResult { get; } = executionResult;
}

public class CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER
{
    public CommandExecutionResult CommandExecutionResult { get; }
    public DateTime CommandExecutionTimestamp { get; }
    public double TotalActiveConsumedEnergyAfterCommandExecution { get; }
    public double ActiveConsumedPowerAfterCommandExecution { get; }

    public CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        // Layout is bytes 0–3 timestamp, byte 4 result code, bytes 5–12 energy as a host-order
        // double, and a second double from byte 13, so at least 21 bytes are required.
        CommandExecutionTimestamp = UspdTypeConverter.GetDT32Date(span.Slice(0, 4), TimeSpan.Zero);
        CommandExecutionResult = (CommandExecutionResult)span[4];
        TotalActiveConsumedEnergyAfterCommandExecution = BitConverter.ToDouble(span.Slice(5, 8));
        ActiveConsumedPowerAfterCommandExecution = BitConverter.ToDouble(span[13..]);
    }
}
