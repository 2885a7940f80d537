namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite8b;

/// <summary>
/// One element of a group write whose elements are numbered by one byte (e.g. accounting groups).
/// </summary>
public class SingleGroupRequest8b<T>(byte index, T value) where T : RegisterAbstract
{
    public byte Index { get; } = index;
    public T Value { get; } = value;
}
