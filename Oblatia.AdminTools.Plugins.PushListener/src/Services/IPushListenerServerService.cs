using Oblatia.AdminTools.Plugins.PushListener.Models;

namespace Oblatia.AdminTools.Plugins.PushListener.Services
{
    /// <summary>A push listener server of one network type: started and stopped by the status bar button.</summary>
    public interface IPushListenerServerService : IDisposable
    {
        PushListenerServerType ServerType { get; }

        PushListenerServerStatus Status { get; }

        Task StartAsync();

        Task<Task> StopAsync();
    }
}
