/*
 * Bounds-checked element access for read-only lists and arrays, plus an array IndexOf shortcut.
 */
namespace Oblatia.AdminTools.Shared
{
    public static class IListEx
    {
        public static T GetValueSafe<T>(this IReadOnlyList<T> list, int index, T onOutOfRangeValue = default)
        {
            // Negative or too-large indexes give the fallback: with three items, index 3 or -1
            // returns onOutOfRangeValue.
            if (index >= 0 && index < list.Count)
                return list[index];

            return onOutOfRangeValue;
        }

        public static T GetValueSafe<T>(this T[] self, int index, T onOutOfRangeValue = default)
        {
            if (index >= 0 && index < self.Length)
                return self[index];

            return onOutOfRangeValue;
        }

        public static int IndexOf<T>(this T[] self, T item)
        {
            // Returns -1 when no element equals item.
            return Array.IndexOf(self, item);
        }
    }
}
