using System;
using System.Threading.Tasks;
using Avalonia.Platform.Storage;
using Microsoft.Extensions.Logging;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;

namespace Oblatia.AdminTools.PluginSDK.Abstractions
{
    /// <summary>
    /// What the host hands a plugin: the core, the ports of the main window and the host's services.
    /// </summary>
    public interface IShell
    {
        string AppName { get; }
        string Version { get; }
        IShellPorts Ports { get; }
        IAdminToolsCore Core { get; }
        IApplicationDirectories AppDirs { get; }
        ILoggerFactory LoggerFactory { get; }
        /// <summary>
        /// The plugin passes itself to get its store.
        /// </summary>
        IKeyValueStore GetKeyValueStore(PluginBase plugin);
        /// <summary>
        /// May return null, so callers check before using it.
        /// </summary>
        IStorageProvider? GetStorageProvider();
        /// <summary>
        /// The message type defaults to Information, as in SetStatusBarMessage.
        /// </summary>
        Task ShowMessageWindow(string message, MessageType messageType = MessageType.Information);
        void HandleException(Exception ex);
        Task RunLongRunningOperation(LongRunningOperationDelegate operation);
        /// <summary>
        /// The generic form hands back the delegate's result.
        /// </summary>
        Task<T> RunLongRunningOperation<T>(LongRunningOperationDelegate<T> operation);
        void SetStatusBarMessage(string msg, MessageType messageType = MessageType.Information);
    }
}
