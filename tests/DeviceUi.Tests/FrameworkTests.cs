/*
 * Checks the device UI framework against the small Parameter and Page types declared at the end of
 * this file, which carry AtLibraryKey, AtDeviceVersion, AtNode and caption attributes.
 * LibraryResolver scans this test assembly for those types and builds a CEDeviceConfiguration of
 * pages, parameters and tree nodes for one DeviceVersion. Each test builds its own library with
 * versions V1 and V2 through Library and resolves it through Resolve. The exchange test drives
 * TestPageCommon.Exchange through ParametersExchangeHandler, and the journal tests give
 * XMLPageDataLoader inline XML and a formatter a literal format string.
 */
using System.Collections.ObjectModel;
using System.Text;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Internal;
using Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Stubs;

namespace DeviceUi.Tests;

/// <summary>
/// The rules of the device UI framework (Oblatia.AdminTools.Libs.CEDevice) that every device library's configuration, exchange and
/// journals rest on.
/// </summary>
public class FrameworkTests
{
    /// <summary>
    /// Built from an empty list of localizers; the tests expect captions and formatted codes to
    /// come out built from their raw keys.
    /// </summary>
    private static readonly StringLocalizerComposite Localizer = new([]);

    private static (DeviceLibraryFs Library, DeviceVersion V1, DeviceVersion V2) Library()
    {
        var library = new DeviceLibraryFs();
        // Both versions are bound to this same library instance, as the resolver expects of the
        // versions it is given.
        library.DevVersions = [new DeviceVersion(library) { Symbol = "V1" }, new DeviceVersion(library) { Symbol = "V2" }];
        return (library, library.DevVersions[0], library.DevVersions[1]);
    }

    private static CEDeviceConfiguration Resolve(DeviceLibraryFs library, DeviceVersion version)
        => new LibraryResolver(library, Localizer, StubRuntime.Instance)
            .ResolveDeviceConfigurationFromAssembly(typeof(FrameworkTests).Assembly, version);

    [Fact]
    public void The_configuration_of_a_version_takes_its_pages_shows_its_parameters_and_builds_the_tree()
    {
        var (library, v1, v2) = Library();

        var first = Resolve(library, v1);
        // Under V1 only the page without AtDeviceVersion is taken; TestPageV2 is tagged for V2.
        Assert.Equal(["TEST_PAGE_COMMON"], first.Pages.Keys);
        // Parameter B is tagged for V2, yet it still exists under V1, because the common page
        // takes it as a constructor argument; it is only hidden.
        Assert.Equal((true, false), (first.Parameters["TEST_PARAMETER_A"].Visible, first.Parameters["TEST_PARAMETER_B"].Visible));
        // Each value's symbol is the parameter key with its index, so the first value of
        // TEST_PARAMETER_A is TEST_PARAMETER_A[0].
        Assert.Equal(("TEST_PARAMETER_A_CAPTION", "TEST_PARAMETER_A[0]"), (first.Parameters["TEST_PARAMETER_A"].Caption, first.Parameters["TEST_PARAMETER_A"].Values[0].Symbol));
        // The page receives, by its AtLibraryKey-tagged argument, the very instance the
        // configuration keeps.
        Assert.Same(first.Parameters["TEST_PARAMETER_A"], first.Pages["TEST_PAGE_COMMON"].Groups[0].Parameters[0]);
        // The AtNode path TEST_ROOT/TEST_GROUP/TEST_COMMON becomes three nested nodes, and the
        // leaf points at the page.
        var common = first.Nodes["TEST_ROOT"].TreeNodes!.Single().TreeNodes!.Single();
        Assert.Equal(("TEST_COMMON", first.Pages["TEST_PAGE_COMMON"]), (common.Symbol, common.PageObj));

        var second = Resolve(library, v2);
        Assert.Equal(["TEST_PAGE_COMMON", "TEST_PAGE_V2"], second.Pages.Keys.Order());
        Assert.True(second.Parameters["TEST_PARAMETER_B"].Visible);
        Assert.Equal(["TEST_GROUP", "TEST_V2"], second.Nodes["TEST_ROOT"].TreeNodes!.Select(x => x.Symbol));
    }

    [Fact]
    public void A_version_the_library_does_not_list_gets_an_empty_configuration()
    {
        var (library, _, _) = Library();

        // Same symbol as the listed V1 but a different instance; the expected empty result shows
        // versions are not matched by symbol alone.
        var configuration = Resolve(library, new DeviceVersion(library) { Symbol = "V1" });

        Assert.Equal((0, 0, 0), (configuration.Parameters.Count, configuration.Pages.Count, configuration.Nodes.Count));
    }

    [Fact]
    public async Task Exchanging_parameters_exchanges_only_those_requested_and_hands_their_values_back()
    {
        var (library, v1, _) = Library();
        var configuration = Resolve(library, v1);
        var requested = new TestParameterA { Symbol = "TEST_PARAMETER_A" };

        // The requested object is not the configuration's parameter; the page writes into the
        // configuration's one, so the value asserted below shows the handler copies it back.
        var result = await new ParametersExchangeHandler(null!, configuration, DeviceActionType.Read, [requested]).Exchange(default);

        Assert.Equal(ResultCode.Ok, result.ResultCode);
        // Only A was requested and the page exchanges only checked parameters, so B stays out of
        // the list.
        Assert.Equal(["TEST_PARAMETER_A"], ((TestPageCommon)configuration.Pages["TEST_PAGE_COMMON"]).Exchanged);
        Assert.Equal("read TEST_PARAMETER_A", requested.Values[0].Value);
    }

    [Fact]
    public void The_journals_of_a_version_are_read_from_their_xml_with_parameters_and_value_formats()
    {
        // JOURNAL_V2 is limited to V2, so a load for V1 yields just JOURNAL_ALL.
        const string xml = """
            <config>
              <entity>
                <journals>
                  <journal symbol="JOURNAL_ALL">
                    <params>
                      <item symbol="P_PLAIN" />
                      <item symbol="P_CODE" valueFormat="EPV_CODE" />
                    </params>
                  </journal>
                  <journal symbol="JOURNAL_V2"><versions><item value="V2" /></versions></journal>
                </journals>
              </entity>
            </config>
            """;
        var (_, v1, _) = Library();
        using var loader = new XMLPageDataLoader(new MemoryStream(Encoding.UTF8.GetBytes(xml)), Localizer);

        var journal = Assert.Single(loader.Load(v1));

        Assert.Equal("JOURNAL_ALL", journal.Symbol);
        Assert.Equal(["P_PLAIN", "P_CODE"], journal.Parameters.Select(x => x.Symbol));
        // A parameter without valueFormat passes "7" through unchanged; EPV_CODE turns it into
        // EPV_CODE_7.
        Assert.Equal(("7", "EPV_CODE_7"), (journal.Parameters[0].ValueConverter!("7"), journal.Parameters[1].ValueConverter!("7")));
    }

    [Fact]
    public void A_journal_time_that_is_empty_or_not_a_date_is_shown_as_it_is()
    {
        var format = new Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading.ValueFormatters.DateTimeToFormatter().Format("DATETIME_TO(LOCAL)");

        // Text that is empty or does not parse as a date comes back as it was given.
        Assert.Equal(("", "--"), (format(""), format("--")));
    }
}

[AtLibraryKey("TEST_PARAMETER_A")]
[AtCaptionLocalizationKey("TEST_PARAMETER_A_CAPTION")]
public class TestParameterA : Parameter
{
    /// <summary>
    /// One text value, the slot Exchange writes "read SYMBOL" into.
    /// </summary>
    public TestParameterA() => Values = [new ParameterValue { Editor = Editor.CreateCommonTextEditor() }];
}

[AtLibraryKey("TEST_PARAMETER_B")]
[AtDeviceVersion("V2")]
public class TestParameterB : Parameter
{
    public TestParameterB() => Values = [new ParameterValue { Editor = Editor.CreateCommonTextEditor() }];
}

/// <summary>Reads "read SYMBOL" into each checked parameter and notes which ones it read.</summary>
[AtLibraryKey("TEST_PAGE_COMMON")]
[AtNode("TEST_ROOT/TEST_GROUP/TEST_COMMON")]
public class TestPageCommon : Page
{
    public TestPageCommon([AtLibraryKey("TEST_PARAMETER_A")] Parameter a, [AtLibraryKey("TEST_PARAMETER_B")] Parameter b)
    {
        Groups = [new Group { Parameters = new ObservableCollection<Parameter> { a, b } }];
    }

    /// <summary>
    /// Records the symbols in the order Exchange handled them.
    /// </summary>
    public List<string> Exchanged { get; } = [];

    public override Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Unchecked parameters are skipped, which is how the handler's choice of parameters shows
        // up in the test.
        foreach (var parameter in Groups.SelectMany(x => x.Parameters).Where(x => x.State == ParameterState.Checked))
        {
            parameter.Values[0].Value = "read " + parameter.Symbol;
            Exchanged.Add(parameter.Symbol);
        }
        return Task.CompletedTask;
    }
}

[AtLibraryKey("TEST_PAGE_V2")]
[AtDeviceVersion("V2")]
[AtNode("TEST_ROOT/TEST_V2")]
public class TestPageV2 : Page
{
}
