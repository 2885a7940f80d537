/*
 * An IDisposable that runs a given action on Dispose and then clears its Meta field.
 */
using System;

namespace Oblatia.AdminTools.Application.Shared.RX
{
    public sealed class Unsubscriber : IDisposable
    {
        private readonly Action _onDispose;

        public object? Meta;

        public Unsubscriber(Action onDispose, object? meta = default)
        {
            _onDispose = onDispose;
            Meta = meta;
        }

        public void Dispose()
        {
            // There is no guard, so each call to Dispose runs the action again.
            _onDispose();
            Meta = null;
        }
    }
}
