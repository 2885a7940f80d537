/*
 * Shared base for the administrator-only "other" commands. Each subclass passes only a command
 * type string, which serves as both the caption key and the selector of the single value's editor.
 * The constructor builds two candidate editors: a duration/count list tagged with per-version
 * method tags, and a list of initiative-message states whose content depends on substrings of the
 * version symbol. The switch then attaches one of them or none.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

public class CommandsOtherParameter : CommonParameter
{
    private ICEStringLocalizer _localizer;

    public string CommandType { get; }

    public CommandsOtherParameter(ICEStringLocalizer localizer, DeviceVersion version, string commandType)
        : base(null, null)
    {
        // Must be assigned before the initiative items are created, because
        // CreateCommonControlItem reads _localizer.
        _localizer = localizer;
        // Two items with values "0" and "1", labelled duration and count. Each carries the tag
        // CommonMethods.GetTagObis returns for its method symbol under this version's symbol.
        var initMessageSpecVersionEditor =
            Editor.CreateCommonListBox(new ParameterItem("0", "0",
                    localizer["COMMAND_VIOLATION_COUNER_RESET_Duration"],
                    null,
                    [CommonMethods.GetTagObis("METHOD_DEVIATIONS_DURATION", version.Symbol)]),
                new ParameterItem("1", "1", localizer["COMMAND_VIOLATION_COUNER_RESET_Count"],
                    null,
                    [CommonMethods.GetTagObis("METHOD_DEVIATIONS_COUNT", version.Symbol)]));
        // Seven states common to every version; the branches below append more according to
        // substrings of version.Symbol.
        var initiativeMessages = new List<ParameterItem>()
        {
            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState
                .OUT_INIT_MODE),
            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState
                .OUT_INIT_START_END_CUT),
            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState
                .OUT_INIT_RESET_LIMIT_POWER),
            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState
                .OUT_INIT_LEVEL_TRANS_DEC_ON),
            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState
                .OUT_INIT_LEVEL_TRANS_JUMP_INCR_OFF),
            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState
                .OUT_INIT_LEVEL_STATE_INCR_OFF),
            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState
                .OUT_INIT_LEVEL_STATE_DEC_ON)
        };
        // "CE401" versions get two extra states. All others get seven, plus four more when the
        // symbol contains "SPODES v4". For example, "CE210 (SPODES v4)" does not contain "CE401",
        // so it reaches 7 + 7 + 4 = 18 items, plus whatever the two Constants checks add.
        if (version.Symbol.Contains("CE401"))
        {
            initiativeMessages.AddRange(new[]
            {
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState
                    .OUT_INIT_MODULE_REGISTR),
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState
                    .OUT_INIT_POWER_STATE_INCR_OFF)
            });
        }
        else
        {
            initiativeMessages.AddRange(new[]
            {
                CreateInitiativeMessageCommonControlItem(
                    InitiativeOutputCurrentState.OUT_INIT_SIDE_MAGNET_ON),
                CreateInitiativeMessageCommonControlItem(
                    InitiativeOutputCurrentState.OUT_INIT_SIDE_MAGNET_OFF),
                CreateInitiativeMessageCommonControlItem(
                    InitiativeOutputCurrentState.OUT_INIT_POWER_GRID_ON),
                CreateInitiativeMessageCommonControlItem(
                    InitiativeOutputCurrentState.OUT_INIT_POWER_GRID_OFF),
                CreateInitiativeMessageCommonControlItem(
                    InitiativeOutputCurrentState.OUT_INIT_CUT_CHANGE_PROFILE),
                CreateInitiativeMessageCommonControlItem(
                    InitiativeOutputCurrentState.OUT_INIT_CUT_COVER_OPEN),
                CreateInitiativeMessageCommonControlItem(
                    InitiativeOutputCurrentState.OUT_INIT_MODULE_REGISTR)
            });
            if (version.Symbol.Contains("SPODES v4"))
            {
                initiativeMessages.AddRange(new[]
                {
                    CreateInitiativeMessageCommonControlItem(
                        InitiativeOutputCurrentState.OUT_INIT_MODULE_INOUT_CASE),
                    CreateInitiativeMessageCommonControlItem(
                        InitiativeOutputCurrentState.OUT_INIT_POWER_NETWORK_CUT_ON),
                    CreateInitiativeMessageCommonControlItem(
                        InitiativeOutputCurrentState.OUT_INIT_POWER_NETWORK_CUT_OFF),
                    CreateInitiativeMessageCommonControlItem(
                        InitiativeOutputCurrentState.OUT_INIT_POWER_STATE_INCR_OFF)
                });
                // The break stops after the first matching phase-3 entry, so the three battery
                // states are added at most once.
                foreach(var str in Constants.MetersPhase3)
                {
                    if(version.Symbol.Contains(str))
                    {
                        initiativeMessages.AddRange(new[]
                        {
                            CreateInitiativeMessageCommonControlItem(
                                InitiativeOutputCurrentState.OUT_INIT_BATT_LOW),
                            CreateInitiativeMessageCommonControlItem(
                                InitiativeOutputCurrentState.OUT_INIT_CTR_BATT_LOW),
                            CreateInitiativeMessageCommonControlItem(
                                InitiativeOutputCurrentState.OUT_INIT_RTC_BATT_LOW)
                        });
                        break;
                    }
                }
                // The tilt-sensor limit state is added once if the symbol contains any entry of
                // Constants.MetersCEx10.
                if (Constants.MetersCEx10.Any((a) => version.Symbol.Contains(a)))
                {
                    initiativeMessages.Add(CreateInitiativeMessageCommonControlItem(
                        InitiativeOutputCurrentState.OUT_INIT_ACT_TILT_SENSOR_LIMIT));
                }
            }
        }

        // Items become list-box entries in the order added, so the common seven always come first.
        var initiativeMessagesEditor = Editor.CreateCommonListBoxObjectValue(initiativeMessages.ToArray());

        CommandType = commandType;
        Visible = true;
        State = ParameterState.SUCCESS;
        ParameterAccessLevel = ParameterAccessLevel.Administrator;
        Editable = true;
        // The command type doubles as the localization key for the caption.
        Caption = localizer[commandType];
        Values = new ObservableCollection<ParameterValue>()
        {
            new ()
            {
                // Only the violation-counter and initiative-message resets get an editor. Every
                // other command type, listed or not, gets null, and the value itself starts as
                // null.
                Editor = commandType switch
                {
                    "COMMAND_VIOLATION_COUNER_RESET" => initMessageSpecVersionEditor,
                    "COMMAND_CURRENT_CAPTURE" => null,
                    "COMMAND_CRIMP_ELECTRONIC_SEALS" => null,
                    "COMMAND_DELAYED_CRIMP_ELECTRONIC_SEALS" => null,
                    "COMMAND_CLEARING_MAGNETIC_FIELD" => null,
                    "COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES" => initiativeMessagesEditor,
                    "COMMAND_RESET_SAVINGS_BLOCK" => null,
                    "COMMAND_TILT_SENSOR_ANGEL_LIMIT_RESET" => null,
                    _ => null
                },
                Value = null
            }
        };
    }

    private ParameterItem CreateInitiativeMessageCommonControlItem(
        InitiativeOutputCurrentState symbol)
    {
        return CreateCommonControlItem(symbol.ToString(),
            "INITIATIVE_MESSAGE");
    }

    private ParameterItem CreateCommonControlItem(string symbol, string pref)
    {
        // The item's value and id are both the enum name. Its label key joins prefix and name, for
        // example INITIATIVE_MESSAGE and OUT_INIT_MODE give "INITIATIVE_MESSAGE_OUT_INIT_MODE".
        return new(symbol, symbol, _localizer[pref + "_" + symbol]);
    }
}
