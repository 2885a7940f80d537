using System.Globalization;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Cloud.Primitives.Common.Enums;

namespace DeviceUi.Tests;

/// <summary>
/// The CE805M's configuration and state pages of group wrappers, its command pages (delete data,
/// direct access, relays) and meters' pages (collected events, access passwords), and its tree's
/// captions, against the concentrator stand-in.
/// </summary>
public sealed partial class Ce805mTests
{
    /// <summary>
    /// Arguments: page symbol, group index, parameter index in the group, value index, the value
    /// first read as an invariant string, and the value to write.
    /// </summary>
    [Theory]
    [InlineData("AT_LIB_NODE_USERS_PAGE", 0, 2, 1, "", "operator")] // user 3's name
    [InlineData("AT_LIB_NODE_GENERAL_PARAMETERS_PAGE", 0, 3, 0, "300", 600)] // session timeout, s
    [InlineData("AT_LIB_NODE_GENERAL_PARAMETERS_PAGE", 2, 0, 0, "22", 2222)] // SSH server's port
    [InlineData("AT_LIB_NODE_GENERAL_PARAMETERS_PAGE", 3, 0, 0, "4001", 4002)] // TCP server's port
    [InlineData("AT_LIB_NODE_GENERAL_PARAMETERS_PAGE", 4, 0, 0, "False", true)] // logging of the Nero 3 router
    [InlineData("AT_LIB_NODE_GSM_GPRS_INTERFACES_PAGE", 0, 1, 0, "60", 120)] // signal quality request period
    [InlineData("AT_LIB_NODE_SPECIAL_PARAMETERS_PAGE", 0, 1, 0, "250", 300)] // max packet
    public async Task A_configuration_page_reads_the_unit_and_a_changed_value_writes_and_reads_back(string symbol, int group, int parameter, int value, string read, object written)
    {
        var device = await LoggedIn();
        var page = await Exchange(device, symbol, DeviceActionType.Read);
        var changed = page.Groups[group].Parameters[parameter];
        // Invariant culture, so numbers and booleans compare as "300" and "False" on any machine.
        Assert.Equal(read, Convert.ToString(changed.Values[value].Value, CultureInfo.InvariantCulture));

        changed.Values[value].Value = written;
        // Only ticked parameters are written, so the others on the page keep their values.
        foreach (var other in Node(device, symbol).AllParameters)
            other.State = other == changed ? ParameterState.Checked : ParameterState.Unchecked; // only the changed one ticked
        Assert.Equal(ResultCode.Ok, (await device.Exchange(_window, DeviceActionType.Write, [Node(device, symbol)], _ => { }, null!)).ResultCode);
        Assert.Equal(Convert.ToString(written), Convert.ToString(changed.Values[value].Value, CultureInfo.InvariantCulture)); // as the unit confirmed it
        // Cleared so that only the next read can refill it.
        changed.Values[value].Value = null;
        await Exchange(device, symbol, DeviceActionType.Read);

        Assert.Equal(Convert.ToString(written), Convert.ToString(changed.Values[value].Value, CultureInfo.InvariantCulture));
    }

    [Fact]
    public async Task The_state_pages_read_the_protection_module_and_the_gsm_module()
    {
        var device = await LoggedIn();

        var cipf = await Exchange(device, "AT_LIB_NODE_CIPF_PAGE", DeviceActionType.Read);
        var gsm = await Exchange(device, "AT_LIB_NODE_STATUS_GSM_GPRS_INTERFACE_PAGE", DeviceActionType.Read);

        Assert.Equal(["CIPF-805", "CP0012345"], cipf.Groups[0].Parameters.Take(2).Select(x => x.Values[0].Value));
        Assert.Equal("861234567890123", gsm.Groups[0].Parameters[0].Values[0].Value);
        Assert.Equal(["Ok", "NotUsed"], gsm.Groups[2].Parameters.Select(x => Convert.ToString(x.Values[0].Value))); // SIM 1 in use, SIM 2 not
    }

    [Fact]
    public async Task Deleted_end_of_day_values_of_a_meter_are_gone()
    {
        var device = await LoggedIn();
        var erase = Widgets(Node(device, "AT_LIB_NODE_DELETE_DATA_PAGE").PageObj!).OfType<ParameterValueWithCaption>().ToArray();
        erase[0].Value = 1; // the daily totals
        erase[1].Value = 0; // selective
        (erase[2].Value, erase[3].Value, erase[4].Value) = (DateTime.Today.AddDays(-10), DateTime.Today.AddDays(1), "1");
        await Exchange(device, "AT_LIB_NODE_DELETE_DATA_PAGE", DeviceActionType.Write);

        var data = (MeasurementPageData)Node(device, "AT_LIB_NODE_END_OF_DAY").PageObj!.Data!;
        var input = data.PrimaryLayout.Children.OfType<ParameterValue>().Single(x => x.Symbol == "mdiType");
        input.Value = 1;
        // The page is told of the input, as the editor tells it, before its tags are picked.
        input.TriggerValueUpdated();
        foreach (var tag in data.TagCategories.SelectMany(x => x.Tags).Where(x => x.Symbol is "0" or "2" or "T0"))
            tag.Selected = true;
        (data.From, data.To) = (DateTime.Today.AddDays(-3), DateTime.Today);
        await Exchange(device, "AT_LIB_NODE_END_OF_DAY", DeviceActionType.Read);

        // Meter 1's values are missing now, meter 3's are there.
        var valid = data.Store.ToLookup(x => x.Tags["TAG_CAT_MDI"].Symbol, x => x.Status == MeasurementStatus.VS_DATAOK_TIMEOK);
        Assert.Equal([false], valid["0"].Distinct());
        Assert.Equal([true], valid["2"].Distinct());
    }

    [Fact]
    public async Task Direct_access_opens_to_an_interface_and_reads_its_state()
    {
        var device = await LoggedIn();
        var page = Node(device, "AT_LIB_NODE_DIRECT_ACCESS_TO_INTERFACES_PAGE").PageObj!;
        var action = page.Groups[0].Parameters[0];
        // The values are filled by position, index i taking the i-th entry.
        foreach (var (value, i) in new object[] { 0, 1, 50, 120 }.Select((x, i) => (x, i)))
            action.Values[i].Value = value; // open, RS-485 2, 50 ms between bytes, 120 s of inactivity

        await Exchange(device, "AT_LIB_NODE_DIRECT_ACCESS_TO_INTERFACES_PAGE", DeviceActionType.Execute);
        await Exchange(device, "AT_LIB_NODE_DIRECT_ACCESS_TO_INTERFACES_PAGE", DeviceActionType.Read);

        var state = page.Groups[1].Parameters[0].Values.Select(x => Convert.ToString(x.Value)).ToArray();
        // state[1] is not checked.
        Assert.Equal(["State_Opened", "SlaveInterface_RS485_2", "120", "50"], [state[0], state[2], state[3], state[4]]);
    }

    [Fact]
    public async Task A_relay_command_switches_the_meters_relay_and_its_state_and_result_read_back()
    {
        var device = await LoggedIn();
        var control = Widgets(Node(device, "2AT_LIB_NODE_RELAY_CONTROL_PAGE").PageObj!).OfType<ParameterValue>().ToArray();
        Pick(control.Single(x => (string?)x.Tag == "slaveTextBox"), "2"); // meter 2
        Pick(control.Last(), 5); // turn off the load relay
        await Exchange(device, "2AT_LIB_NODE_RELAY_CONTROL_PAGE", DeviceActionType.Execute);

        // Relay states and command results are read for all meters after the command.
        var states = await ReadAllMeters(device, "1AT_LIB_NODE_READ_RELAY_STATE_PAGE");
        var results = await ReadAllMeters(device, "3AT_LIB_NODE_RESULTS_COMMAND_EXECUTE_PAGE");

        // Only meter 2, the one commanded, reads disabled.
        Assert.Equal(["RelayState_Enabled", "RelayState_Disabled", "RelayState_Enabled"], states.Select(x => (string)x.State));
        Assert.Equal("CommandExecutionResult_LoadRelayTurnedOff", (string)results[1].ResultOfTheCommand);
    }

    [Fact]
    public async Task Collected_events_are_written_and_read_back()
    {
        var device = await LoggedIn();
        var data = (CommonPageData)(await Exchange(device, "4AT_LIB_NODE_COLLECTED_EVENTS_PAGE", DeviceActionType.Read)).Data!;
        Assert.Equal([true, true, true, false], data.DataSource.Take(4).Select(x => (bool)((dynamic)x).Value));

        ((dynamic)data.DataSource[3]).Value = true;
        ((dynamic)data.DataSource[0]).Value = false;
        await Exchange(device, "4AT_LIB_NODE_COLLECTED_EVENTS_PAGE", DeviceActionType.Write);
        await Exchange(device, "4AT_LIB_NODE_COLLECTED_EVENTS_PAGE", DeviceActionType.Read);

        Assert.Equal([false, true, true, true], data.DataSource.Take(4).Select(x => (bool)((dynamic)x).Value));
    }

    [Fact]
    public async Task An_access_password_is_written_and_its_type_reads_back()
    {
        var device = await LoggedIn();
        var rows = await ReadAllMeters(device, "AT_LIB_NODE_ACCESS_PASSWORDS_PAGE");
        Assert.Equal([0, 0, 0], rows.Select(x => (int?)x.PasswordType));

        (rows[2].PasswordType, rows[2].Password, rows[2].PasswordConfirm) = (1, "secret", "secret");
        foreach (var row in rows)
            ((Parameter)row).State = row == rows[2] ? ParameterState.Checked : ParameterState.Unchecked;
        await Exchange(device, "AT_LIB_NODE_ACCESS_PASSWORDS_PAGE", DeviceActionType.Write);
        rows = await ReadAllMeters(device, "AT_LIB_NODE_ACCESS_PASSWORDS_PAGE");

        Assert.Equal([0, 0, 1], rows.Select(x => (int?)x.PasswordType));
    }

    [Fact]
    public async Task The_tree_shows_the_libraries_own_captions()
    {
        var device = await LoggedIn();

        Assert.Equal(["Информация", "Конфигурация", "ИУ"],
            new[] { "AT_LIB_NODE_INFORMATION", "AT_LIB_NODE_CONFIGURATION", "AT_LIB_NODE_METERS" }.Select(x => Node(device, x).Caption));
    }

    /// <summary>Reads a page's table for all configured meters (the mode the page offers last).</summary>
    private async Task<dynamic[]> ReadAllMeters(AtUILibraryDevice device, string symbol)
    {
        var page = Node(device, symbol).PageObj!;
        // Mode 3 is the one for all configured meters.
        Pick(Widgets(page).OfType<ParameterValue>().Single(x => (string?)x.Tag == "mainComboBox"), 3);
        await Exchange(device, symbol, DeviceActionType.Read);
        return ((CommonPageData)page.Data!).DataSource.Cast<dynamic>().ToArray();
    }

    /// <summary>A value the user picks: set, and its page told as the editor tells it.</summary>
    private static void Pick(ParameterValue value, object picked)
    {
        value.Value = picked;
        value.TriggerValueUpdated();
    }

    /// <summary>The widgets of a page's toolbar, those in layouts included.</summary>
    private static IEnumerable<IDrawableWidget> Widgets(Page page)
    {
        // A layout is listed together with everything nested in it, at any depth.
        static IEnumerable<IDrawableWidget> All(IDrawableWidget widget)
            => widget is ILayout layout ? [widget, .. layout.Children.SelectMany(All)] : [widget];
        return ((CommonPageData)page.Data!).Toolbar.Values.SelectMany(All);
    }
}
