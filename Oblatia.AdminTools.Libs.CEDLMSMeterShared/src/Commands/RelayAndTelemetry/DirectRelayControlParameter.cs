/*
 * Defines direct relay control commands as one-value parameters whose combo box lists switching
 * actions for a relay. The abstract base builds both action lists from localized strings. It picks
 * the two-item load list or the four-item signal list by comparing the relay type string that the
 * subclass passes. Each of the four concrete classes only supplies that string, and its attributes
 * give the library key, the caption key, its relay's HES state key and numbered meta entries
 * matching its combo positions.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.RelayAndTelemetry
{
    /// <summary>
    /// Base for direct relay commands; RelayType selects the option set of the single value.
    /// </summary>
    public abstract class DirectRelayControlParameter : CommonParameter
    {
        /// <summary>
        /// Set once from the subclass argument. Only an exact match to "RELAY_DIRECT_CONTROL_LOAD"
        /// gets the load list; any other string, null included, gets the signal list.
        /// </summary>
        public string RelayType { get; }
        public DirectRelayControlParameter(ICEStringLocalizer localizer, string relayType) :
            base(tags: null)
        {
            RelayType = relayType;

            // Item order matches the numbered meta keys of the load class: position 0 is turn on,
            // 1 is turn off.
            var loadMenmonicsEditor = Editor.CreateCommonComboBox(
                [
                    localizer["RELAY_REMOTE_TurnOn"],
                    localizer["RELAY_REMOTE_TurnOff"]
                ]
            );

            // Four items at positions 0 to 3, matching the meta keys 0 to 3 on each signal relay
            // class.
            var signalsMenmonicsEditor = Editor.CreateCommonComboBox(
                [
                    localizer["RELAY_REMOTE_TurnOnByEvents"],
                    localizer["RELAY_REMOTE_TurnOffByEvents"],
                    localizer["RELAY_REMOTE_CloseContacts"],
                    localizer["RELAY_REMOTE_OpenContacts"]

                ]
            );

            Visible = true;
            State = ParameterState.Unknown;
            // Direct relay commands require access level 4.
            ParameterAccessLevel = ParameterAccessLevel.AllowedLevel4;
            Editable = true;

            // A single value with no tag that starts as null, so no action is selected until one
            // is chosen or set.
            Values = new()
            {
                new()
                {
                    // Only the load relay uses the two-option list; signal relays use four
                    // options, so index meanings differ between them.
                    Editor = relayType == "RELAY_DIRECT_CONTROL_LOAD"?loadMenmonicsEditor:signalsMenmonicsEditor,
                    Value = null
                }
            };
        }
    }

    /// <summary>
    /// Numbered meta keys 0 and 1 cover the two load combo positions, and HES_STATE_KEY names the
    /// load relay's state entry.
    /// </summary>
    [AtLibraryKey("AT_COMMAND_DIRECT_LOAD_RELAY")]
    [AtCaptionLocalizationKey("RELAY_DIRECT_CONTROL_LOAD")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DIO_LOADRELAY1")]
    [AtMeta<string>("0", "FUNC_RELAY_TURN_ON")]
    [AtMeta<string>("1", "FUNC_RELAY_TURN_OFF")]
    public class DirectLoadRelayControlParameter : DirectRelayControlParameter
    {
        public DirectLoadRelayControlParameter(ICEStringLocalizer localizer) : base(localizer, "RELAY_DIRECT_CONTROL_LOAD")
        {
        }
    }

    /// <summary>
    /// Signal relays 1 to 3 differ only in their keys and relay type string, and each carries four
    /// numbered meta entries.
    /// </summary>
    [AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL1_RELAY")]
    [AtCaptionLocalizationKey("RELAY_DIRECT_CONTROL_SIGNAL_1")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DIO_SIGNALRELAY1")]
    [AtMeta<string>("0", "FUNC_RELAY_TURN_ON")]
    [AtMeta<string>("1", "FUNC_RELAY_TURN_OFF")]
    [AtMeta<string>("2", "FUNC_RELAY_CLOSE_CONTACTS")]
    [AtMeta<string>("3", "FUNC_RELAY_OPEN_CONTACTS")]
    public class DirectSignal1RelayControlParameter : DirectRelayControlParameter
    {
        public DirectSignal1RelayControlParameter(ICEStringLocalizer localizer) : base(localizer, "RELAY_DIRECT_CONTROL_SIGNAL_1")
        {
        }
    }

    [AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL2_RELAY")]
    [AtCaptionLocalizationKey("RELAY_DIRECT_CONTROL_SIGNAL_2")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DIO_SIGNALRELAY2")]
    [AtMeta<string>("0", "FUNC_RELAY_TURN_ON")]
    [AtMeta<string>("1", "FUNC_RELAY_TURN_OFF")]
    [AtMeta<string>("2", "FUNC_RELAY_CLOSE_CONTACTS")]
    [AtMeta<string>("3", "FUNC_RELAY_OPEN_CONTACTS")]
    public class DirectSignal2RelayControlParameter : DirectRelayControlParameter
    {
        public DirectSignal2RelayControlParameter(ICEStringLocalizer localizer) : base(localizer, "RELAY_DIRECT_CONTROL_SIGNAL_2")
        {
        }
    }

    [AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL3_RELAY")]
    [AtCaptionLocalizationKey("RELAY_DIRECT_CONTROL_SIGNAL_3")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DIO_SIGNALRELAY3")]
    [AtMeta<string>("0", "FUNC_RELAY_TURN_ON")]
    [AtMeta<string>("1", "FUNC_RELAY_TURN_OFF")]
    [AtMeta<string>("2", "FUNC_RELAY_CLOSE_CONTACTS")]
    [AtMeta<string>("3", "FUNC_RELAY_OPEN_CONTACTS")]
    public class DirectSignal3RelayControlParameter : DirectRelayControlParameter
    {
        public DirectSignal3RelayControlParameter(ICEStringLocalizer localizer) : base(localizer, "RELAY_DIRECT_CONTROL_SIGNAL_3")
        {
        }
    }

}
