/*
 * Dispatches commands to handler objects found by reflection. At construction, each
 * ICommandHandler type in this assembly that carries an AtLibraryKeyAttribute is instantiated once
 * and stored under the attribute value. Handle then routes a command by its Symbol.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Interfaces;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CE805M;

internal class CommandsManager
{
    private Dictionary<string, ICommandHandler> _handlers = [];

    public CommandsManager()
    {
        foreach (var type in typeof(CommandsManager).Assembly.GetTypes().Where(x => x.IsAssignableTo(typeof(ICommandHandler))))
        {
            var commandAttribute = type.GetCustomAttribute<AtLibraryKeyAttribute>();
            if (commandAttribute != null)
            {
                var symbol = commandAttribute.Value;
                // Activator.CreateInstance needs a parameterless constructor; when two types share
                // a key, the one enumerated last replaces the earlier one.
                if (Activator.CreateInstance(type) is ICommandHandler instance)
                {
                    _handlers[symbol] = instance;
                }
            }
        }
    }

    public Task<ActionResult> Handle(AtCommand cmd, IDeviceSession session, Runtime runtime, CancellationToken ct)
    {
        // An unknown symbol throws ArgumentException rather than returning a failed result.
        if (!_handlers.TryGetValue(cmd.Symbol, out var handler))
        {
            throw new ArgumentException("Command not supported");
        }
        return handler.Handle(session, runtime, ct);
    }
}
