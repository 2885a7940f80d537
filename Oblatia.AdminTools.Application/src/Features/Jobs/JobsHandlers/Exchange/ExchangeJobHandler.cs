using Oblatia.AdminTools.Application.Features.Devices.Net;
using Oblatia.AdminTools.Application.Shared;
using Oblatia.AdminTools.Application.Shared.Entities.Device;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Events;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;
using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Exchange;

/// <summary>
/// Schedules one job that exchanges the node on every device checked for the net mode, or, when
/// none is checked, on the selected device. Each device exchanges its own node with the node's
/// symbol; the result of each device is kept in the job's metadata and announced when it is done.
/// </summary>
public sealed class ExchangeJobHandler(
    IJobsService jobsService,
    NetModeStore netStore,
    IApplicationRootStateProvider rootState,
    ILocalizedStringsProvider strings,
    IAdminToolsEventBus eventBus,
    ILogger<ExchangeJobHandler> logger) : IExchangeJobHandler
{
    public void CreateExchangeJob(CreateExchangeJobRequest request)
    {
        // The devices are chosen when the job is scheduled, not when it runs.
        var devices = netStore.Net.Objects.SelectMany(x => x.NetDevices).Where(x => x.CheckedInNetMode).ToList();
        // The selected device is used only when no device is checked. With neither, the job runs
        // with no devices and ends without error.
        if (devices.Count == 0 && rootState.State.SelectedDevice is AtNetDevice selected)
            devices.Add(selected);
        var meta = new ExchangeJobMeta { Id = Guid.NewGuid(), Devices = devices };
        var job = new AtJob(() => strings["DEVICE_OPERATION_EXCHANGE"], (progress, cancellationToken) => Run(request, meta, progress, cancellationToken));
        jobsService.ScheduleJob(job);
    }

    private async Task Run(CreateExchangeJobRequest request, ExchangeJobMeta meta, UpdateProgressDelegate progress, CancellationToken cancellationToken)
    {
        // Devices of any other type are skipped without a result.
        foreach (var device in meta.Devices.OfType<AtNetDeviceImpl>())
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Tries the same node instance first, then falls back to a node with the same symbol
            // in this device's own tree. A device with neither is skipped and gets no result.
            var node = device.AllNodes.FirstOrDefault(x => ReferenceEquals(x, request.RootNode))
                ?? device.AllNodes.FirstOrDefault(x => x.Symbol == request.RootNode.Symbol);
            if (node is null)
                continue;
            ActionResult result;
            try
            {
                // Uses the device's own progress callback when the factory gives one, otherwise
                // the job's.
                result = await device.Exchange(request.Action, [node], request.ProgressUpdateDelegateFactory?.Invoke(device) ?? progress, cancellationToken);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                logger.LogError(ex, "Exchange with {Device} failed", device.Caption);
                result = ActionResult.FromError(ex.Message);
            }
            meta.Results[device] = result;
            eventBus.Emit(this, new DeviceExchangeComplete(device));
        }
        // The job fails only after every device has run. The message lists each failure, e.g. "A:
        // timeout; B: refused".
        var failed = meta.Results.Where(x => x.Value.ResultCode != ResultCode.Ok).ToList();
        if (failed.Count > 0)
            throw new InvalidOperationException(string.Join("; ", failed.Select(x => $"{x.Key.Caption}: {x.Value.ErrorDescription}")));
    }
}
