/*
 * Contract for a command that runs against a device session and runtime, returning an ActionResult
 * asynchronously and accepting a cancellation token.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core.Abstractions;


namespace Oblatia.AdminTools.Libs.CE805M.Interfaces;

public interface ICommandHandler
{
    Task<ActionResult> Handle(IDeviceSession session, Runtime runtime, CancellationToken cancellation);
}
