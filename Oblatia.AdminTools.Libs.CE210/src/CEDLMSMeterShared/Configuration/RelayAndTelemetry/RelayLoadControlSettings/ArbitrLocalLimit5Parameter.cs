/*
 * Creates an ArbitratorParameter tied to the fixed key string "ARBITR_Local_Limit5_I_Balances",
 * using the supplied localizer.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.RelayLoadControlSettings;

[AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_5")]
public class ArbitrLocalLimit5Parameter : ArbitratorParameter
{
    public ArbitrLocalLimit5Parameter(ICEStringLocalizer localizer) : base(localizer, "ARBITR_Local_Limit5_I_Balances")
    {
    }
}
