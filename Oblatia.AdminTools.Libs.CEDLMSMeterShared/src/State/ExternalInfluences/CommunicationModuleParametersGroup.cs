/*
 * Builds the communication-module cover group from its four opening statistics under the localized
 * cover caption. The page adds this group only for CE210 and CE310 versions.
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
    public class CommunicationModuleParametersGroup: OpeningParametersGroup
    {
        /// <summary>
        /// Null fills all four seal and sensor slots. The base constructor's SPODES v4 branch
        /// therefore adds nothing, and the group always holds exactly the four statistics.
        /// </summary>
        public CommunicationModuleParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, CommunicationModuleLastOpeningDateParameter lastOpeningDateParameter, CommunicationModuleOpeningCounterParameter openingCounterParameter, CommunicationModuleLastOpeningDurationParameter lastOpeningDurationParameter, CommunicationModuleOpenTotalTimeParameter openTotalTimeParameter)
            :base(runtime, version, localizer, localizer["AT_COMMUNICATION_MODULE_COVER_CAPTION"], lastOpeningDateParameter, openingCounterParameter, lastOpeningDurationParameter, openTotalTimeParameter, null, null, null, null)
        {
        }
    }
}
