using System.Collections.ObjectModel;
using AdminTools.Common;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;
using Oblatia.AdminTools.Application.Features.Scenarios.Abstraction;
using Oblatia.AdminTools.Application.Features.Scenarios.Commands;
using Oblatia.AdminTools.Application.Features.Scenarios.Queries;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.PluginShell;

namespace AdminTools.ViewModels;

/// <summary>
/// The stored scenarios: added as a C# script, imported from and exported to files, deleted, and run
/// as a job on the device chosen in the net; the last run's outcome and results are shown.
/// </summary>
public partial class ScenariosViewModel(IAdminToolsCore core, IScenarioExchange exchange, IExceptionHandler errors,
    Func<IStorageProvider> storage) : ObservableObject
{
    /// <summary>
    /// The initial text of the script box. The script ends with an instance of its class as its
    /// last expression.
    /// </summary>
    public const string ScriptTemplate = """
        using System.Threading;

        public class Hello : IScript
        {
            public string Name => "Hello";
            public IReadOnlyDictionary<string, ParameterDefinition> Parameters { get; } = new Dictionary<string, ParameterDefinition>();
            public IReadOnlyDictionary<string, ActionSlot> ActionSlots { get; } = new Dictionary<string, ActionSlot>();

            public Task<ActionResult> ExecuteAsync(ScenarioContext context, IReadOnlyDictionary<string, object> parameters,
                IReadOnlyDictionary<string, ActionBase> actions, ScriptHostInfo host, CancellationToken cancellationToken)
            {
                context.TryAddResult(host.Id, $"Hello, {context.Device?.Caption ?? "no device"}: {6 * 7}");
                return Task.FromResult(ActionResult.OK);
            }
        }

        new Hello()
        """;

    public ObservableCollection<ScenarioResponse> Scenarios { get; } = [];

    [ObservableProperty]
    private ScenarioResponse? _selected;

    [ObservableProperty]
    private string _newName = "";

    [ObservableProperty]
    private string _newScript = ScriptTemplate;

    [ObservableProperty]
    private string _result = "";

    /// <summary>
    /// Set by the owner; until then a run gets no device.
    /// </summary>
    public Func<AtNetDevice?> DeviceProvider { get; set; } = () => null;

    public async Task Load()
    {
        // A null result clears the list.
        var list = (await core.List<ScenarioResponse>()).Result ?? [];
        Scenarios.Clear();
        foreach (var s in list) Scenarios.Add(s);
    }

    [RelayCommand]
    public async Task Add()
    {
        // A blank name becomes the list's caption with the next count; with 3 scenarios listed
        // this gives "… 4". A name can repeat after a delete.
        var name = string.IsNullOrWhiteSpace(NewName) ? $"{Strings.Scenarios} {Scenarios.Count + 1}" : NewName;
        await Try(async () =>
        {
            // NewName and NewScript stay as they are after adding.
            var added = await core.Add<ScenarioResponse, AddScenarioRequest>(new AddScenarioRequest(name, new CSharpScriptAction(NewScript)));
            if (added.Result is { } scenario)
            {
                Scenarios.Add(scenario);
                Selected = scenario;
            }
        });
    }

    [RelayCommand]
    private async Task Delete()
    {
        if (Selected is not { } scenario) return;
        await Try(async () =>
        {
            // The entry leaves the list only when the core reports success.
            if ((await core.Delete(new DeleteScenarioRequest(scenario.Id))).Success)
                Scenarios.Remove(scenario);
        });
    }

    /// <summary>
    /// Runs the scenario's chain of actions as a job; the result lists the job's outcome and what
    /// each action recorded.
    /// </summary>
    [RelayCommand]
    public async Task Run()
    {
        if (Selected?.RootAction is not { } root) return;
        // Kept so the job's name keeps following this scenario even if the selection changes
        // during the run.
        var scenario = Selected;
        // The job runs a clone, so the stored chain of actions is not changed by the run.
        var job = new ScenarioJob(DeviceProvider()!, root.CloneBase(), () => scenario.Name);
        Result = job.Name + ": " + Strings.Running;
        await Try(() => core.ScheduleJob(job));
        var results = job.Context?.Results.Values.Select(x => x?.ToString()) ?? [];
        // Lines are the name with its status, the exception message, then each recorded result.
        // Empty lines are dropped, and they still show when scheduling threw.
        Result = string.Join(Environment.NewLine, new[] { $"{job.Name}: {Strings.Display(job.Status)}", job.Exception?.Message }.Concat(results).Where(x => !string.IsNullOrEmpty(x)));
    }

    [RelayCommand]
    private async Task Import()
    {
        await Try(async () =>
        {
            // One JSON file only; a file without a local path is ignored.
            var files = await storage().OpenFilePickerAsync(new FilePickerOpenOptions { AllowMultiple = false, FileTypeFilter = [new("JSON") { Patterns = ["*.json"] }] });
            if (files.FirstOrDefault()?.TryGetLocalPath() is not { } path) return;
            var imported = await exchange.Import(path);
            // The imported scenario is stored as a new one and is not selected.
            var added = await core.Add<ScenarioResponse, AddScenarioRequest>(new AddScenarioRequest(imported.Name, imported.RootAction));
            if (added.Result is { } scenario) Scenarios.Add(scenario);
        });
    }

    [RelayCommand]
    private async Task Export()
    {
        if (Selected is not { } scenario) return;
        await Try(async () =>
        {
            var folders = await storage().OpenFolderPickerAsync(new FolderPickerOpenOptions { AllowMultiple = false });
            // A folder without a local path exports nothing.
            if (folders.FirstOrDefault()?.TryGetLocalPath() is { } path)
                await exchange.Export(path, scenario);
        });
    }

    private async Task Try(Func<Task> action)
    {
        try { await action(); }
        catch (Exception ex) { errors.HandleException(ex); }
    }
}
