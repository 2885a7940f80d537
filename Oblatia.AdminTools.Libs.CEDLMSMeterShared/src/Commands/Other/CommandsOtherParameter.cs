/*
 * Builds one write parameter for a meter command, chosen by the command-type string that each
 * subclass passes in. That string is the localizer key for the caption and also the switch key
 * that picks the value editor. The editor is a duration/count list box for the violation counter
 * reset, a list of initiative message states for resetting initiative output messages, and none
 * otherwise. The initiative message list depends on the version symbol, so CE401 meters, SPODES v4
 * meters and others get different states. Item captions come from the stored localizer.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other
{
    public class CommandsOtherParameter : CommonParameter
    {
        /// <summary>
        /// The key passed by the subclass; it is also the caption key and selects the editor.
        /// </summary>
        public string CommandType { get; }

        /// <summary>
        /// Kept so CreateCommonControlItem can localize item captions. It is assigned first because
        /// the list built below already calls that method.
        /// </summary>
        private ICEStringLocalizer _localizer;

        public CommandsOtherParameter(ICEStringLocalizer localizer, DeviceVersion version, string commandType) : base(null, null)
        {
            _localizer = localizer;

            // Item ids "0" and "1" select duration or count. Each item carries the tag that
            // CommonMethods.GetTagObis returns for its method and this version's symbol.
            var resetViolationCntTypeCBox = Editor.CreateCommonListBox(
                new ParameterItem("0", "0", localizer["COMMAND_VIOLATION_COUNER_RESET_Duration"], tags: [CommonMethods.GetTagObis("METHOD_DEVIATIONS_DURATION", version.Symbol)]),
                new ParameterItem("1", "1", localizer["COMMAND_VIOLATION_COUNER_RESET_Count"], tags: [CommonMethods.GetTagObis("METHOD_DEVIATIONS_COUNT", version.Symbol)])
            );

            // Seven states that every version offers; the branches below append more.
            var initiativeMessageListBox = new List<ParameterItem>()
            {
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Alarm),
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Deviation),
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Opening),
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.EnableOutput1),
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.DisableOutput1),
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.EnableOutput2),
                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.DisableOutput2),
            };
            // CE401 symbols get two more states, nine in all.
            if (version.Symbol.Contains("CE401"))
            {
                initiativeMessageListBox.AddRange(
                [
                    CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.MagneticInfluence),
                    CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Low_clock),
                ]);
            }
            else
            {
                // Any other symbol gets seven more, fourteen in all. For "CE208 (SPODES v2)" the
                // list stops here.
                initiativeMessageListBox.AddRange(
                    [
                        CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Minuses),
                        CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Activity),
                        CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Removal_cover),
                        CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Effects),
                        CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Active_commands),
                        CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Power_quality),
                        CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.MagneticInfluence)
                    ]);
                // SPODES v4 adds the input states and low clock. So "CE208 (SPODES v4)" has at
                // least eighteen states, and more if its symbol matches an entry in the phase or
                // CEx10 lists.
                if (version.Symbol.Contains("SPODES v4"))
                {
                    initiativeMessageListBox.AddRange(
                        [
                            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Input_state_L1),
                            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Input_state_L2),
                            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Input_state_L3),
                            CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Low_clock),
                        ]);

                    // The break stops at the first matching entry, so the three phase states are
                    // added only once even if the symbol contains several entries.
                    foreach (var s in Constants.MetersPhase3)
                    {
                        if (version.Symbol.Contains(s))
                        {
                            initiativeMessageListBox.AddRange(
                            [
                                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Phase1),
                                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Phase2),
                                CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Phase3),
                            ]);
                            break;
                        }
                    }
                    if (Constants.MetersCEx10.Any(a => version.Symbol.Contains(a)))
                    {
                        initiativeMessageListBox.Add(CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState.Change_angle_limit));
                    }
                }
            }
            // Built for every command, but the switch below uses it only for the initiative
            // message reset.
            var ictivaeMessageCBox = Editor.CreateCommonListBoxObjectValue(initiativeMessageListBox.ToArray());

            CommandType = commandType;

            Visible = true;

            State = ParameterState.Unchanged;
            ParameterAccessLevel = ParameterAccessLevel.Write;
            Editable = true;

            // The command type doubles as the caption key.
            Caption = localizer[commandType];

            // A single value holding no data; only its editor differs from one command to another.
            Values = new ObservableCollection<ParameterValue>
            {
                new ()
                {
                    // Commands with no matching arm, such as the reset of register monitor events,
                    // fall to the default and get no editor, the same as the listed null arms.
                    Editor = commandType switch
                    {
                        "COMMAND_VIOLATION_COUNER_RESET" => resetViolationCntTypeCBox,
                        "COMMAND_CURRENT_CAPTURE" => null,
                        "COMMAND_CRIMP_ELECTRONIC_SEALS" => null,
                        "COMMAND_DELAYED_CRIMP_ELECTRONIC_SEALS" => null,
                        "COMMAND_CLEARING_MAGNETIC_FIELD" => null,
                        "COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES" => ictivaeMessageCBox,
                        "COMMAND_RESET_SAVINGS_BLOCK" => null,
                        "COMMAND_TILT_SENSOR_ANGEL_LIMIT_RESET" => null,


                        _ => null,
                    },
                    Value = null
                }
            };
        }

        /// <summary>
        /// Uses the enum member name as the symbol. For example, Alarm gives id and value "Alarm"
        /// with caption key "INITIATIVE_MESSAGE_Alarm".
        /// </summary>
        private ParameterItem CreateInitiativeMessageCommonControlItem(InitiativeOutputCurrentState symbol)
        {
            return CreateCommonControlItem(symbol.ToString(), "INITIATIVE_MESSAGE");
        }

        /// <summary>
        /// Id and value are the same symbol. Tags are left null, unlike the violation counter
        /// items.
        /// </summary>
        private ParameterItem CreateCommonControlItem(string symbol, string pref)
        {
            return new(symbol, symbol, _localizer[$"{pref}_{symbol}"], tags: null);
        }
    }
}
