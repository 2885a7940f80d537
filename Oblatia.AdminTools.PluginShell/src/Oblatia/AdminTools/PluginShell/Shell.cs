/*
 * Implements the IShell facade that plugins call. The app details, ports and core arrive through
 * the constructor, and the remaining operations forward to the host services held in ShellConfig.
 */
using System;
using System.Threading.Tasks;
using Avalonia.Platform.Storage;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.AdminTools.PluginSDK.Abstractions.Ports;

namespace Oblatia.AdminTools.PluginShell;

sealed class Shell : IShell
{
    private readonly ShellConfig _config;

    /// <summary>
    /// IAdminToolsCore comes from the container directly rather than through ShellConfig, so it
    /// must be registered alongside the shell services.
    /// </summary>
    public Shell(ShellConfig config, IAdminToolsCore core, IShellPorts ports)
    {
        _config = config;
        AppName = _config.AppName;
        Version = _config.AppVersion;
        Ports = ports;
        Core = core;
        AppDirs = _config.AppDirs;
        LoggerFactory = _config.LoggerFactory;
    }

    public string AppName { get; }
    public string Version { get; }
    public IShellPorts Ports { get; }
    public IAdminToolsCore Core { get; }
    public IApplicationDirectories AppDirs { get; }
    public Microsoft.Extensions.Logging.ILoggerFactory LoggerFactory { get; }
    
    /// <summary>
    /// Each plugin gets the store keyed by its Symbol, so two plugins with the same Symbol share
    /// one store.
    /// </summary>
    public IKeyValueStore GetKeyValueStore(PluginBase plugin) => Core.GetStore(plugin.Symbol);

    /// <summary>
    /// Calls the factory on every request and returns null when no factory was supplied.
    /// </summary>
    public IStorageProvider? GetStorageProvider() => _config.StorageProvider?.Invoke();

    public Task ShowMessageWindow(string message, MessageType messageType = MessageType.Information)
        => _config.MessageWindowProvider.ShowMessage(message, messageType);

    public void HandleException(Exception ex)
    {
        // When no handler is set, nothing happens.
        _config.ExceptionHandler?.HandleException(ex);
    }

    /// <summary>
    /// Needs a manager in ShellConfig; without one it throws instead of running the operation, and
    /// the generic overload below follows the same rule.
    /// </summary>
    public Task RunLongRunningOperation(LongRunningOperationDelegate operation)
    {
        var manager = _config.LongRunningOperationManger;
        if (manager != null)
            return manager.Run(operation);
        throw new Exception("Shell not support long running operation for now");
    }
    
    public Task<T> RunLongRunningOperation<T>(LongRunningOperationDelegate<T> operation)
    {
        var manager = _config.LongRunningOperationManger;
        if (manager != null)
           return manager.Run(operation);
        throw new Exception("Shell not support long running operation for now");
    }
    
    public void SetStatusBarMessage(string msg, MessageType messageType = MessageType.Information)
    {
        _config.StatusBarAccessor.SetMessage(msg, messageType);
    }
}
