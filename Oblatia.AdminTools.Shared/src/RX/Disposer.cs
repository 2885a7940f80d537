/*
 * Turns an action into an IDisposable; each Dispose call runs the action again and then clears
 * Meta.
 */
namespace Oblatia.AdminTools.Shared.RX
{
    public sealed class Disposer : IDisposable
    {
        public Disposer(Action onDispose, object? meta = null)
        {
            _onDispose = onDispose;
            Meta = meta;
        }

        public void Dispose()
        {
            _onDispose();
            Meta = null;
        }

        public static Disposer Create(Action onDispose) => new Disposer(onDispose);

        public object? Meta;
        private Action _onDispose;
    }
}
