/*
 * Base for records compared by value. A subclass names itself as T and supplies IsSame for
 * equality and CompareRecordValue for ordering, and the equality, comparison and operator members
 * here all route to those two. Comparing against anything that is not a T throws instead of
 * returning an order.
 */
using System;

namespace Oblatia.Cloud.Functional
{
    public abstract class Record<T>: IEquatable<T>, IComparable<T>, IComparable where T: Record<T>
    {
        /// <summary>
        /// One shared instance for each closed record type T.
        /// </summary>
        public static readonly Empty<T> Empty = new Empty<T>();

        protected abstract int CompareRecordValue(T other);

        protected abstract bool IsSame(T other);

        public int CompareTo(T other)
        {
            if (other == null) throw new NotSupportedException("Records required that only records of same type compared");
            return CompareRecordValue(other);
        }
        
        public int CompareTo(object obj)
        {
            // A null obj also fails this pattern and throws.
            if (!(obj is T other)) throw new NotSupportedException("Records required that only records of same type compared");
            return CompareRecordValue(other);
        }

        public bool Equals(T other) => IsSame(other);
        
        /// <summary>
        /// Because b is typed Record&lt;T&gt;, these operators bind to Equals(object) and
        /// CompareTo(object). A non-T operand therefore gives false from Equals and then throws
        /// from CompareTo.
        /// </summary>
        public static bool operator >(Record<T> a, Record<T> b) => !a.Equals(b) && a.CompareTo(b) > 0;
        public static bool operator <(Record<T> a, Record<T> b) => !a.Equals(b) && a.CompareTo(b) < 0;

        public static bool operator >=(Record<T> a, Record<T> b) => a.Equals(b) || a.CompareTo(b) > 0;
        public static bool operator <=(Record<T> a, Record<T> b) => a.Equals(b) || a.CompareTo(b) < 0;
        
        /// <summary>
        /// Two nulls are equal through ReferenceEquals. A null left side with a non-null right
        /// gives false, and a null right side reaches Equals(object), which returns false.
        /// </summary>
        public static bool operator ==(Record<T> a, Record<T> b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        public static bool operator !=(Record<T> a, Record<T> b) => !(a == b);
        
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj is T record) return IsSame(record);

            return false;
        }
    }
}
