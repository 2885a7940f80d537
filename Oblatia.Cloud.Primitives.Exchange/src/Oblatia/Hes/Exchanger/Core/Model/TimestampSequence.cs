/*
 * Pairs values with timestamps and collects those pairs in a set. A pair equal to one already
 * present (same timestamp and equal value) is dropped, while pairs that differ in either are kept.
 */
using System.Diagnostics.CodeAnalysis;

namespace Oblatia.Hes.Exchanger.Core.Model
{
    public readonly struct TimestampData<T>(DateTimeOffset timestamp, T value) : IEquatable<TimestampData<T>>
    {
        public readonly DateTimeOffset Timestamp = timestamp;
        public readonly T Value = value;

        public override bool Equals([NotNullWhen(true)] object? obj) => obj is TimestampData<T> other && Equals(other);
        /// <summary>
        /// T's default comparer decides value equality, so for Measurement two pairs with a status
        /// other than VS_DATAOK_TIMEOK never match and each is kept.
        /// </summary>
        public bool Equals(TimestampData<T> other) => Timestamp.Equals(other.Timestamp) && EqualityComparer<T>.Default.Equals(Value, other.Value);
        public override int GetHashCode() => HashCode.Combine(Timestamp, Value);
        public static bool operator ==(TimestampData<T> left, TimestampData<T> right) => left.Equals(right);
        public static bool operator !=(TimestampData<T> left, TimestampData<T> right) => !(left == right);
    }

    public class TimestampSequence<T> : IEnumerable<TimestampData<T>>
    {
        public int Count => _sequence.Count;

        // Enumerable so that callers can fill a sequence with a collection initializer.
        public IEnumerator<TimestampData<T>> GetEnumerator() => _sequence.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public void Add(TimestampData<T> data) =>
            _sequence.Add(data);

        public void Clear() => _sequence.Clear();

        public TimestampData<T>[] ToArray() => _sequence.ToArray();

        public IEnumerable<TimestampData<T>> AsIEnumerable() => _sequence.AsEnumerable();

        /// <summary>
        /// Both overloads go through Add, so duplicates are skipped: merging {t1: 5, t2: 6} into a
        /// sequence holding {t1: 5} leaves two items.
        /// </summary>
        public void AddRange(TimestampSequence<T> readed)
        {
            foreach (var item in readed.AsIEnumerable())
            {
                Add(item);
            }
        }

        public void AddRange(IEnumerable<TimestampData<T>> readed)
        {
            foreach (var item in readed)
            {
                Add(item);
            }
        }

        /// <summary>
        /// The set is the only storage; enumeration and ToArray give its items in set order, which
        /// need not be insertion order.
        /// </summary>
        private readonly HashSet<TimestampData<T>> _sequence = [];

    }
}
