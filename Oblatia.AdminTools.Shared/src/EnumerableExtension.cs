/*
 * Small helpers over sequences: eager iteration that hands back the source, sequential async
 * iteration with a cancellation check, an emptiness test, and a dictionary builder that keeps the
 * first value for a repeated key.
 */
namespace Oblatia.AdminTools.Shared
{
    public static class EnumerableExtension
    {
        public static IEnumerable<T> Iter<T>(this IEnumerable<T> self, Action<T> handler)
        {
            foreach (T item in self)
                handler(item);
            // The source is returned as is, so a lazy query passed in runs again when the caller
            // enumerates the result.
            return self;
        }

        public static async Task IterAsync<T>(this IEnumerable<T> self, Func<T, Task> handler, CancellationToken ct = default)
        {
            foreach (T item in self)
            {
                // Cancellation ends the loop quietly, without throwing; the token is not passed to
                // the handler, so an item already running is not interrupted.
                if (ct.IsCancellationRequested)
                    break;

                await handler(item);
            }
        }

        extension<T>(IEnumerable<T> self)
        {
            public bool IsEmpty => self.Any() == false;
        }

        public static Dictionary<TKey, TValue> ToDictionarySafe<T, TKey, TValue>(this IEnumerable<T> self, Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
            where TKey : notnull
        {
            var res = new Dictionary<TKey, TValue>();
            foreach (var item in self)
            {
                var key = keySelector(item);
                var value = valueSelector(item);
                // TryAdd keeps the first value: for keys a, b, a the result has two entries, and a
                // maps to its first value.
                res.TryAdd(key, value);
            }
            return res;
        }
    }
}
