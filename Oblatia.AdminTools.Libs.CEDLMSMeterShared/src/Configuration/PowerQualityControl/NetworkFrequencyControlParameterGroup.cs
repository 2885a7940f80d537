/*
 * Builds the frequency deviation group for the power quality page. The one injected
 * FrequencyDeviationThresholdParameter is handed to PowerQualityParametersCommonGroup, which
 * localizes the group caption and the two column captions, links the parameter back to this group,
 * and carries out its Load, Save, Read and Write.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Abstractions = Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.DataModel.Common.UILib;
using System.Runtime.CompilerServices;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

/// <summary>
/// Frequency deviation group with a single parameter. The page adds it for every version except
/// those whose symbol contains "SMPM v1".
/// </summary>
public class NetworkFrequencyControlParameterGroup : PowerQualityParametersCommonGroup
{
    /// <summary>
    /// All arguments pass straight through to the base constructor. The parameter carries an
    /// AtLibraryKey, so it is part of the common group's LoadableParameters and is stored under
    /// that key.
    /// </summary>
    public NetworkFrequencyControlParameterGroup(
        ICEStringLocalizer localizer,
        Abstractions.Runtime runtime,
        DeviceVersion version,

        FrequencyDeviationThresholdParameter parameter) :

        base(

        localizer,
        runtime,
        version,

        "AT_POWER_QUALITY_NETWORK_FREQUENCY_CONTROL",
        new string[] { "AT_POWER_QUALITY_CONTROL_Control", "AT_POWER_QUALITY_CONTROL_Value" },
        new Parameter[] { parameter }
        )
    {
    }
}
