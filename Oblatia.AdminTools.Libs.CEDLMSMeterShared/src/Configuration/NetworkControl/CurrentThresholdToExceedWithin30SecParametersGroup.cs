/*
 * Wraps one injected threshold parameter in a group whose caption comes from the localizer. The
 * class adds no fields or methods of its own.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.NetworkControl
{
    /// <summary>
    /// Group holding the single current threshold parameter. Reading and writing come entirely from
    /// ParametersGroup.
    /// </summary>
    public class CurrentThresholdToExceedWithin30SecParametersGroup : ParametersGroup
    {
        /// <summary>
        /// The parameter is put in a one-element array, so this group always holds exactly that one
        /// entry. The caption key is looked up through the localizer indexer when the group is
        /// built.
        /// </summary>
        public CurrentThresholdToExceedWithin30SecParametersGroup(ICEStringLocalizer localizer
            , Runtime runtime
            , DeviceVersion version
            , CurrentThresholdToExceedWithin30SecParameters parameter)
            : base(localizer, runtime, version, localizer["ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND_GROUP_CAPTION"],
                    new Parameter[] { parameter })
        {
        }
    }
}
