using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.DataModel;

namespace DataModel.Tests;

public class AtJobTests
{
    [Fact]
    public async Task Run_reports_progress_and_ends_complete()
    {
        // The first lambda supplies the name; the second is the job body, given a progress
        // callback and a token.
        var job = new AtJob(() => "job", (progress, _) =>
        {
            progress(new RunningOperationData(40));
            return Task.CompletedTask;
        });

        await job.Run();

        Assert.Equal(AtJobStatus.Complete, job.Status);
        Assert.Equal(40, job.Progress);
        Assert.NotNull(job.Start);
        Assert.NotNull(job.Complete);
        Assert.Null(job.Exception);
    }

    [Fact]
    public async Task Run_keeps_the_exception_and_ends_in_error()
    {
        var job = new AtJob(() => "job", (_, _) => throw new TimeoutException());

        await job.Run();

        Assert.Equal(AtJobStatus.Error, job.Status);
        Assert.IsType<TimeoutException>(job.Exception);
    }

    [Fact]
    public async Task Cancel_stops_a_running_job_and_ends_cancelled()
    {
        // Cancel must come only once the body is running, so that the cancellation lands on the
        // pending delay.
        var started = new TaskCompletionSource();
        var job = new AtJob(() => "job", async (_, token) =>
        {
            started.SetResult();
            await Task.Delay(Timeout.Infinite, token);
        });

        var run = job.Run();
        await started.Task;
        job.Cancel();
        await run;

        Assert.True(job.IsCanceled);
        Assert.Equal(AtJobStatus.Cancelled, job.Status);
        // A cancelled job keeps no exception.
        Assert.Null(job.Exception);
    }

    [Fact]
    public void Progress_is_clamped_to_0_100_and_name_follows_its_provider()
    {
        var name = "first";
        var job = new AtJob(() => name);
        // 150 stores 100 and -5 stores 0.
        job.Progress = 150;
        Assert.Equal(100, job.Progress);
        job.Progress = -5;
        Assert.Equal(0, job.Progress);

        // Name reads its provider again only on UpdateName.
        name = "second";
        job.UpdateName();
        Assert.Equal("second", job.Name);
    }
}
