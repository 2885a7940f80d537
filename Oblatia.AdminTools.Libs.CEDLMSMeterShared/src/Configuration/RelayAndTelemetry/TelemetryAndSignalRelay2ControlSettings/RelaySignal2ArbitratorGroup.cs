/*
 * Builds the arbitrator group for signal relay 2 from eight injected arbitrator parameters. It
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

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay2ControlSettings
{
    public class RelaySignal2ArbitratorGroup : ArbitratorGroup
    {
        /// <summary>
        /// The base receives the key "ST_ARBITRATOR_SIGNALRELAY2" and then the parameters in a
        /// fixed order: manual first, then local limits 1 to 7. The relay 3 group follows the same
        /// order with its own key and parameter types.
        /// </summary>
        public RelaySignal2ArbitratorGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version,
            Signal2ArbitrManualParameter ARBITR_MANUAL,
            Signal2ArbitrLocalLimit1Parameter ARBITR_LOCAL_1,
            Signal2ArbitrLocalLimit2Parameter ARBITR_LOCAL_2,
            Signal2ArbitrLocalLimit3Parameter ARBITR_LOCAL_3,
            Signal2ArbitrLocalLimit4Parameter ARBITR_LOCAL_4,
            Signal2ArbitrLocalLimit5Parameter ARBITR_LOCAL_5,
            Signal2ArbitrLocalLimit6Parameter ARBITR_LOCAL_6,
            Signal2ArbitrLocalLimit7Parameter ARBITR_LOCAL_7)
        : base(runtime, localizer, version, "ST_ARBITRATOR_SIGNALRELAY2", ARBITR_MANUAL, ARBITR_LOCAL_1, ARBITR_LOCAL_2, ARBITR_LOCAL_3, ARBITR_LOCAL_4, ARBITR_LOCAL_5, ARBITR_LOCAL_6, ARBITR_LOCAL_7)
        {
        }
    }
}
