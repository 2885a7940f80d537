namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite8b;

/// <summary>
/// A group write with one-byte element numbers:
/// <code>register id | format | count (1) | (index (1) | element's register bytes) x count</code>
/// </summary>
public class GroupWriteRegister8b<T> : RegisterAbstract where T : RegisterAbstract
{
    private readonly List<SingleGroupRequest8b<T>> _items;

    public GroupWriteRegister8b(List<SingleGroupRequest8b<T>> items, byte format)
    {
        _items = items;
        Format = format;
        RegisterId = items.FirstOrDefault()?.Value.RegisterId ?? 0;
    }

    public byte Format { get; }

    public override Memory<byte> ToBytes()
    {
        var bytes = new List<byte> { RegisterId, Format, (byte)_items.Count };
        foreach (var item in _items)
        {
            bytes.Add(item.Index);
            bytes.AddRange(item.Value.ToBytes().ToArray());
        }
        return bytes.ToArray();
    }
}
