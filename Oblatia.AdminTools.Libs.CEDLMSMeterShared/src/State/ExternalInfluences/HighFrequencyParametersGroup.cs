/*
 * Wraps the high-frequency open-sensor parameter in a one-row opening group. The base overload it
 * calls sets the caption itself and applies no version filter.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences
{
    public class HighFrequencyParametersGroup: OpeningParametersGroup
    {
        /// <summary>
        /// The sensor argument must not be null, because the base constructor sets GroupObj on
        /// every entry it lists.
        /// </summary>
        public HighFrequencyParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, HFOpenSensorCurrentStateParameter openSensorCurrentStateParameter)
            : base(runtime, version, localizer, openSensorCurrentStateParameter)
        {
        }
    }
}
