using Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios.Abstractions;
using Oblatia.AdminTools.DataModel;
using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

/// <summary>
/// Runs a scenario job: its actions one after another along NextAction, in one context whose
/// results the job keeps. An action's error ends the scenario with that error, unless the action
/// continues on error; its error action runs first. Cancelling the job (or the context) stops it
/// between and inside actions.
/// </summary>
public static class ScenarioRunner
{
    public static async Task Run(ScenarioJob job, ILogger logger)
    {
        job.Start = DateTime.Now;
        job.Status = AtJobStatus.Running;
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(job.CancellationToken);
        var context = new ScenarioContext(job.Device, cts) { Logger = logger };
        job.Context = context;
        try
        {
            ActionResult? error = null;
            for (var action = job.StartAction; action != null; action = action.NextAction)
            {
                cts.Token.ThrowIfCancellationRequested();
                var result = await action.ExecuteAsync(context, cts.Token).ConfigureAwait(false);
                if (result.ResultCode == ResultCode.Ok)
                    continue;
                if (action is IContinueOnErrorHandler handler)
                {
                    if (handler.OnErrorAction != null)
                        await handler.OnErrorAction.ExecuteAsync(context, cts.Token).ConfigureAwait(false);
                    if (handler.ContinueOnError)
                        continue;
                }
                error = result;
                break;
            }

            if (error != null)
            {
                job.Exception = new InvalidOperationException(error.ErrorDescription);
                job.Status = AtJobStatus.Error;
            }
            else
            {
                job.Status = cts.IsCancellationRequested ? AtJobStatus.Cancelled : AtJobStatus.Complete;
            }
        }
        catch (OperationCanceledException) when (cts.IsCancellationRequested)
        {
            job.Status = AtJobStatus.Cancelled;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Scenario {Name} failed", job.Name);
            job.Exception = ex;
            job.Status = AtJobStatus.Error;
        }
        finally
        {
            job.Complete = DateTime.Now;
        }
    }
}
