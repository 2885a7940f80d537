/*
 * Suppresses re-entrant runs through one static flag shared by all instances: Execute skips its
 * action while another Execute is still running, and the flag clears when the action ends or
 * Dispose is called.
 */
using System;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Util
{
    public class SingleExecutionScope : IDisposable
    {
        private static bool _isExecuted;

        public bool CanExecute => !_isExecuted;

        public static void Execute(Action action)
        {
            if (_isExecuted) return;
            _isExecuted = true;
            try
            {
                action();
            }
            finally
            {
                _isExecuted = false;
            }
        }

        public void Dispose()
        {
            _isExecuted = false;
        }
    }
}
