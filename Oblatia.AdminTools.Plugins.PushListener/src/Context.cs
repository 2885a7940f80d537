/*
 * Holds a shell and a logger for the plugin; each starts with a default value until assigned.
 */
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace Oblatia.AdminTools.Plugins.PushListener
{
   internal class Context
    {
        internal IShell Shell { get; set; } = new NullShell();
        /// <summary>
        /// NullLogger discards every message, so logging calls do nothing until a real logger is
        /// set.
        /// </summary>
        internal ILogger Logger { get; set; } = NullLogger.Instance;
    }
}
