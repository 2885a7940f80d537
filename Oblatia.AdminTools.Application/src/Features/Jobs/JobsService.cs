using System.Collections.ObjectModel;
using Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Application.Features.Jobs;

/// <summary>
/// Holds the jobs of the program and runs each one on the thread pool as soon as it is scheduled:
/// a scenario job through its chain of actions, any other job through its own operation. The task
/// ScheduleJob returns ends with the job.
/// </summary>
public sealed class JobsService : IJobsService
{
    private readonly ObservableCollection<AtJob> _jobs = [];
    private readonly ILogger<JobsService> _logger;

    public JobsService(ILogger<JobsService> logger)
    {
        _logger = logger;
        Jobs = new(_jobs);
    }

    public ReadOnlyObservableCollection<AtJob> Jobs { get; }

    public Task ScheduleJob(AtJob job)
    {
        lock (_jobs) _jobs.Add(job);
        job.Status = AtJobStatus.Scheduled;
        return Task.Run(() => job is ScenarioJob scenarioJob ? ScenarioRunner.Run(scenarioJob, _logger) : job.Run());
    }

    public void RemoveJob(AtJob job)
    {
        lock (_jobs) _jobs.Remove(job);
    }
}
