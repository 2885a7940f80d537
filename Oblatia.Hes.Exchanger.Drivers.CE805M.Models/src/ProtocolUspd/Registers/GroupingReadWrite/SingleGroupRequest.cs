namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;

/// <summary>
/// One element of a group write: the element's index (e.g. a meter's number) and its value.
/// </summary>
public class SingleGroupRequest<T>(ushort index, T value) where T : RegisterAbstract
{
    public ushort Index { get; } = index;
    public T Value { get; } = value;
}
