/*
 * Disposing invokes each action held in the private list, in list order.
 */
using System;
using System.Collections.Generic;

namespace Oblatia.AdminTools.PluginManager;

public class PluginContainer : IDisposable
{
    private List<Action> _disposeAction = new();
    
    public void Dispose()
    {
        foreach (var d in _disposeAction)
        {
            // If an action throws, the loop stops and later actions do not run.
            d.Invoke();
        }
    }
}
