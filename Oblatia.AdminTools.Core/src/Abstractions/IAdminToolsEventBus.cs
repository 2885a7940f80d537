/*
 * Extends IEventBus with subscribe and emit methods limited to IAtEvent types; Subscribe returns
 * an IDisposable.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IAdminToolsEventBus : IEventBus
{
    IDisposable Subscribe<T>(EventHandler<T> eventHandler) 
        where T : IAtEvent;

    void Emit<T>(object sender, T @event) 
        where T : IAtEvent;
}
