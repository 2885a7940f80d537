/*
 * Builds the terminal-cover opening group from its four opening statistics under the localized
 * terminal cover caption. On SPODES v4 versions it adds the open-sensor parameter and the three
 * seal parameters.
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
    public class TerminalCoverParametersGroup : OpeningParametersGroup
    {
        /// <summary>
        /// All eight slots are filled. On SPODES v4 the group ends with sensor, seal state, seal
        /// opening date and crimping date, after counter, date, duration and total time.
        /// </summary>
        public TerminalCoverParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, TerminalCoverLastOpeningDateParameter lastOpeningDateParameter, TerminalCoverOpeningCounterParameter openingCounterParameter, TerminalCoverLastOpeningDurationParameter lastOpeningDurationParameter, TerminalCoverOpenTotalTimeParameter openTotalTimeParameter, TerminalCoverSealLastCrimpingDateParameter sealLastCrimpingDateParameter, TerminalCoverSealOpeningDateParameter sealOpeningDateParameter, TerminalCoverSealCurrentStateParameter sealCurrentStateParameter, TerminalCoverOpenSensorCurrentStateParameter openSensorCurrentStateParameter)
            :base(runtime, version, localizer, localizer["AT_TERMINAL_COVER_OPENING_CAPTION"], lastOpeningDateParameter, openingCounterParameter, lastOpeningDurationParameter, openTotalTimeParameter, sealLastCrimpingDateParameter, sealOpeningDateParameter, sealCurrentStateParameter, openSensorCurrentStateParameter)
        {
        }
    }
}
