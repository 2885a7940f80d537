/*
 * Defines the network quality page for the device versions listed in its attributes, along with
 * its voltage deviation group. The page takes six injected groups and, during Exchange, asks each
 * GroupEx among them to handle the action one after another in a fixed order.
 * VoltageDeviationParametersGroup picks which deviation rows to show from the device version
 * symbol. Line-to-line rows go to CE401, per-phase and line rows go to three-phase SPODES v4
 * meters, per-phase rows go to three-phase SPODES v2 meters, and one aggregate row goes to
 * everything else. All seven deviation parameters are injected either way, but only the chosen
 * ones join the group and get read.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.NetworkQualityParameters
{
    [AtLibraryKey("AT_NETWORK_QUALITY_PARAMETERS_PAGE")]
    [AtNode("AT_LIB_NODE_STATE/AT_LIB_NODE_STATE_NETWORK_QUALITY_PARAMETERS", TreeNodesType.Parameters)]
    [AtDeviceVersion("CE207 (SPODES v4)")]
    [AtDeviceVersion("CE207 (SPODES v2)")]
    [AtDeviceVersion("CE208 (SPODES v2)")]
    [AtDeviceVersion("CE208 (SPODES v4)")]
    [AtDeviceVersion("CE308 (SPODES v2)")]
    [AtDeviceVersion("CE308 (SPODES v4)")]
    [AtDeviceVersion("CE307 (SPODES v2)")]
    [AtDeviceVersion("CE307 (SPODES v4)")]
    [AtDeviceVersion("CE210 (SPODES v4)")]
    [AtDeviceVersion("CE310 (SPODES v4)")]
    [AtDeviceVersion("CE401 (SPODES v4)")]
    public class VoltageDeviationPage : Page
    {
        public VoltageDeviationPage(ICEStringLocalizer localizer, DeviceVersion version,
            NetworkQualityStatusParametersGroup networkQualityStatusParametersGroup,
            PowerOnIntegrationIntervalParametersGroup powerOnIntegrationIntervalParametersGroup,
            VoltageDeviationParametersGroup voltageDeviationParametersGroup,
            DailyMaxPowerActiveOnIntegrationIntervalParametersGroup dailyMaxPowerActiveOnIntegrationIntervalParametersGroup,
            ReactivePowerFactorParametersGroup reactivePowerFactorParametersGroup,
            BreachDurationAndCountParametersGroup breachDurationAndCountParametersGroup)
        {
            // The page as a whole is not editable, even though the two-column groups and
            // parameters set Editable to true.
            Editable = false;

            // This order, not the constructor's argument order, sets both the display order and
            // the exchange order. Voltage deviation comes before power on the integration
            // interval.
            Groups = [networkQualityStatusParametersGroup,
                voltageDeviationParametersGroup,
                powerOnIntegrationIntervalParametersGroup,
                dailyMaxPowerActiveOnIntegrationIntervalParametersGroup,
                reactivePowerFactorParametersGroup,
                breachDurationAndCountParametersGroup];

        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellation)
        {
            // Only groups of type GroupEx are exchanged, and each is awaited before the next
            // begins. A cancellation from one group therefore stops the remaining ones.
            foreach (GroupEx gr in Groups.OfType<GroupEx>())
            {
                await gr.HandleAction(context, cancellation);
            }
        }
    }

    public class VoltageDeviationParametersGroup : TwoColumnCommonParametersGroup
    {
        /// <summary>
        /// The CE401 test runs first, so a CE401 symbol gets only AB, BC and CA even if it also
        /// matches Constants.MetersPhase3. For example, a symbol matching a MetersPhase3 entry and
        /// "SPODES v4" gets six rows: A, B and C, then AB, BC and CA. The same meter on "SPODES v2"
        /// gets only A, B and C. A symbol matching neither gets the single aggregate row. The
        /// checks are substring matches on version.Symbol. Column 0 is positive deviation and
        /// column 1 is negative, matching the Pos/Ng symbol order.
        /// </summary>
        public VoltageDeviationParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version, VoltageDeviationABParameter voltageDeviationABParameter, VoltageDeviationBCParameter voltageDeviationBCParameter, VoltageDeviationCAParameter voltageDeviationCAParameter, VoltageDeviationAParameter voltageDeviationAParameter, VoltageDeviationBParameter voltageDeviationBParameter, VoltageDeviationCParameter voltageDeviationCParameter, VoltageDeviationParameter voltageDeviationParameter) :
            base(runtime, localizer, version,
                version.Symbol.Contains("CE401") ?
                [
            voltageDeviationABParameter,
            voltageDeviationBCParameter,
            voltageDeviationCAParameter
                ] :
                Constants.MetersPhase3.Any(a => version.Symbol.Contains(a)) && version.Symbol.Contains("SPODES v4") ?
                [
            voltageDeviationAParameter,
            voltageDeviationBParameter,
            voltageDeviationCParameter,

            voltageDeviationABParameter,
            voltageDeviationBCParameter,
            voltageDeviationCAParameter
                ] : Constants.MetersPhase3.Any(a => version.Symbol.Contains(a)) && version.Symbol.Contains("SPODES v2") ?
                [
            voltageDeviationAParameter,
            voltageDeviationBParameter,
            voltageDeviationCParameter
                ] :
                [
            voltageDeviationParameter
                ],
                [localizer["VOLTAGE_DEVIATION_Positive"], localizer["VOLTAGE_DEVIATION_Negative"]],
                localizer["VoltageDeviation"])
        {
        }
    }
}
