/*
 * Assembles the external-influences page from the case, terminal cover, magnetic field and
 * high-frequency groups, plus the communication-module group on CE210 and CE310 versions. An
 * exchange passes the context to each group in turn.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Hes.Exchanger.Core;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences
{
    /// <summary>
    /// "Воздействия на средство учета".
    /// </summary>
    [AtNode("AT_LIB_NODE_STATE/AT_LIB_NODE_STATE_EXTERNAL_INFLUENCES", TreeNodesType.Data)]
    [AtLibraryKey("AT_EXTERNAL_INFLUENCES_PAGE")]
    [AtDeviceVersion("CE207 (SPODES v4)")]
    [AtDeviceVersion("CE207 (SPODES v2)")]
    [AtDeviceVersion("CE208 (SPODES v2)")]
    [AtDeviceVersion("CE208 (SPODES v4)")]
    [AtDeviceVersion("CE308 (SPODES v2)")]
    [AtDeviceVersion("CE308 (SPODES v4)")]
    [AtDeviceVersion("CE210 (SPODES v4)")]
    [AtDeviceVersion("CE310 (SPODES v4)")]
    [AtDeviceVersion("CE401 (SPODES v4)")]
    public class OtherPage: Page
    {

        /// <summary>
        /// All five groups are injected, but the communication-module group is used only when the
        /// version symbol names CE210 or CE310.
        /// </summary>
        public OtherPage(ICEStringLocalizer localizer, DeviceVersion version, 
            CaseParametersGroup caseOpeningParametersGroup, TerminalCoverParametersGroup terminalCoverOpeningParametersGroup, MagneticFieldParametersGroup magneticFieldParametersGroup, CommunicationModuleParametersGroup communicationModuleParametersGroup, HighFrequencyParametersGroup highFrequencyParametersGroup) 
        {
            Editable = false;
            Groups = new System.Collections.ObjectModel.ObservableCollection<DataModel.Group>()
            {
                caseOpeningParametersGroup, 
                terminalCoverOpeningParametersGroup,
                magneticFieldParametersGroup,
                highFrequencyParametersGroup
            };
            // This is a substring test. For example, "CE210 (SPODES v4)" adds the group as the
            // fifth and last entry, while "CE208 (SPODES v2)" does not.
            if (version.Symbol.Contains("CE210") || version.Symbol.Contains("CE310"))
            { 
                Groups.Add(communicationModuleParametersGroup);
            }
        }

        public async override Task Exchange(PageExchangeContext context, CancellationToken cancellation)
        {
            // Groups run one after another in list order, and each is awaited before the next
            // starts. Groups not derived from GroupEx are skipped.
            foreach (var group in Groups.OfType<GroupEx>())
            { 
                await group.HandleAction(context, cancellation);
            }
        }
    }
}
