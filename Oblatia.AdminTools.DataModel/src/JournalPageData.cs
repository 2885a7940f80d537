using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Data of an event-log page: the journals, which of them to read and over which period
/// (ReadDataStrategy picks the entry of ReadSettings in force).
/// </summary>
public class JournalPageData : PageDataBase
{
    /// <summary>
    /// A new page reads all records by default.
    /// </summary>
    private ReadDataStrategy _readDataStrategy = ReadDataStrategy.All;

    public ObservableCollection<JournalDescription> Journals { get; set; } = new();

    public ReadDataStrategy ReadDataStrategy
    {
        get => _readDataStrategy;
        set => SetProperty(ref _readDataStrategy, value);
    }

    /// <summary>
    /// Each strategy keeps its own settings object, so switching strategies keeps what was entered
    /// for the others.
    /// </summary>
    public Dictionary<ReadDataStrategy, ReadDataStrategySetting> ReadSettings { get; set; } = new()
    {
        [ReadDataStrategy.All] = new ReadDataStrategySettingAll(),
        [ReadDataStrategy.Depth] = new ReadDataStrategySettingDepth(),
        [ReadDataStrategy.Interval] = new ReadDataStrategySettingInterval(),
    };

    public override void CopySettingsTo(PageDataBase target)
    {
        // Settings are copied only into another journal page. Any other target is left as it is.
        if (target is not JournalPageData data)
            return;

        data.ReadDataStrategy = ReadDataStrategy;
        foreach (var (strategy, setting) in ReadSettings)
        {
            // Settings are copied into the target's existing objects. A strategy the target lacks
            // is skipped.
            if (data.ReadSettings.TryGetValue(strategy, out var other))
                other.CopyFrom(setting);
        }

        foreach (var journal in Journals)
        {
            // Journals are matched by Symbol, first match only. A journal found on one side only
            // keeps its selection.
            var other = data.Journals.FirstOrDefault(x => x.Symbol == journal.Symbol);
            if (other is not null)
                other.IsSelected = journal.IsSelected;
        }
    }
}
