using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Oblatia.AdminTools.Application.Features.Devices.Net;
using Oblatia.AdminTools.Application.Features.Jobs;
using Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;
using Oblatia.AdminTools.Application.Features.ScenarioWorkflow.Extensions;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Infrastructure;
using Oblatia.Hes.Exchanger.Core;

namespace Application.Tests;

public class InfrastructureTests
{
    /// <summary>
    /// Timeout for attempts expected to be refused, and the pause that lets a pending TryEnter
    /// start waiting before the holder frees the lock.
    /// </summary>
    private static readonly TimeSpan Short = TimeSpan.FromMilliseconds(60);

    [Fact]
    public async Task HeldLockIsRefusedUntilItsHolderFreesIt()
    {
        var synchronizer = new AdminToolsSynchronizer();
        var (entered, holder) = await synchronizer.TryEnter("COM1", TimeSpan.FromSeconds(10));
        Assert.True(entered);

        // A held key refuses other callers with (false, null) once the timeout passes. Locks are
        // per key, so COM2 is still free.
        Assert.Equal((false, null), await synchronizer.TryEnter("COM1", Short));
        Assert.True((await synchronizer.TryEnter("COM2", Short)).Item1);

        // Free with an id that is not the holder's leaves the lock held.
        await synchronizer.Free("COM1", Guid.NewGuid());
        Assert.False((await synchronizer.TryEnter("COM1", Short)).Item1);

        // A waiting TryEnter is granted once the holder frees the lock within its timeout, and it
        // gets a new holder id.
        var waiting = synchronizer.TryEnter("COM1", TimeSpan.FromSeconds(5));
        await Task.Delay(Short);
        await synchronizer.Free("COM1", holder!.Value);
        var (next, nextHolder) = await waiting;
        Assert.True(next);
        Assert.NotEqual(holder, nextHolder);
    }

    [Fact]
    public async Task LockNotUpdatedWithinItsTimeoutIsTakenOver()
    {
        var synchronizer = new AdminToolsSynchronizer();
        var (_, holder) = await synchronizer.TryEnter("COM1", TimeSpan.FromSeconds(1));
        // An update every 400 ms keeps a 1 s lock held for 1200 ms in all, past its timeout.
        // TimeSpan.Zero tries once without waiting.
        for (var i = 0; i < 3; i++)
        {
            await Task.Delay(400);
            Assert.True(await synchronizer.Update("COM1", holder!.Value));
            Assert.False((await synchronizer.TryEnter("COM1", TimeSpan.Zero)).Item1);
        }

        // 1500 ms without an update exceeds the 1 s timeout, so another caller takes the lock and
        // the old holder's Update returns false.
        await Task.Delay(1500);
        var (taken, newHolder) = await synchronizer.TryEnter("COM1", TimeSpan.Zero);
        Assert.True(taken);
        Assert.False(await synchronizer.Update("COM1", holder!.Value));
        Assert.True(await synchronizer.Update("COM1", newHolder!.Value));
    }

    [Fact]
    public void RuntimeLogsEveryLevel()
    {
        using var dirs = new TestDirs();
        var runtime = new AdminToolsRuntime(NullLogger<AdminToolsRuntime>.Instance, new AdminToolsSynchronizer(), dirs);
        // There is no assertion: the test fails only if LogMessage throws for some CeLogLevel
        // value.
        foreach (var level in Enum.GetValues<CeLogLevel>())
            runtime.LogMessage(level, "message");
    }
}

public class ScenarioRunTests
{
    /// <summary>
    /// The $$ raw string keeps the class's single braces literal; only {{body}} is interpolated,
    /// into ExecuteAsync.
    /// </summary>
    private static CSharpScriptAction Script(string body) => new($$"""
        public class S : IScript
        {
            public string Name => "S";
            public IReadOnlyDictionary<string, ParameterDefinition> Parameters { get; } = new Dictionary<string, ParameterDefinition>();
            public IReadOnlyDictionary<string, ActionSlot> ActionSlots { get; } = new Dictionary<string, ActionSlot>();
            public async Task<ActionResult> ExecuteAsync(ScenarioContext context, IReadOnlyDictionary<string, object> parameters,
                IReadOnlyDictionary<string, ActionBase> actions, ScriptHostInfo host, System.Threading.CancellationToken cancellationToken)
            {
                {{body}}
            }
        }
        new S()
        """);

    [Fact]
    public async Task FailingActionEndsScenarioWithItsError()
    {
        var jobs = new JobsService(NullLogger<JobsService>.Instance);
        var next = new StubAction();
        // An error result stops the scenario: the job ends in Error with that text as its
        // exception message, and the next action never runs.
        var failing = Script("""await Task.Yield(); return ActionResult.FromError("meter did not answer");""");
        failing.AddNextAction(next);
        var job = new ScenarioJob(null!, failing, () => "failing");

        await jobs.ScheduleJob(job);

        Assert.Equal(AtJobStatus.Error, job.Status);
        Assert.Equal("meter did not answer", job.Exception!.Message);
        Assert.Equal(0, next.ExecutionCount);
    }

    [Fact]
    public async Task CancelledJobStopsInsideItsAction()
    {
        var jobs = new JobsService(NullLogger<JobsService>.Instance);
        var next = new StubAction();
        // The script waits until its cancellation token fires, so only cancellation can end this
        // job.
        var waiting = Script("""await Task.Delay(System.Threading.Timeout.Infinite, cancellationToken); return ActionResult.None;""");
        waiting.AddNextAction(next);
        var job = new ScenarioJob(null!, waiting, () => "waiting");
        await waiting.GetDescriptorAsync();

        var run = jobs.ScheduleJob(job);
        await CoreHost.Until(() => job.Status == AtJobStatus.Running);
        // The pause lets the run reach the script's wait, so Cancel lands inside the action.
        await Task.Delay(50);
        job.Cancel();
        // This bounds the test if cancellation does not end the run.
        await run.WaitAsync(TimeSpan.FromSeconds(5));

        Assert.Equal(AtJobStatus.Cancelled, job.Status);
        Assert.Equal(0, next.ExecutionCount);
    }
}

public class StorageRulesTests
{
    [Fact]
    public async Task DeletingScriptRenumbersScenarioAndRefreshesItsHash()
    {
        using var dirs = new TestDirs();
        await using var host = await CoreHost.Start(dirs);
        var factory = host.Services.GetRequiredService<IAdminToolsStorageFactory>();
        var scripts = Enumerable.Range(1, 3).Select(i => new Script { Name = $"s{i}", Content = $"// step {i}" }).ToArray();
        var scenario = new Scenario { Name = "three steps" };
        using (var storage = factory.CreateAdminToolsStorage())
        {
            storage.Scripts.AddRange(scripts);
            storage.ScriptScenarios.Add(scenario);
            // Sequences start at 1 and follow the script order, and the hash is fed the same
            // (HashContent, sequence) pairs.
            storage.ScriptsInScenarios.AddRange(scripts.Select((x, i) => new ScriptInScenario(scenario.Id, x.Id, i + 1)));
            scenario.RefreshHash(scripts.Select((x, i) => (x.HashContent, i + 1)));
            await storage.SaveChangesAsync();
        }
        var hashOfThree = scenario.Hash;

        using (var storage = factory.CreateAdminToolsStorage())
        {
            // Deleting the middle script has to close the gap: the remaining links become 1 and 2,
            // and the stored hash is recomputed.
            storage.Scripts.Delete(storage.Scripts.Values.First(x => x.Id == scripts[1].Id));
            await storage.SaveChangesAsync();
        }

        // This scenario has another name yet must match the stored hash, so the hash does not
        // depend on Name.
        var expected = new Scenario { Name = "first and last" };
        expected.RefreshHash([(scripts[0].HashContent, 1), (scripts[2].HashContent, 2)]);
        // These are the same scripts in reverse order, and their hash must differ, so the hash
        // depends on sequence.
        var swapped = new Scenario { Name = "last and first" };
        swapped.RefreshHash([(scripts[2].HashContent, 1), (scripts[0].HashContent, 2)]);
        using (var storage = factory.CreateAdminToolsStorage())
        {
            var links = storage.ScriptsInScenarios.Values.Where(x => x.ScenarioId == scenario.Id).OrderBy(x => x.Sequence).ToList();
            Assert.Equal([(scripts[0].Id, 1), (scripts[2].Id, 2)], links.Select(x => (x.ScriptId, x.Sequence)));
            var stored = storage.ScriptScenarios.Values.First(x => x.Id == scenario.Id);
            Assert.Equal(expected.Hash, stored.Hash);
            Assert.NotEqual(hashOfThree, stored.Hash);
            Assert.NotEqual(swapped.Hash, stored.Hash);
        }
    }

    [Fact]
    public async Task ChannelSettingsDropInvalidSavedValuesAndTakeEditedOnes()
    {
        using var dirs = new TestDirs();
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.TCP", "CHANNELS");
        // Port 0 lets the OS pick a free port for the channel to connect to.
        using var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        await using var host = await CoreHost.Start(dirs);
        // Port "0" is not kept and is stored as 5205, and the unknown key is dropped.
        var saved = JsonSerializer.Serialize(new Dictionary<string, string>
        {
            ["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1",
            ["CHAN_TYPE_TCP_OP_IP_PORT"] = "0",
            ["NO_SUCH_SETTING"] = "x",
        });

        var channel = await host.Core.Send<AddNetChannelRequest, AtNetCommChannel>(new AddNetChannelRequest("CHAN_TYPE_TCP", saved));

        using (var storage = host.Services.GetRequiredService<IAdminToolsStorageFactory>().CreateAdminToolsStorage())
        {
            var stored = JsonSerializer.Deserialize<Dictionary<string, string>>(storage.Settings.Values.Single().Settings)!;
            Assert.Equal("127.0.0.1", stored["CHAN_TYPE_TCP_OP_IP_ADDRESS"]);
            Assert.Equal("5205", stored["CHAN_TYPE_TCP_OP_IP_PORT"]);
            Assert.False(stored.ContainsKey("NO_SUCH_SETTING"));
        }

        // OpenChannel connects to the edited editor value, not the stored one.
        var portEditor = channel.Data!.SettingsPages.SelectMany(x => x.Groups).SelectMany(x => x.Parameters)
            .Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_PORT").Values[0];
        Assert.Equal(5205L, Convert.ToInt64(portEditor.Value));
        portEditor.Value = port;
        // Accept starts before OpenChannel so the connection is caught, and the 5 s wait bounds
        // the test.
        var accepted = listener.AcceptTcpClientAsync();
        await host.Core.OpenChannel(channel);
        using var client = await accepted.WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Equal(ConnectionStates.Connected, channel.ConnectionState);
        await host.Core.CloseChannel(channel);
    }
}
