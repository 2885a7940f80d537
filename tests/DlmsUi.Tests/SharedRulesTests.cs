using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Internal;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.Passwords;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.TiltSensorFunctionality;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Current;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Stubs;

namespace DlmsUi.Tests;

/// <summary>
/// Rules of the shared DLMS pages set that its pages' exchanges rest on: how values go to and come
/// from the meter's states, what the parameters refuse, and how a device finds the shared pages.
/// </summary>
public class SharedRulesTests
{
    /// <summary>
    /// Built from no localizers: these tests check keys, values and states only.
    /// </summary>
    private static readonly StringLocalizerComposite Localizer = new([]);

    [Fact]
    public void A_device_takes_the_shared_pages_of_its_version_and_its_own_page_over_a_shared_one()
    {
        var library = new DeviceLibraryFs();
        // The version symbol is what the shared pages' own version lists are matched against; see
        // the page checks below.
        library.DevVersions = [new DeviceVersion(library) { Symbol = "CE208 (SPODES v4)" }];

        // This test assembly, which holds OwnInformationPage, is resolved together with the shared
        // pages' assembly. A page of this assembly must win over a shared page of the same key.
        var configuration = new LibraryResolver(library, Localizer, StubRuntime.Instance)
            .ResolveDeviceConfigurationFromAssembly(typeof(SharedRulesTests).Assembly, library.DevVersions[0], typeof(InformationPage).Assembly);

        // The own page stands in place of the shared information page under the same key.
        Assert.IsType<OwnInformationPage>(configuration.Pages["AT_LIB_NODE_INFORMATION_PAGE"]);
        Assert.Contains("AT_TIME_PAGE", configuration.Pages.Keys);          // names CE208 (SPODES v4)
        Assert.DoesNotContain("AT_TELEMETRY_PAGE", configuration.Pages.Keys); // names CE401 only
        // The tree node built from the AtNode attribute must point at the own page as well, not
        // only the Pages dictionary.
        var node = configuration.Nodes.Values.Single(x => x.Symbol == "AT_LIB_NODE_INFORMATION");
        Assert.IsType<OwnInformationPage>(node.PageObj);
    }

    /// <summary>
    /// 90061 s is 86400 s (one day) plus 3661 s, which gives "01 01:01:01". Negative seconds show
    /// nothing and end in Error.
    /// </summary>
    [Theory]
    [InlineData("90061", "01 01:01:01", ParameterExecutionState.Success)]
    [InlineData("-5", null, ParameterExecutionState.Error)]
    public void The_operation_time_shows_the_meters_seconds_as_days_and_time(string read, string? shown, ParameterExecutionState state)
    {
        var parameter = new OperationTimeParameter();

        parameter.SetValue(read);

        Assert.Equal(shown, parameter.Values[0].Value);
        Assert.Equal(state, parameter.ExecState);
    }

    [Fact]
    public void The_autoscroll_time_goes_as_its_field_of_the_display_time_and_a_time_over_a_byte_is_not_sent()
    {
        var parameter = new IndicationTimeInAutoscrollModeParameter();

        // Only the first field, InModeAuto (12), belongs to this parameter. The 30 of the other
        // field is not taken.
        parameter.SetValue(JsonSerializer.Serialize(new IndicationDisplayTimeDTO(12, 30)));
        Assert.Equal((byte)12, parameter.Values[0].Value);
        Assert.Equal((byte?)12, JsonSerializer.Deserialize<IndicationDisplayTimeDTO>(parameter.GetValue()!)!.InModeAuto);

        // 300 does not fit a byte (0 to 255), so GetValue yields null and nothing is sent.
        parameter.Values[0].Value = 300;
        Assert.Null(parameter.GetValue());
    }

    [Fact]
    public void A_signal_relays_contact_state_is_written_for_its_relay_and_read_from_all_relays_state()
    {
        // The parameter is bound to SIGNALRELAY2. Writing sends that relay's own DTO, while
        // reading picks that relay's field out of the all-relays DTO.
        var parameter = new RelaySignalContactState(Localizer, "SIGNALRELAY2");

        parameter.Values[0].Value = 1;
        Assert.Equal(new SignalRelayContactStateDTO(RelaySignalType.SIGNALRELAY2, true), JsonSerializer.Deserialize<SignalRelayContactStateDTO>(parameter.GetValue()));

        parameter.SetValue(JsonSerializer.Serialize(new SignalRelaysContactStateDTO(true, false, null, null)));
        // The second field, false for SIGNALRELAY2, reads as 0.
        Assert.Equal(0, parameter.Values[0].Value);
        parameter.SetValue(JsonSerializer.Serialize(new SignalRelaysContactStateDTO(true, null, null, null)));
        // A null field for its relay means the meter has no such relay.
        Assert.Equal(ParameterExecutionState.NotSupported, parameter.ExecState);
    }

    [Fact]
    public void A_limit_with_its_switch_turns_the_switch_by_the_value_read()
    {
        var parameter = new TiltSensorAngelMaxParameter(Localizer);

        // A nonzero limit turns the switch on and makes the limit editable.
        parameter.SetValue("30");
        Assert.Equal((true, true), ((bool)parameter.Values[0].Value!, parameter.Values[1].Editable));
        Assert.Equal("30", parameter.GetValue());

        // Zero turns the switch off and locks the limit.
        parameter.SetValue("0");
        Assert.Equal((false, false), ((bool)parameter.Values[0].Value!, parameter.Values[1].Editable));
    }

    [Theory]
    [InlineData("123456", true)]
    [InlineData("12345", false)]
    [InlineData("12a456", false)]
    public void The_indicator_password_is_six_digits(string password, bool valid)
    {
        // Exactly six digits are accepted. One digit short, or a letter among them, is refused.
        var value = new IndicatorDevicePasswordParameter(Localizer).Values[0];

        Assert.Equal(valid, value.IsValid(password, out _));
    }
}

/// <summary>A library's own information page, which stands over the shared one of the same key.</summary>
[AtLibraryKey("AT_LIB_NODE_INFORMATION_PAGE")]
[AtNode("AT_LIB_NODE_INFORMATION", TreeNodesType.Block)]
public class OwnInformationPage : Page
{
}
