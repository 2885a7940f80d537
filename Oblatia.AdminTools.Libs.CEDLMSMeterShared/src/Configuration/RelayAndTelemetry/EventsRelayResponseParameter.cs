/*
 * Defines an abstract base for a parameter that chooses which relay responds to events: the load
 * relay or one of three signal relays. It offers a single editable list-box value with four items.
 * Each item pairs a RelayType name with that enum's integer as text, a localized caption and the
 * tags from two state keys for that relay: a register-monitor-thresholds key and an
 * events-filter-disconnection key. The parameter starts Disabled, and it is open to the user and
 * installer access levels. The localizer is used only while building the captions and is not
 * stored.
 */
using System.Linq;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry
{
    public abstract class EventsRelayResponseParameter : CommonParameter
    {
        /// <summary>
        /// Both base arguments are null, so this class supplies nothing to the CommonParameter base
        /// constructor and sets everything itself afterwards.
        /// </summary>
        public EventsRelayResponseParameter(ICEStringLocalizer localizer) : base(null, null)
        {
            // The parameter starts Disabled, and nothing in this class enables it, so any state
            // change must come from derived classes or callers.
            this.State = ParameterState.Disabled;
            // The flags are combined with bitwise OR, so one value grants both the user and the
            // installer access level.
            this.ParameterAccessLevel = ParameterAccessLevel.AccessForUser | ParameterAccessLevel.AccessForInstaller;
            this.RelationKey = "EVENT_RELAY_RESPONSE";

            // The collection has exactly one ParameterValue, and the choice among relays lives in
            // its editor's items. For example, the Telemetry_2 item carries the name
            // "Telemetry_2", its underlying integer as decimal text, the RelaySignal2 caption and
            // the tags of the two SIGNALRELAY2 keys.
            this.Values = new System.Collections.ObjectModel.ObservableCollection<ParameterValue>
            {
                new ParameterValue
                {
                    // A null value means no relay is selected until one is set or read.
                    Value = null,
                    Editor = Editor.CreateCommonListBoxObjectValue(
                        new ParameterItem(
                            RelayType.NotConnected.ToString(),
                            ((int)RelayType.NotConnected).ToString(),
                            localizer["LIMITER_RELAY_RelayLoad"],
                            null,
                            CommonMethods.GetTagObis(new[]
                                {
                                    "ST_REGISTER_MONITOR_THRESOLDS_LOADRELAY1",
                                    "ST_EVENTS_FILTER_DISCONNECTION_LOADRELAY1"
                                }
                            ).ToArray()
                        ),
                        new ParameterItem(
                            RelayType.Telemetry_1.ToString(),
                            ((int)RelayType.Telemetry_1).ToString(),
                            localizer["LIMITER_RELAY_RelaySignal1"],
                            null,
                            CommonMethods.GetTagObis(new[]
                                {
                                    "ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY1",
                                    "ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY1"
                                }
                            ).ToArray()
                        ),
                        new ParameterItem(
                            RelayType.Telemetry_2.ToString(),
                            ((int)RelayType.Telemetry_2).ToString(),
                            localizer["LIMITER_RELAY_RelaySignal2"],
                            null,
                            CommonMethods.GetTagObis(new[]
                                {
                                    "ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY2",
                                    "ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY2"
                                }
                            ).ToArray()
                        ),
                        new ParameterItem(
                            RelayType.Telemetry_3.ToString(),
                            ((int)RelayType.Telemetry_3).ToString(),
                            localizer["LIMITER_RELAY_RelaySignal3"],
                            null,
                            CommonMethods.GetTagObis(new[]
                                {
                                    "ST_REGISTER_MONITOR_THRESOLDS_SIGNALRELAY3",
                                    "ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY3"
                                }
                            ).ToArray()
                        )
                    ),
                    Editable = true
                }
            };
        }
    }
}
