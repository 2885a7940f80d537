using System.Buffers.Binary;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;

/// <summary>
/// Reads one register for several elements (meters, tasks, groups) in one CMD_R_REG:
/// <code>register id | format | count (2) | index (2) x count</code> (little-endian). The answer holds
/// the register id, the count (2) and the record length (2), then one record per index in request
/// order. Format is a byte the caller gives the unit with the group; it is passed on as is.
/// </summary>
public class GroupReadRegister : RegisterAbstract
{
    public const int AnswerHeaderSize = 5;
    private readonly ushort[] _indexes;

    public GroupReadRegister(IEnumerable<ushort> indexes) : this(null, indexes.ToArray()) { }

    public GroupReadRegister(RegisterAbstract? register, ushort[] indexes, byte format = 0)
    {
        RegisterId = register?.RegisterId ?? 0;
        _indexes = indexes;
        Format = format;
    }

    public byte Format { get; }

    public ushort[] GetRequestIndexes() => _indexes;

    public override Memory<byte> ToBytes() => GroupBytes([RegisterId], Format, _indexes);

    internal static byte[] GroupBytes(ReadOnlySpan<byte> head, byte format, ushort[] indexes)
    {
        var bytes = new byte[head.Length + 3 + 2 * indexes.Length];
        head.CopyTo(bytes);
        bytes[head.Length] = format;
        BinaryPrimitives.WriteUInt16LittleEndian(bytes.AsSpan(head.Length + 1), (ushort)indexes.Length);
        for (var i = 0; i < indexes.Length; i++)
            BinaryPrimitives.WriteUInt16LittleEndian(bytes.AsSpan(head.Length + 3 + 2 * i), indexes[i]);
        return bytes;
    }
}
