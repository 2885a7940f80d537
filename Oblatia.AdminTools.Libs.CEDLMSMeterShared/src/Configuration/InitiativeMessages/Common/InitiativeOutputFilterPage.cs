/*
 * Presents the initiative output message filter as its own editable page, holding a single
 * messages group for the listed device versions. Exchange passes the page's exchange context to
 * that group's HandleAction, which decides whether anything is read or written.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common
{
    #region Общие
    [AtLibraryKey("AT_INITIATIVE_OUTPUT_FILTER_PAGE")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_INITIATIVE_MESSAGES/AT_LIB_NODE_INITIATIVE_OUTPUT_FILTER")]
    [AtDeviceVersion("CE207 (SPODES v4)"), AtDeviceVersion("CE208 (SPODES v4)"), AtDeviceVersion("CE308 (SPODES v4)"), AtDeviceVersion("CE307 (SPODES v4)"), AtDeviceVersion("CE210 (SPODES v4)"), AtDeviceVersion("CE310 (SPODES v4)"), AtDeviceVersion("CE401 (SPODES v4)")]
    public class InitiativeOutputFilterPage : Page
    {
        private readonly DeviceVersion _version;
        private readonly Runtime _runtime;
        private readonly MessagesParametersGroup _messagesGroup;
        public InitiativeOutputFilterPage(DeviceVersion version, Runtime runtime, MessagesParametersGroup messagesGroup)
        {
            _version = version;
            _runtime = runtime;

            Editable = true;
            // Only the messages group is placed in Groups, so it is the only group that Exchange
            // acts on.
            Groups = new ObservableCollection<Group>(new List<Group>
            {
                messagesGroup
            });

            _messagesGroup = messagesGroup;
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The loop iterates Groups rather than the stored field, so a group must both be in
            // Groups and be a GroupEx to be exchanged.
            foreach (GroupEx group in Groups.OfType<GroupEx>())
            {
                await group.HandleAction(context, cancellationToken);
            }
        }
    }
    #endregion
}
