/*
 * Sends the MediaMode byte validated by SetMediaModeCommandBase as the downlink PLC command AFN 5,
 * Fn 24. The base constructor runs first, then AFN and Fn are set here.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands.WriteBase;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class SetMediaModeCommand : SetMediaModeCommandBase
{
    public SetMediaModeCommand(object mediaModeParam)
        : base(mediaModeParam)
    {
        AFN = 5;
        Fn = 24;
    }
}
