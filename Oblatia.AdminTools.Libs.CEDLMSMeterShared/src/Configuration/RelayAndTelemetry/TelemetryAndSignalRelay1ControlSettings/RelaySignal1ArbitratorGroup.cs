/*
 * Instantiates the shared arbitrator group for the first signal relay. It passes the arbitrator
 * key and one manual parameter followed by seven local-limit parameters to ArbitratorGroup in
 * fixed order.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.Common;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay1ControlSettings
{
    public class RelaySignal1ArbitratorGroup : ArbitratorGroup
    {
        /// <summary>
        /// The key "ST_ARBITRATOR_SIGNALRELAY1" is the same one RelaySignal1Page passes to its
        /// base. The parameter order (manual, then local 1 to 7) must match the order
        /// ArbitratorGroup expects.
        /// </summary>
        public RelaySignal1ArbitratorGroup(Runtime runtime,
             ICEStringLocalizer localizer,
             DeviceVersion version,
             Signal1ArbitrManualParameter ARBITR_MANUAL,
             Signal1ArbitrLocalLimit1Parameter ARBITR_LOCAL_1,
             Signal1ArbitrLocalLimit2Parameter ARBITR_LOCAL_2,
             Signal1ArbitrLocalLimit3Parameter ARBITR_LOCAL_3,
             Signal1ArbitrLocalLimit4Parameter ARBITR_LOCAL_4,
             Signal1ArbitrLocalLimit5Parameter ARBITR_LOCAL_5,
             Signal1ArbitrLocalLimit6Parameter ARBITR_LOCAL_6,
             Signal1ArbitrLocalLimit7Parameter ARBITR_LOCAL_7
            ) :

              base(runtime, localizer, version, "ST_ARBITRATOR_SIGNALRELAY1", ARBITR_MANUAL, ARBITR_LOCAL_1, ARBITR_LOCAL_2, ARBITR_LOCAL_3, ARBITR_LOCAL_4, ARBITR_LOCAL_5, ARBITR_LOCAL_6, ARBITR_LOCAL_7)
        { }
    }
}
