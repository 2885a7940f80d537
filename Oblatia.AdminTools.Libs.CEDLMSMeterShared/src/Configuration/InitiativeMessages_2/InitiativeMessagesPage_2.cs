/*
 * Defines the initiative messages page for push slot 2 from the four slot 2 groups: settings,
 * objects, transmission repetitions and transmission time. The constructor passes version and
 * runtime first, then the groups in that order, to the shared page base. It passes no slot string
 * itself, because each group already fixes "PUSH_2".
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_2
{
    /// <summary>
    /// The AtNode path ends in the second initiative messages node, and the seven AtDeviceVersion
    /// attributes list the device version strings given for this page.
    /// </summary>
    [AtLibraryKey("AT_INITIATIVE_MESSAGES_PAGE_2")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_INITIATIVE_MESSAGES/AT_LIB_NODE_INITIATIVE_MESSAGES_2",
        TreeNodesType.Method)]
    [AtDeviceVersion("CE207 (SPODES v4)")]
    [AtDeviceVersion("CE208 (SPODES v4)")]
    [AtDeviceVersion("CE308 (SPODES v4)")]
    [AtDeviceVersion("CE307 (SPODES v4)")]
    [AtDeviceVersion("CE210 (SPODES v4)")]
    [AtDeviceVersion("CE310 (SPODES v4)")]
    [AtDeviceVersion("CE401 (SPODES v4)")]
    public class InitiativeMessagesPage_2 : InitiativeMessagesPageCommon
    {
        public InitiativeMessagesPage_2(
            DeviceVersion version, 
            Runtime runtime, 
            SettingsParametersGroup_2 settingsGroup,
            ObjectsParametersGroup_2 objectsGroup,
            TransmissionRepetitionsParametersGroup_2 transmissionRepetitionsGroup,
            TransmissionTimeParametersGroup_2 transmissionTimeGroup)
            : base(version, runtime, settingsGroup, objectsGroup, transmissionRepetitionsGroup, transmissionTimeGroup)
        {
        }
    }
}
