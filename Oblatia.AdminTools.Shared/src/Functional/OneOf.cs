/*
 * Holds a value of one of two reference types, with _index recording which slot of a two-element
 * array is filled. The public constructors and implicit conversions fill slot 0 for T1 and slot 1
 * for T2. AsT1 and AsT2 return the value or null, ToT1 and ToT2 throw when the other case is held,
 * and Match calls the delegate for the held case.
 */
namespace Oblatia.AdminTools.Shared.Functional
{
    public class OneOf<T1, T2> where T1 : class where T2 : class
    {
        private readonly int _index = -1;
        private readonly object?[] _values = new object?[2];

        private OneOf(object? value = null, int index = -1)
        {
            if (index >= 0 && index < _values.Length)
            {
                // Only one slot is written, so the other stays null and As returns null for it.
                _values[index] = value;
                _index = index;
            }
        }

        public OneOf(T1 value)
            : this(value, 0)
        { }

        public OneOf(T2 value)
            : this(value, 1)
        { }

        public T1? AsT1() => As<T1>(0);
        public T2? AsT2() => As<T2>(1);

        /// <summary>
        /// A null stored through the T1 constructor also throws here, since it cannot be told apart
        /// from the empty slot.
        /// </summary>
        public T1 ToT1() => As<T1>(0) ?? throw new InvalidOperationException();
        public T2 ToT2() => As<T2>(1) ?? throw new InvalidOperationException();

        /// <summary>
        /// Match the return type's reference.
        /// </summary>
        /// <typeparam name="T">Return type.</typeparam>
        /// <param name="onT1">Execution function.</param>
        /// <param name="onT2">Execution function.</param>
        /// <returns>T or null.</returns>
        /// <exception cref="InvalidOperationException"></exception>
        public T? Match<T>(Func<T1, T> onT1, Func<T2, T> onT2) where T : class
        {
            // Because Match goes through ToT1 and ToT2, a held null throws; a null delegate for
            // the held case makes the result null.
            return _index switch
            {
                0 => onT1?.Invoke(ToT1()),
                1 => onT2?.Invoke(ToT2()),
                _ => throw new InvalidOperationException()
            };
        }

        protected T? As<T>(int index) where T : class
        {
            if (index >= 0 && index < _values.Length)
                return _values[index] as T;

            return null;
        }

        public static implicit operator OneOf<T1, T2>(T1 t) => new OneOf<T1, T2>(t);
        public static implicit operator OneOf<T1, T2>(T2 t) => new OneOf<T1, T2>(t);
    }
}
