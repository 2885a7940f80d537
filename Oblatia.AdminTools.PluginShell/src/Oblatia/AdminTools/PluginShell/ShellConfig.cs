/*
 * Declares the host-side services the shell depends on: reporting exceptions, running long
 * operations, showing message windows and setting the status bar. ShellConfig is an immutable
 * bundle that carries those services into Shell, along with the app name and version, the
 * directories, logging and a storage-provider factory.
 */
using System;
using System.Threading.Tasks;
using Avalonia.Platform.Storage;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;
using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.PluginShell;

public interface IExceptionHandler
{
    void HandleException(Exception e);
}

public interface ILongRunningOperationManager
{
    public bool IsLongOperationRunning { get; }

    /// <summary>
    /// Shell returns these tasks unchanged, so callers await the manager's own task.
    /// </summary>
    Task Run(LongRunningOperationDelegate longRunningOperation);

    Task<T> Run<T>(LongRunningOperationDelegate<T> longRunningOperation);
}

public interface IMessageWindowProvider
{
    Task ShowMessage(string message, MessageType messageType);
}

public interface IStatusBarAccessor
{
    void SetMessage(string msg, MessageType messageType);
} 

sealed class ShellConfig
{
    /// <summary>
    /// Each argument is stored as given, with no null checks; the registration in Hosting fills all
    /// of them from the container.
    /// </summary>
    public ShellConfig(string appName, 
        string appVersion,
        IApplicationDirectories dirs,
        ILoggerFactory loggerFactory,
        Func<IStorageProvider> provider,
        IExceptionHandler exceptionHandler,
        ILongRunningOperationManager longRunningOperationManager,
        IStatusBarAccessor statusBarAccessor,
        IMessageWindowProvider messageWindowProvider)
    {
        AppVersion = appVersion;
        AppName = appName;
        AppDirs = dirs;
        LoggerFactory = loggerFactory;
        StorageProvider = provider;
        ExceptionHandler = exceptionHandler;
        LongRunningOperationManger = longRunningOperationManager;
        StatusBarAccessor = statusBarAccessor;
        MessageWindowProvider = messageWindowProvider;
    }

    public string AppVersion { get; }
    public string AppName { get; }
    public IApplicationDirectories AppDirs { get; }
    public ILoggerFactory LoggerFactory { get; }
    /// <summary>
    /// Held as a factory rather than an instance, so the provider is looked up each time Shell asks
    /// for it.
    /// </summary>
    public Func<IStorageProvider>? StorageProvider { get; }
    public IExceptionHandler ExceptionHandler { get; }
    public ILongRunningOperationManager LongRunningOperationManger { get; }
    public IStatusBarAccessor StatusBarAccessor { get; }
    public IMessageWindowProvider MessageWindowProvider { get; }
}
