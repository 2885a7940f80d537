/*
 * Sends the apply-changes configuration subcommand over the device session, logs a localized wait
 * message, then pauses fifteen seconds before reporting success.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Interfaces;
using Oblatia.AdminTools.Libs.CE805M.Properties;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using System;
using System.Threading.Tasks;
using SubCommands = Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Configuration.SubCommands;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration
{
    /// <summary>
    /// Обработчик команды принять конфигурацию счетчика
    /// </summary>
    [AtLibraryKey("APPLY_CONFIGURATION_CMD")]
    public class APPLY_CHANGES_CMD_HANDLER : ICommandHandler
    {
        /// <inheritdoc/>
        public APPLY_CHANGES_CMD_HANDLER()
        {
        }

        /// <inheritdoc/>
        public async Task<ActionResult> Handle(IDeviceSession session, Runtime runtime, System.Threading.CancellationToken cancellation)
        {
            // Awaited before logging, so an exception from Invoke skips the wait and the OK
            // result.
            await session.Invoke("ActionByConfiguration", SubCommands.ApplyChanges, cancellation);
            runtime.LogInfo(Main.GetString("WaitApplyChanges"));
            // Fixed 15000 ms pause; cancelling the token throws instead of returning OK.
            await Task.Delay(15000, cancellation);
            // Returned regardless of any answer, since the Invoke result is not inspected.
            return ActionResult.OK;
        }
    }
}
