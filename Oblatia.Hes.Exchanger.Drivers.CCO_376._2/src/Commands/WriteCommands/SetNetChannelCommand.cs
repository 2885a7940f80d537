/*
 * Reuses the MediaMode validation and one-byte payload of SetMediaModeCommandBase but sends them
 * under AFN 0xF0, Fn 37. The accepted values are exactly those defined by MediaMode.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands.WriteBase;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class SetNetChannelCommand : SetMediaModeCommandBase
{
    public SetNetChannelCommand(object mediaModeParam)
        : base(mediaModeParam)
    {
        // Override AFN/FN for network channel command
        AFN = 0xF0;
        Fn = 37;
    }
}
