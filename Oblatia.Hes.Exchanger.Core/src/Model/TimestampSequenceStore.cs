/*
 * Maps string keys to timestamp sequences; reading a missing key returns null instead of throwing,
 * while assigning replaces any existing sequence.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public class TimestampSequenceStore<TData>
{
    
    private readonly Dictionary<string, TimestampSequence<TData>> _store = new ();

    public TimestampSequence<TData> this[string key]
    {
        get {
            var has = _store.TryGetValue(key, out var existed);
            return !has ? null : existed;
        }
        set => _store[key] = value;
    }
    
    public void Clear()
    {
        _store.Clear();
    }
}
