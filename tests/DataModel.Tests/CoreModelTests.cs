using System.Collections.ObjectModel;
using Oblatia.AdminTools.Core.Extensions;
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Model;

namespace DataModel.Tests;

public class CoreModelTests
{
    [Fact]
    public void Base64_round_trips_utf8_and_passes_blank_text_through()
    {
        // Cyrillic text checks that the round trip is UTF-8, not ASCII.
        Assert.Equal("Привет, CE308", "Привет, CE308".ToBase64().FromBase64());
        // Whitespace-only text comes back unchanged, not encoded.
        Assert.Equal("  ", "  ".ToBase64());
        Assert.Throws<FormatException>(() => "not base64!".FromBase64());
    }

    [Fact]
    public void Script_content_change_recomputes_its_sha256_hash()
    {
        // Content is set after HashContent, so its recomputed hash replaces "stale".
        var script = new Script { Name = "s", HashContent = "stale", Content = "abc" };
        // Lowercase hex SHA-256 of the content.
        Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", script.HashContent);
        script.Content = "abd";
        Assert.NotEqual("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", script.HashContent);
    }

    [Fact]
    public void SetOffset_keeps_the_wall_clock_and_drops_fractions()
    {
        // 10:00:00.750 at +03:00 becomes 10:00:00 at +00:00: same clock digits, a different
        // instant, milliseconds gone.
        var local = new DateTimeOffset(2024, 5, 1, 10, 0, 0, 750, TimeSpan.FromHours(3));
        Assert.Equal(new DateTimeOffset(2024, 5, 1, 10, 0, 0, TimeSpan.Zero), local.ZeroOffset());
    }

    [Fact]
    public void Saved_parameter_info_restores_states_and_values_through_json()
    {
        var stamp = new DateTime(2024, 5, 1, 12, 0, 0);
        // The entry with an empty symbol is not saved, so three of the four come back.
        var source = new[]
        {
            NewParameter("P_TEXT", Editor.CreateCommonTextEditor(), "Привет"),
            NewParameter("P_INT", Editor.CreateCommonNumberEditorIntValue(), 42),
            NewParameter("P_BOOL", Editor.CreateCheckbox(), true),
            NewParameter("", Editor.CreateCommonTextEditor(), "skipped"),
        };
        foreach (var p in source)
        {
            p.ExecState = ParameterExecutionState.Success;
            p.ExecStateDateTime = stamp;
        }

        var info = new DeviceParametersSavedInfo();
        info.SaveRange(source);
        var loaded = DeviceParametersSavedInfo.FromJson(info.ToJson());
        Assert.Equal(3, loaded.Count);

        var target = new[]
        {
            NewParameter("P_TEXT", Editor.CreateCommonTextEditor(), null),
            NewParameter("P_INT", Editor.CreateCommonNumberEditorIntValue(), null),
            NewParameter("P_BOOL", Editor.CreateCheckbox(), null),
        };
        // A status-only load restores the execution state but leaves the values null.
        loaded.Load(target, statusOnly: true);
        Assert.All(target, p => Assert.Null(p.Values[0].Value));
        Assert.All(target, p => Assert.Equal(ParameterExecutionState.Success, p.ExecState));

        // A full load also restores the values and the state timestamp.
        loaded.Load(target, statusOnly: false);
        Assert.Equal("Привет", target[0].Values[0].Value);
        Assert.Equal(42, target[1].Values[0].Value);
        Assert.Equal(true, target[2].Values[0].Value);
        Assert.Equal(stamp, target[2].ExecStateDateTime);
    }

    [Fact]
    public void Saved_parameter_info_from_bad_json_is_empty()
    {
        // Malformed or null JSON gives an empty set, not an exception.
        Assert.Empty(DeviceParametersSavedInfo.FromJson("{not json"));
        Assert.Empty(DeviceParametersSavedInfo.FromJson(null));
    }

    [Fact]
    public void Visual_state_saved_from_one_device_applies_to_another()
    {
        var first = new TestNetDevice();
        first.SelectedNode = first.Data.TreeNodes[0].TreeNodes![0];
        first.Data.TreeNodes[0].IsExpanded = false;
        first.AllParameters.First().State = ParameterState.Checked;

        // Written and read through the base type, so the cast below holds only if the JSON records
        // the concrete type.
        var json = System.Text.Json.JsonSerializer.Serialize<DeviceVisualStateBase>(DeviceVisualStateVersion1.Create(first));
        var state = (DeviceVisualStateVersion1)System.Text.Json.JsonSerializer.Deserialize<DeviceVisualStateBase>(json)!;

        var second = new TestNetDevice();
        // The second device's own check is overwritten, so the saved state replaces the parameter
        // states rather than merging with them.
        second.AllParameters.Last().State = ParameterState.Checked;
        state.ApplyToDevice(second);

        // Both devices are built alike, so the selection is matched across separate instances, not
        // by reference.
        Assert.Same(second.Data.TreeNodes[0].TreeNodes![0], second.SelectedNode);
        Assert.False(second.Data.TreeNodes[0].IsExpanded);
        Assert.Equal(ParameterState.Checked, second.AllParameters.First().State);
        Assert.Equal(ParameterState.Unchecked, second.AllParameters.Last().State);
    }

    private static Parameter NewParameter(string symbol, Editor editor, object? value)
    {
        var p = new Parameter { Symbol = symbol };
        p.Values.Add(new ParameterValue { Editor = editor, Value = value });
        return p;
    }

    /// <summary>
    /// A fixed tree: ROOT, then LEAF, holding a page with group G1 and parameters P1 and P2.
    /// </summary>
    private sealed class TestNetDevice : AtNetDevice
    {
        public TestNetDevice()
        {
            var version = new DeviceVersion(new DeviceLibraryFs()) { Symbol = "V1" };
            Data = new DeviceData(version);
            var page = new Page { Symbol = "PAGE" };
            var group = new Group { Symbol = "G1" };
            group.Parameters.Add(NewParameter("P1", Editor.CreateCommonTextEditor(), "a"));
            group.Parameters.Add(NewParameter("P2", Editor.CreateCommonTextEditor(), "b"));
            page.Groups.Add(group);
            var leaf = new TreeNode { Symbol = "LEAF", PageObj = page };
            Data.TreeNodes.Add(new TreeNode { Symbol = "ROOT", TreeNodes = new ObservableCollection<TreeNode> { leaf } });
        }

        public override DeviceData Data { get; }

        public override void Inject(MeasurementDescriptor measurementDescriptor, TimestampSequence<Measurement> dataSequence) { }

        public override void Inject(StateDescriptor state, string value) { }
    }
}
