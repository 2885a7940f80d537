/*
 * Unordered set of timestamped values in which items that TimestampData counts as equal are stored
 * once.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public class TimestampSequence<T>
{
    public int Count => _sequence.Count;
    
    /// <summary>
    /// A HashSet keeps no order, so ToArray and AsIEnumerable do not return items sorted by time.
    /// </summary>
    private readonly HashSet<TimestampData<T>> _sequence = new(); 

    public void Add(TimestampData<T> data)
    {
        _sequence.Add(data);
    }

    public void Clear()
    {
        _sequence.Clear();
    }

    public TimestampData<T>[] ToArray()
    {
        return _sequence.ToArray();
    }

    public IEnumerable<TimestampData<T>> AsIEnumerable()
    {
        return _sequence.AsEnumerable();
    }

    public void AddRange(TimestampSequence<T> readed)
    {
        foreach (var item in readed.AsIEnumerable())
        {
            // Items already present are skipped silently, leaving Count unchanged.
            Add(item);
        }
    }
}
