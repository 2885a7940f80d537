using Oblatia.AdminTools.Application.Features.Devices.Net;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Requests;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Exchange;

/// <summary>
/// A page's own button asks for its command: as the window runs a command, the command is selected
/// and the node of its page is exchanged with Execute as a job; a command on no device's page is ignored.
/// </summary>
public sealed class RunCommandRequestHandler(NetModeStore netStore, IExchangeJobHandler exchangeJobHandler) : IHandler<RunCommandRequest>
{
    public Task Handle(RunCommandRequest request, CancellationToken cancellationToken)
    {
        var node = netStore.Net.Objects.SelectMany(x => x.NetDevices).SelectMany(x => x.AllNodes)
            .FirstOrDefault(x => x.PageObj?.Commands.Contains(request.Command) == true);
        if (node is null)
            return Task.CompletedTask;
        request.Command.State = AtCommandState.SelectedExecution;
        exchangeJobHandler.CreateExchangeJob(new CreateExchangeJobRequest(DeviceActionType.Execute, node, null));
        return Task.CompletedTask;
    }
}
