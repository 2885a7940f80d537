/*
 * Builds the magnetic-field exposure group from its four exposure statistics and its open-sensor
 * state, under the localized caption. It has no seal parameters.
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
    public class MagneticFieldParametersGroup : OpeningParametersGroup
    {
        /// <summary>
        /// The three seal slots are null. On SPODES v4 versions only the sensor state follows the
        /// four statistics; on other versions the group holds just the four.
        /// </summary>
        public MagneticFieldParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, MagneticFieldLastOpeningDateParameter lastOpeningDateParameter, MagneticFieldOpeningCounterParameter openingCounterParameter, MagneticFieldLastOpeningDurationParameter lastOpeningDurationParameter, MagneticFieldOpenTotalTimeParameter openTotalTimeParameter, MagneticFieldOpenSensorCurrentStateParameter openSensorCurrentStateParameter) 
            : base(runtime, version, localizer, localizer["AT_MAGNETIC_FIELD_EXPOSURE_CAPTION"], lastOpeningDateParameter, openingCounterParameter, lastOpeningDurationParameter, openTotalTimeParameter, null, null, null, openSensorCurrentStateParameter)
        {
        }
    }
}
