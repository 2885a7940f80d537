/*
 * Declares the load relay's state parameters: its relay state, control state, hardware switch
 * position, open counter and arbitrator last result. Each class only fixes metadata and
 * constructor arguments for a shared base type. Most carry a HES state key template through
 * AtMeta. The control state and the arbitrator result pass "LOADRELAY" as their relay name, which
 * is RelayType.LoadRelay upper-cased.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelayLoadCurrentState
{
    /// <summary>
    /// The "ST_DIO_{RELAY}" key is a template. Its {RELAY} placeholder is left unfilled here and is
    /// resolved against the relay name elsewhere.
    /// </summary>
    [AtLibraryKey("AT_DIO_LOADRELAY1_STATE_PARAMETER")]
    [AtCaptionLocalizationKey("AT_DIO_LOADRELAY1_STATE_PARAMETER_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DIO_{RELAY}")]

    public class DIO_LOADRELAY1 : RelayState
    {
        public DIO_LOADRELAY1(ICEStringLocalizer localizer) : base(localizer)
        { }
    }

    [AtLibraryKey("AT_DIO_LOADRELAY1_CONTROLSTATE_PARAMETER")]
    [AtCaptionLocalizationKey("AT_DIO_LOADRELAY1_CONTROLSTATE_PARAMETER_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DIO_{RELAY}_CONTROLSTATE")]

    public class DIO_LOADRELAY1_CONTROLSTATE : RelayControlState
    {
        /// <summary>
        /// The relay name is built from the enum rather than typed as a literal, so it follows
        /// RelayType.LoadRelay if that enum member is renamed.
        /// </summary>
        public DIO_LOADRELAY1_CONTROLSTATE(ICEStringLocalizer localizer) : base(localizer, RelayType.LoadRelay.ToString().ToUpper())
        {
        }
    }

    /// <summary>
    /// Unlike the other keys in this file, this state key has no {RELAY} placeholder, so it names
    /// one fixed device symbol.
    /// </summary>
    [AtLibraryKey("AT_DIO_LOADRELAY1_SWITCH_POSITION_PARAMETER")]
    [AtCaptionLocalizationKey("AT_DIO_LOADRELAY1_SWITCH_POSITION_PARAMETER_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DIO_HW_SWITCH_POSITION_RELAY")]

    public class DIO_HW_SWITCH_POSITION_RELAY : RelaySwitchPosition
    {
        public DIO_HW_SWITCH_POSITION_RELAY(ICEStringLocalizer localizer) : base(localizer)
        {
        }
    }

    [AtLibraryKey("AT_DIO_LOADRELAY1_OPEN_COUNTER_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DIO_{RELAY}_OPEN_COUNTER")]
    [AtCaptionLocalizationKey("AT_DIO_LOADRELAY1_OPEN_COUNTER_PARAMETER_CAPTION")]

    public class DIO_LOADRELAY1_OPEN_COUNTER : NumberEditorReadOnlyCommonParameter
    {
        /// <summary>
        /// The read-only number editor is given uint as the type of the counter value.
        /// </summary>
        public DIO_LOADRELAY1_OPEN_COUNTER() : base(typeof(uint))
        {

        }
    }

    /// <summary>
    /// No HES state key or caption attribute is declared here. The only per-relay input is the
    /// relay name passed to the base.
    /// </summary>
    [AtLibraryKey("AT_DIO_LOADRELAY1_ARBITRATOR_LAST_RESULT_PARAMETER")]
    public class DIO_LOADRELAY1_ARBITR_LAST_RESULT : RelayArbitrLastResult
    {
        public DIO_LOADRELAY1_ARBITR_LAST_RESULT() : base(RelayType.LoadRelay.ToString().ToUpper())
        {
        }
    }
}
