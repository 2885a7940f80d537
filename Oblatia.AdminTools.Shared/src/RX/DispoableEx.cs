/*
 * Combines a disposable with another disposable or with an action into a new Disposer that runs
 * both in a fixed order when disposed.
 */
namespace Oblatia.AdminTools.Shared.RX
{
    public static class DispoableEx
    {
        public static IDisposable DisposeAfter(this IDisposable self, IDisposable other)
        {
            // other is disposed first, then self; if the first call throws, the second is skipped.
            return new Disposer(() =>
            {
                other.Dispose();
                self.Dispose();
            });
        }

        public static IDisposable DisposeBefore(this IDisposable self, IDisposable other)
        {
            return new Disposer(() =>
            {
                self.Dispose();
                other.Dispose();
            });
        }

        /// <summary>
        /// action runs only after self.Dispose has returned.
        /// </summary>
        public static IDisposable AfterDispose(this IDisposable self, Action action)
        {
            return new Disposer(() =>
            {
                self.Dispose();
                action();
            });
        }

        public static IDisposable BeforeDispose(this IDisposable self, Action action)
        {
            return new Disposer(() =>
            {
                action();
                self.Dispose();
            });
        }
    }
}
