using System.Buffers.Binary;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;

/// <summary>
/// Writes one register for several elements in one CMD_W_REG:
/// <code>register id | format | count (2) | (index (2) | element's register bytes) x count</code>
/// The answer is the register id, the count (2) and a record length of 0.
/// </summary>
public class GroupWriteRegister<T> : RegisterAbstract where T : RegisterAbstract
{
    private readonly List<SingleGroupRequest<T>> _items;

    public GroupWriteRegister(List<SingleGroupRequest<T>> items, byte format)
    {
        _items = items;
        Format = format;
        RegisterId = items.FirstOrDefault()?.Value.RegisterId ?? 0;
    }

    public byte Format { get; }

    public override Memory<byte> ToBytes()
    {
        var bytes = new List<byte> { RegisterId, Format, 0, 0 };
        BinaryPrimitives.WriteUInt16LittleEndian(System.Runtime.InteropServices.CollectionsMarshal.AsSpan(bytes)[2..], (ushort)_items.Count);
        foreach (var item in _items)
        {
            bytes.Add((byte)item.Index);
            bytes.Add((byte)(item.Index >> 8));
            bytes.AddRange(item.Value.ToBytes().ToArray());
        }
        return bytes.ToArray();
    }
}
