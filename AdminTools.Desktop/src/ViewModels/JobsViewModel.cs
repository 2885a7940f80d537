using AdminTools.Common.Utils;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.DataModel;

namespace AdminTools.ViewModels;

/// <summary>
/// The jobs of the core (exchanges, sessions, scenarios, long operations) with their progress; a
/// running job can be cancelled, a finished one removed.
/// </summary>
public partial class JobsViewModel(IAdminToolsCore core)
{
    public UiCollection<AtJob> Jobs { get; } = new(core.Jobs);

    [RelayCommand]
    private void Remove(AtJob job) => core.RemoveJob(job);

    [RelayCommand]
    private void RemoveFinished()
    {
        foreach (var job in core.Jobs.Where(x => x.Complete.HasValue).ToList())
            core.RemoveJob(job);
    }
}
