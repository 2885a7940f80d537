/*
 * Subscribes a handler to PropertyChanged and returns a Disposer that removes that same handler.
 */
using System.ComponentModel;

namespace Oblatia.AdminTools.Shared.RX
{
    public static class INotifyPropertyChangeEx
    {
        public static IDisposable SubscribeOnPropertyChanged(this INotifyPropertyChanged self, PropertyChangedEventHandler handler)
        {
            self.PropertyChanged += handler;

            return new Disposer(() => self.PropertyChanged -= handler);
        }
    }
}
