/*
 * Defines the Other device-state page as a non-editable page whose only group is an OtherGroup.
 * The attributes register the page under a library key and a node in the device state tree, and
 * list the device versions it applies to. Exchange forwards every exchange request to the group's
 * HandleAction.
 */
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Other
{
    [AtLibraryKey("AT_STATE_OTHER_PAGE")]
    [AtNode("AT_LIB_NODE_STATE/AT_LIB_NODE_STATE_OTHER", TreeNodesType.DeviceState)]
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
    public class OtherPage : Page
    {
        private readonly OtherGroup _otherParametersGroup;

        public OtherPage(ICEStringLocalizer localizer, DeviceVersion version, OtherGroup otherParametersGroup)
        {
            _otherParametersGroup = otherParametersGroup;
            Editable = false;
            Groups = new ObservableCollection<Group>()
            {
                _otherParametersGroup
            };
        }

        /// <summary>
        /// The page does no filtering by action type of its own and leaves that to the group.
        /// </summary>
        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellation)
        {
            await _otherParametersGroup.HandleAction(context, cancellation);
        }
    }
}
