/*
 * Defines the case-opening group of the external-influences page. It passes all eight case
 * parameters, with the localized case caption, to the shared opening-group constructor. The four
 * opening statistics always appear. The open-sensor parameter and the three seal parameters appear
 * only on SPODES v4 versions, because the base constructor applies that filter.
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
    public class CaseParametersGroup: OpeningParametersGroup
    {
        /// <summary>
        /// The base signature takes duration before total open time. It then takes the optional
        /// slots in crimping date, seal opening date, seal state, sensor order, so the arguments
        /// are arranged to match.
        /// </summary>
        public CaseParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, CaseLastOpeningDateParameter lastOpeningDateParameter, CaseOpeningCounterParameter openingCounterParameter, CaseOpenTotalTimeParameter openTotalTimeParameter, CaseLastOpeningDurationParameter caseLastOpeningDurationParameter, CaseSealLastCrimpingDateParameter sealLastCrimpingDateParameter, CaseSealOpeningDateParameter sealOpeningDateParameter, CaseSealCurrentStateParameter sealCurrentStateParameter, CaseOpenSensorCurrentStateParameter openSensorCurrentStateParameter) 
            : base(runtime, version, localizer, localizer["AT_CASE_OPENING_CAPTION"], lastOpeningDateParameter, openingCounterParameter, caseLastOpeningDurationParameter, openTotalTimeParameter, sealLastCrimpingDateParameter, sealOpeningDateParameter, sealCurrentStateParameter, openSensorCurrentStateParameter)
        {
        }
    }
}
