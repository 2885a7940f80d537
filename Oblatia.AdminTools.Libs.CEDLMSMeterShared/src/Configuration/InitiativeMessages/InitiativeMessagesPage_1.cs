/*
 * Binds the shared initiative messages page to the first push channel for the listed device
 * versions. It adds no behaviour of its own: the constructor only narrows the group parameter
 * types to their _1 variants, so whatever supplies the constructor arguments must provide those
 * channel-specific groups. The base class orders the groups and runs their exchange.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_1;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages
{
    #region CE2_Devices_PUSH1
    [AtLibraryKey("AT_INITIATIVE_MESSAGES_PAGE_1")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_INITIATIVE_MESSAGES/AT_LIB_NODE_INITIATIVE_MESSAGES_1")]
    [AtDeviceVersion("CE207 (SPODES v4)"), AtDeviceVersion("CE208 (SPODES v4)"), AtDeviceVersion("CE308 (SPODES v4)"), AtDeviceVersion("CE307 (SPODES v4)"), AtDeviceVersion("CE210 (SPODES v4)"), AtDeviceVersion("CE310 (SPODES v4)"), AtDeviceVersion("CE401 (SPODES v4)")]
    public class InitiativeMessagesPage_1 : InitiativeMessagesPageCommon
    {
        public InitiativeMessagesPage_1(DeviceVersion version, Runtime runtime, SettingsParametersGroup_1 settingsGroup, ObjectsParametersGroup_1 objectsGroup, TransmissionRepetitionsParametersGroup_1 transmissionRepetitionsGroup, TransmissionTimeParametersGroup_1 transmissionTimeGroup) : base(version, runtime, settingsGroup, objectsGroup, transmissionRepetitionsGroup, transmissionTimeGroup) { }
    }
    #endregion
}
