/*
 * Builds the information page from a date-time group, the information group and two time commands,
 * hiding information parameters according to the version symbol. Load and Save pass the store to
 * both groups, date-time group first. Exchange lets both groups read on a Read action and, on
 * Write or Execute, makes one session call for each edited command.
 */
using System.Collections.ObjectModel;
using System.Threading;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupDateTime;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupDateTime.Commands;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information;

[AtLibraryKey("AT_LIB_NODE_INFORMATION_PAGE")]
[AtNode("AT_LIB_NODE_INFORMATION", TreeNodesType.Block)]
public class InformationPage : Page
{
    private Runtime _runtime;
    private readonly ICEStringLocalizer _localizer;
    private readonly DateTimeGroup _dateTimeGroup;
    private readonly InformationGroup _informationGroup;
    /// <summary>
    /// Matched as a substring of the version symbol, brackets included, to choose the hiding rule
    /// below.
    /// </summary>
    private const string SMPMv1 = "(SMPM v1)";

    public InformationPage(Runtime runtime, ICEStringLocalizer localizer, DateTimeGroup dateTimeGroup,
        InformationGroup informationGroup, DeviceVersion version
    )
    {
        _localizer = localizer;
        _runtime = runtime;

        Editable = false;

        Commands = new ObservableCollection<AtCommand>
        {
            new CorrectTimeCommand(_localizer),
            new SetTimeCommand(_localizer)
        };

        Groups = new ObservableCollection<Group>
        {
            dateTimeGroup,
            informationGroup
        };

        _runtime = runtime;
        _localizer = localizer;
        _dateTimeGroup = dateTimeGroup;
        // For a symbol containing SMPMv1, every parameter whose Symbol is not in this list is
        // hidden and the listed ones keep their visibility; for any other symbol only the SMPM
        // specification version parameter is hidden.
        var smpmv1 = new List<string>
            { "AT_SERIAL_NUMBER_PARAMETER", "AT_DEVICE_TYPE_PARAMETER", "AT_FIRMWARE_PARAMETER",
                "AT_SMPM_SPECIFICATION_VERSION_PARAMETER", "AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER", "AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER",
                "AT_AGREED_VOLTAGE_POWER_SUPPLY", "AT_DEVICE_POINT_READONLY"};
        List<string> symbols = new();
        if (version.Symbol.Contains(SMPMv1))
        {
            symbols = informationGroup.Parameters.Where(x => !smpmv1.Contains(x.Symbol)).Select(x => x.Symbol).ToList();
        }
        else
        {
            symbols = informationGroup.Parameters.Where(x => x.Symbol == "AT_SMPM_SPECIFICATION_VERSION_PARAMETER")
                .Select(x => x.Symbol).ToList();
        }

        if (symbols is not null && symbols.Count != 0)
        {
            for (int i = 0; i < informationGroup.Parameters.Count; i++)
            {
                if (symbols.Contains(informationGroup.Parameters[i].Symbol))
                {
                    // Visibility is only ever cleared here, never set. A hidden parameter is
                    // skipped by InformationGroup.Handle's Visible filter, but LoadableParameters
                    // does not check Visible, so it is still loaded and saved.
                    informationGroup.Parameters[i].Visible = false;
                }

            }
        }

        _informationGroup = informationGroup;
    }

    public override void Load(IKeyValueStore store)
    {
        // Both groups share one store and are called in the same order as in Save.
        _dateTimeGroup.Load(store);
        _informationGroup.Load(store);
    }

    public override void Save(IKeyValueStore store)
    {
        _dateTimeGroup.Save(store);
        _informationGroup.Save(store);
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var session = context.Session;

        var adt = context.DeviceActionType;
        if (adt == DeviceActionType.Read)
        {
            // The groups run one after the other, the information group starting only once the
            // date-time group has finished; an exception from the first stops the second.
            await _dateTimeGroup.HandleAction(context, cancellationToken);
            await _informationGroup.HandleAction(context, cancellationToken);
        }



        else if (adt is DeviceActionType.Write or DeviceActionType.Execute)
        {
            // Only commands the user marked as edited run; an untouched command sends nothing. The
            // window runs a page's command button with Execute.
            var toExecute = Commands.Where(x => x.State == AtCommandState.Edited);
            foreach (var cmd in toExecute)
            {
                if (cmd is SetTimeCommand)
                {
                    // DateTime.Now is read when this command is reached, so FUNC_SET_TIME gets the
                    // PC's local time at that moment as its only argument.
                    var (method, param) = new Tuple<string, object[]>("FUNC_SET_TIME", [DateTime.Now]);
                    await session.Invoke(method, param);
                }
                else if (cmd is CorrectTimeCommand)
                {
                    // Correction takes no arguments; the driver shifts the meter's clock by its difference from the PC's.
                    var (method, param) = new Tuple<string, object[]>("METHOD_CLOCK_SHIFT_TIME", null);
                    await session.Invoke(method, param);
                }
                else
                {
                    // An edited command of any other type aborts the loop, so commands after it
                    // are not sent.
                    throw new Exception("Invalid command");
                }
            }
        }
        else
        {
            // Any action type other than Read, Write or Execute is rejected.
            throw new Exception("Unsupported");
        }
    }
}
