/*
 * Defines the initiative messages page for push slot 3 from the four slot 3 groups: settings,
 * objects, transmission repetitions and transmission time. The constructor passes version and
 * runtime first, then the groups in that order, to the shared page base. The slot is fixed by the
 * group types, not by a string passed here.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_3
{
    /// <summary>
    /// The AtNode path ends in the third initiative messages node, and the device version list is
    /// the same seven strings as on the slot 2 page.
    /// </summary>
    [AtLibraryKey("AT_INITIATIVE_MESSAGES_PAGE_3")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_INITIATIVE_MESSAGES/AT_LIB_NODE_INITIATIVE_MESSAGES_3",
        TreeNodesType.Method)]
    [AtDeviceVersion("CE207 (SPODES v4)")]
    [AtDeviceVersion("CE208 (SPODES v4)")]
    [AtDeviceVersion("CE308 (SPODES v4)")]
    [AtDeviceVersion("CE307 (SPODES v4)")]
    [AtDeviceVersion("CE210 (SPODES v4)")]
    [AtDeviceVersion("CE310 (SPODES v4)")]
    [AtDeviceVersion("CE401 (SPODES v4)")]
    public class InitiativeMessagesPage_3 : InitiativeMessagesPageCommon
    {
        public InitiativeMessagesPage_3(
            DeviceVersion version, 
            Runtime runtime, 
            SettingsParametersGroup_3 settingsGroup,
            ObjectsParametersGroup_3 objectsGroup,
            TransmissionRepetitionsParametersGroup_3 transmissionRepetitionsGroup,
            TransmissionTimeParametersGroup_3 transmissionTimeGroup)
            : base(version, runtime, settingsGroup, objectsGroup, transmissionRepetitionsGroup, transmissionTimeGroup)
        {
        }
    }
}
