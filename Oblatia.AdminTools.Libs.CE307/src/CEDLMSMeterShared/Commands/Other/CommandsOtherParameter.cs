/*
 * Base class for the "other" device commands. Each subclass passes its command key, which becomes
 * the caption's localization key and picks the editor for the single value. The constructor always
 * builds two candidate editors. The first is a two-item list for violation duration or count,
 * tagged with OBIS tags for the version. The second is a list of initiative output message items
 * whose contents depend on substrings of the version symbol. The switch then attaches the first to
 * the violation reset, the second to the initiative reset, and none to any other key. Every
 * instance is visible, editable and limited to the administrator access level.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

public class CommandsOtherParameter : CommonParameter
{
    /// <summary>
    /// Assigned first in the constructor because CreateCommonControlItem reads it while the
    /// initiative list is being built.
    /// </summary>
    private ICEStringLocalizer _localizer;

    /// <summary>
    /// The command key passed by the subclass; it is also the localization key for the caption.
    /// </summary>
    public string CommandType { get; }

    public CommandsOtherParameter(ICEStringLocalizer localizer, DeviceVersion version, string commandType)
        : base(null, null)
    {
        _localizer = localizer;
        // Items "0" and "1" each carry the OBIS tag that CommonMethods resolves for its method key
        // and this version's symbol.
        var editorOtherParametersSelection = Editor.CreateCommonListBox(new object[] { new ParameterItem("0", "0", localizer["COMMAND_VIOLATION_COUNER_RESET_Duration"], null, new List<Tag>
        {
            CommonMethods.GetTagObis("METHOD_DEVIATIONS_DURATION", version.Symbol)
        }), new ParameterItem("1", "1", localizer["COMMAND_VIOLATION_COUNER_RESET_Count"], null, new List<Tag>
        {
            CommonMethods.GetTagObis("METHOD_DEVIATIONS_COUNT", version.Symbol)
        }) });
        // Seven items that every version gets: three voltages, three currents and apparent power.
        var cemInitiativeOutPutMess = new List<ParameterItem>
        {
            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Voltage1),
            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Voltage2),
            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Voltage3),
            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Current1),
            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Current2),
            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Current3),
            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.PowerApparent)
        };
        // CE401 symbols add only two calculated values and skip all later branches.
        if (version.Symbol.Contains("CE401"))
        {
            cemInitiativeOutPutMess.AddRange(new[]
            {
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Current2CalculatedValue),
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.PowerApparent2CalculatedValue)
            });
        }
        else
        {
            // Every other symbol adds seven power, cos φ and limit items, so "CE307 (SPODES v2)"
            // ends with 14 items in total.
            cemInitiativeOutPutMess.AddRange(new[]
            {
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.PowerActive),
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.PowerReactive),
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.CosF),
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.PowerUserUpperLimitSection1),
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.PowerUserExcessSection1),
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.CosFUpperLimitSection1),
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Current2CalculatedValue)
            });
            // SPODES v4 symbols add four more section-2 and calculated items. "CE307 (SPODES v4)"
            // therefore has at least 18 items before the phase and CEx10 checks.
            if (version.Symbol.Contains("SPODES v4"))
            {
                cemInitiativeOutPutMess.AddRange(new[]
                {
                    CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.PowerUserUpperLimitSection2),
                    CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.PowerUserExcessSection2),
                    CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.CosFUpperLimitSection2),
                    CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.PowerApparent2CalculatedValue)
                });
                // The break adds the three calculated phase items at most once, even if several
                // MetersPhase3 entries occur in the symbol.
                foreach (var metersPhase3 in Constants.MetersPhase3)
                {
                    if (version.Symbol.Contains(metersPhase3))
                    {
                        cemInitiativeOutPutMess.AddRange(new[]
                        {
                            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.PowerActive2CalculatedValue),
                            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.PowerReactive2CalculatedValue),
                            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.CosF2CalculatedValue)
                        });
                        break;
                    }
                }

                // TemperatureIc is added when any MetersCEx10 entry occurs in the symbol.
                if (Constants.MetersCEx10.Any(a => version.Symbol.Contains(a)))
                {
                    cemInitiativeOutPutMess.Add(CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState
                        .TemperatureIc));
                }
            }
        }

        var editorInitiativeParametersSelection = Editor.CreateCommonListBoxObjectValue(cemInitiativeOutPutMess.ToArray<object>());

        CommandType = commandType;
        base.Visible = true;
        base.State = ParameterState.NotError;
        base.ParameterAccessLevel = ParameterAccessLevel.Administrator;
        base.Editable = true;

        base.Caption = localizer[commandType];
        base.Values = new ObservableCollection<ParameterValue>
        {
            new ParameterValue()
            {
                // Only the violation reset and initiative reset keys get an editor. The listed
                // null arms and the default, which covers keys such as
                // COMMAND_REGISTER_MONITOR_EVENTS_RESET, give none.
                Editor = commandType switch
                {
                    "COMMAND_VIOLATION_COUNER_RESET" => editorOtherParametersSelection,
                    "COMMAND_CURRENT_CAPTURE" => null,
                    "COMMAND_CRIMP_ELECTRONIC_SEALS" => null,
                    "COMMAND_DELAYED_CRIMP_ELECTRONIC_SEALS" => null,
                    "COMMAND_CLEARING_MAGNETIC_FIELD" => null,
                    "COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES" => editorInitiativeParametersSelection,
                    "COMMAND_RESET_SAVINGS_BLOCK" => null,
                    "COMMAND_TILT_SENSOR_ANGEL_LIMIT_RESET" => null,
                    _ => null
                },
                Value = null
            }
        };
    }

    /// <summary>
    /// Uses the enum name as the symbol. For example, Voltage1 gives an item whose first two
    /// arguments are "Voltage1" and whose text comes from the key "INITIATIVE_MESSAGE_Voltage1".
    /// </summary>
    private ParameterItem CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState symbol)
    {
        return CreateCommonControlItem(symbol.ToString(), "INITIATIVE_MESSAGE");
    }

    private ParameterItem CreateCommonControlItem(string symbol, string pref)
    {
        return new ParameterItem(symbol, symbol, _localizer[pref + "_" + symbol]);
    }
}
