/*
 * Pairs a parsed answer object of a reference type with the index of the device that returned it.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;

public class GroupAnswer<T>(uint indexDevice, T answer)
    where T : class
{
    public uint IndexDevice { get; } = indexDevice;
    public T Answer { get; } = answer;
}
