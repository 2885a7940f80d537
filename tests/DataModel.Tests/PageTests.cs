using System.Collections.ObjectModel;
using System.Reflection;
using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace DataModel.Tests;

public class PageTests
{
    /// <summary>Device session whose states live in a dictionary; WriteState refuses unknown states.</summary>
    public class StateSession : DispatchProxy
    {
        public Dictionary<string, string> States = new();

        /// <summary>
        /// Only ReadState and WriteState are served, so any other session call the page makes fails
        /// the test. WriteState stops at &amp;&amp; for an unknown key: nothing is stored and it
        /// returns false. A known key is assigned, and the non-null result gives true.
        /// </summary>
        protected override object? Invoke(MethodInfo? method, object?[]? args) => method!.Name switch
        {
            "ReadState" => Task.FromResult(States.GetValueOrDefault((string)args![0]!)),
            "WriteState" => Task.FromResult(States.ContainsKey((string)args![0]!) && (States[(string)args[0]!] = (string)args[1]!) is not null),
            _ => throw new NotSupportedException(method.Name)
        };
    }

    class MemoryStore : Dictionary<string, string>, IKeyValueStore
    {
        public void Save(string key, string value) => this[key] = value;
        /// <summary>
        /// A missing key loads as null.
        /// </summary>
        public string Load(string key) => TryGetValue(key, out var value) ? value : null!;
        public Task SaveAsync(string key, string value, CancellationToken cancellation = default) { Save(key, value); return Task.CompletedTask; }
        public Task<string> LoadAsync(string key, CancellationToken cancellation = default) => Task.FromResult(Load(key));
    }

    /// <summary>
    /// The value is held as a long, the type later writes use.
    /// </summary>
    static Parameter Number(string symbol, long value) => new()
    {
        Symbol = symbol,
        Values = [new ParameterValue { Editor = Editor.CreateCommonNumberEditorIntValue(), Value = value }]
    };

    static Page MakePage(params Parameter[] parameters) => new() { Groups = [new Group { Parameters = new(parameters) }] };

    [Fact]
    public async Task Read_fills_parameters_from_device_states_and_write_sends_only_checked_ones()
    {
        var device = MakePage(Number("A", 5), Number("B", 6), Number("C", 7));
        // The proxy implements IDeviceSession; the cast through object reaches its state
        // dictionary.
        var session = DispatchProxy.Create<IDeviceSession, StateSession>();
        var states = ((StateSession)(object)session).States;
        // C has no state, so its read fails: it keeps 7 and ends in Error.
        states["A"] = Number("A", 11).SerializeValues();
        states["B"] = Number("B", 12).SerializeValues();

        await device.Exchange(new PageExchangeContext(DeviceActionType.Read, session), default);

        var (a, b, c) = (device.Groups[0].Parameters[0], device.Groups[0].Parameters[1], device.Groups[0].Parameters[2]);
        Assert.Equal([11, 12, 7], new[] { a, b, c }.Select(x => Convert.ToInt32(x[0].Value)));
        Assert.Equal([ParameterExecutionState.Success, ParameterExecutionState.Success, ParameterExecutionState.Error], new[] { a, b, c }.Select(x => x.ExecState));
        // Reading also sets each parameter's back-reference to its group.
        Assert.Same(device.Groups[0], a.GroupObj);

        // Both values change, but only B is checked. A's stored state stays 11 and B's becomes 22.
        a[0].Value = 21L; b[0].Value = 22L;
        b.State = ParameterState.Checked;
        await device.Exchange(new PageExchangeContext(DeviceActionType.Write, session), default);

        var check = Number("X", 0);
        check.DeserializeValues(states["A"]);
        Assert.Equal(11, Convert.ToInt32(check[0].Value));
        check.DeserializeValues(states["B"]);
        Assert.Equal(22, Convert.ToInt32(check[0].Value));
    }

    [Fact]
    public void Saved_page_values_load_into_a_fresh_page()
    {
        var store = new MemoryStore();
        MakePage(Number("A", 31), Number("B", 32)).Save(store);

        // "New" has nothing saved under its symbol, so it keeps 3.
        var fresh = MakePage(Number("A", 0), Number("B", 0), Number("New", 3));
        fresh.Load(store);

        Assert.Equal([31, 32, 3], fresh.Parameters.Select(x => Convert.ToInt32(x[0].Value)));
    }

    [Fact]
    public void Journal_read_settings_survive_json_and_copy_onto_another_page()
    {
        // ReadSettings already holds one entry per strategy. Both are set so that the JSON round
        // trip covers each kind.
        var data = new JournalPageData { ReadDataStrategy = ReadDataStrategy.Depth, Journals = [new JournalDescription { Symbol = "J1", IsSelected = true }] };
        ((ReadDataStrategySettingDepth)data.ReadSettings[ReadDataStrategy.Depth]).Depth = 3;
        ((ReadDataStrategySettingInterval)data.ReadSettings[ReadDataStrategy.Interval]).From = new DateTime(2024, 1, 1);

        var restored = JsonSerializer.Deserialize<JournalPageData>(JsonSerializer.Serialize(data))!;
        Assert.Equal(3u, Assert.IsType<ReadDataStrategySettingDepth>(restored.ReadSettings[ReadDataStrategy.Depth]).Depth);
        Assert.Equal(new DateTime(2024, 1, 1), Assert.IsType<ReadDataStrategySettingInterval>(restored.ReadSettings[ReadDataStrategy.Interval]).From);

        // The target starts on the default strategy. J2 is absent from the source, so it stays
        // unselected.
        var other = new JournalPageData { Journals = [new JournalDescription { Symbol = "J1" }, new JournalDescription { Symbol = "J2" }] };
        restored.CopySettingsTo(other);
        Assert.Equal(ReadDataStrategy.Depth, other.ReadDataStrategy);
        Assert.Equal(3u, ((ReadDataStrategySettingDepth)other.ReadSettings[ReadDataStrategy.Depth]).Depth);
        Assert.Equal([true, false], other.Journals.Select(x => x.IsSelected));
    }

    [Fact]
    public void Measurement_selection_copies_by_symbol_and_period_survives_json()
    {
        // Both physical types share PHT_U and differ only by AdditionalIdentifier.
        MeasurementPageData Make() => new("DT_INTEGRAL", MeasurementDateTimePeriodKind.Days, 1, 4, MeasurementChartType.Bar,
            [new MeasurementPhysType("PHT_U") { AdditionalIdentifier = "A" }, new MeasurementPhysType("PHT_U") { AdditionalIdentifier = "B" }],
            [new MeasurementTagCategory("TAG_CAT_TARIFF") { Tags = [new MeasurementDataTag("T1"), new MeasurementDataTag("T2")] }]);
        var shown = Make();
        shown.PhysTypes[1].Selected = true;
        shown.TagCategories[0].Tags[0].Selected = true;
        shown.From = new DateTime(2024, 2, 1);

        var device = Make();
        JsonSerializer.Deserialize<MeasurementPageData>(JsonSerializer.Serialize(shown))!.CopySettingsTo(device);

        // Only the second is selected, so the copy tells the two apart by more than their shared
        // symbol.
        Assert.Equal([false, true], device.PhysTypes.Select(x => x.Selected));
        Assert.Equal([true, false], device.TagCategories[0].Tags.Select(x => x.Selected));
        Assert.Equal(new DateTime(2024, 2, 1), device.From);
    }
}
