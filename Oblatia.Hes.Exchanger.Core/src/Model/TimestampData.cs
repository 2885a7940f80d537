/*
 * A value stamped with a time offset that equals another only when both timestamp and value match,
 * which lets it serve as a hash-set element.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public readonly struct TimestampData<T>: IEquatable<TimestampData<T>>
{
    public readonly DateTimeOffset Timestamp;
    public readonly T Value;
    
    public TimestampData(DateTimeOffset timestamp, T value)
    {
        Timestamp = timestamp;
        Value = value;
    }
    public override bool Equals(object obj)
    {
        if(obj is TimestampData<T>)
        {
            var o = (TimestampData<T>)obj;
            return Equals(o);
        }
        return false;
    }

    public bool Equals(TimestampData<T > other)
    {
        // DateTimeOffset equality compares the UTC instant, so 12:00+03:00 equals 09:00+00:00; the
        // value goes through its default comparer, which for Measurement applies the status rule,
        // so two otherwise identical entries with a bad status stay distinct.
        return Timestamp == other.Timestamp && EqualityComparer<T>.Default.Equals(Value, other.Value);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Timestamp, Value);
    }

    public static bool operator ==(TimestampData<T> left, TimestampData<T> right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(TimestampData<T> left, TimestampData<T> right)
    {
        return !(left == right);
    }
}
