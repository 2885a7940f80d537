/*
 * Builds the arbitrator group for signal relay 3 from eight injected arbitrator parameters. It
 * hands them, with its arbitrator key, to ArbitratorGroup, which holds all of the group's
 * behaviour.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay3ControlSettings
{
    public class RelaySignal3ArbitratorGroup : ArbitratorGroup
    {
        /// <summary>
        /// The base receives "ST_ARBITRATOR_SIGNALRELAY3" and then the manual parameter followed by
        /// local limits 1 to 7. This is the same order the relay 2 group uses, so the base can
        /// treat both relays alike.
        /// </summary>
        public RelaySignal3ArbitratorGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version,
            Signal3ArbitrManualParameter ARBITR_MANUAL,
            Signal3ArbitrLocalLimit1Parameter ARBITR_LOCAL_1,
            Signal3ArbitrLocalLimit2Parameter ARBITR_LOCAL_2,
            Signal3ArbitrLocalLimit3Parameter ARBITR_LOCAL_3,
            Signal3ArbitrLocalLimit4Parameter ARBITR_LOCAL_4,
            Signal3ArbitrLocalLimit5Parameter ARBITR_LOCAL_5,
            Signal3ArbitrLocalLimit6Parameter ARBITR_LOCAL_6,
            Signal3ArbitrLocalLimit7Parameter ARBITR_LOCAL_7)
        : base(runtime, localizer, version, "ST_ARBITRATOR_SIGNALRELAY3", ARBITR_MANUAL, ARBITR_LOCAL_1, ARBITR_LOCAL_2, ARBITR_LOCAL_3, ARBITR_LOCAL_4, ARBITR_LOCAL_5, ARBITR_LOCAL_6, ARBITR_LOCAL_7)
        {
        }
    }
}
