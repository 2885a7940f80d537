/*
 * Decodes two task-configuration replies: a 32-bit flag set of collected logs, and a 14-byte
 * task-group record whose raw bytes are cast into enums and counters.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;

public class CEAR_COLLECTED_LOGS_ANSWER
{
    public CollectedLogsFlags Flags { get; }

    public CEAR_COLLECTED_LOGS_ANSWER(Memory<byte> bytes)
    {
        // The whole span is copied, but only the first 4 bytes are read in host order; fewer than
        // 4 bytes throws.
        Flags = (CollectedLogsFlags)BitConverter.ToUInt32(bytes.Span.ToArray());
    }
}

public class CEAR_TASKS_GR_ANSWER
{
    public TaskType TaskType { get; }
    public byte TaskPriority { get; }
    public ProfileType ProfileCollectionDataType { get; }
    public ushort ProfileCollectionDepth { get; }
    public TaskValueCollectionFlags Units { get; }
    public TimeUnit PeriodUnit { get; }
    public byte Period { get; }
    public TimeUnit StartDelayUnit { get; }
    public byte StartPause { get; }
    public TimeUnit ExecutionLimitUnit { get; }
    public byte ExecutionLimit { get; }
    public AccountingGroupFlags AccountingGroups { get; }

    public CEAR_TASKS_GR_ANSWER(Memory<byte> bytes)
    {
        // Layout is byte 0 type, byte 1 priority, bytes 2–3 profile type, bytes 4–5 depth, byte 6
        // value flags, then unit/value byte pairs for period (7–8), start delay (9–10) and
        // execution limit (11–12), and byte 13 accounting groups.
        var span = bytes.Span;
        TaskType = (TaskType)span[0];
        TaskPriority = span[1];
        ProfileCollectionDataType = (ProfileType)BitConverter.ToUInt16(span.Slice(2, 2));
        ProfileCollectionDepth = BitConverter.ToUInt16(span.Slice(4, 2));
        Units = (TaskValueCollectionFlags)span[6];
        PeriodUnit = (TimeUnit)span[7];
        Period = span[8];
        StartDelayUnit = (TimeUnit)span[9];
        StartPause = span[10];
        ExecutionLimitUnit = (TimeUnit)span[11];
        ExecutionLimit = span[12];
        AccountingGroups = (AccountingGroupFlags)span[13];
    }
}
