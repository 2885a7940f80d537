using Oblatia.AdminTools.Plugins.PushListener.Models;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Plugins.PushListener.Services
{
    public static class PushListenerServerServiceFactory
    {
        /// <summary>
        /// Only Udp gives the UDP server; Tcp and any undefined value get the TCP server.
        /// </summary>
        public static IPushListenerServerService CreateServer(PushListenerServerType type, PushListenerServerInfo info, IShell shell, Runtime runtime)
            => type == PushListenerServerType.Udp
                ? new UdpPushListenerServerService(info, shell, runtime)
                : new TcpPushListenerServerService(info, shell, runtime);
    }
}
