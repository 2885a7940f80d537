/*
 * Groups the four parameter groups of one initiative message channel (settings, objects,
 * transmission repetitions, transmission time) into one editable page for the device versions
 * listed on the class. The constructor fixes their order in Groups. Exchange walks that collection
 * in the same order and awaits each group's HandleAction before starting the next, so the groups'
 * exchanges never overlap. Subclasses supply channel-specific group types through the constructor.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Objects;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionTime;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common
{
    #region Общие
    [AtDeviceVersion("CE207 (SPODES v4)"), AtDeviceVersion("CE208 (SPODES v4)"), AtDeviceVersion("CE308 (SPODES v4)"), AtDeviceVersion("CE307 (SPODES v4)"), AtDeviceVersion("CE210 (SPODES v4)"), AtDeviceVersion("CE310 (SPODES v4)"), AtDeviceVersion("CE401 (SPODES v4)")]
    public class InitiativeMessagesPageCommon : Page
    {
        private readonly DeviceVersion _version;
        private readonly Runtime _runtime;
        private readonly SettingsParametersGroup _settingsGroup;
        private readonly ObjectsParametersGroup _objectsGroup;
        private readonly TransmissionRepetitionsParametersGroup _transmissionRepetitionsGroup;
        private readonly TransmissionTimeParametersGroup _transmissionTimeGroup;
        public InitiativeMessagesPageCommon(DeviceVersion version, Runtime runtime, SettingsParametersGroup settingsGroup, ObjectsParametersGroup objectsGroup, TransmissionRepetitionsParametersGroup transmissionRepetitionsGroup, TransmissionTimeParametersGroup transmissionTimeGroup)
        {
            _version = version;
            _runtime = runtime;

            Editable = true;
            // The order of this list is the order in which Exchange runs the groups, so reordering
            // it changes the sequence of device exchanges.
            Groups = new ObservableCollection<Group>(new List<Group>
            {
                settingsGroup,
                objectsGroup,
                transmissionRepetitionsGroup,
                transmissionTimeGroup
            });

            _settingsGroup = settingsGroup;
            _objectsGroup = objectsGroup;
            _transmissionRepetitionsGroup = transmissionRepetitionsGroup;
            _transmissionTimeGroup = transmissionTimeGroup;
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // OfType skips any entry that is not a GroupEx, so only such groups take part in the
            // exchange; awaiting inside the loop keeps the exchanges sequential.
            foreach (GroupEx group in Groups.OfType<GroupEx>())
            {
                await group.HandleAction(context, cancellationToken);
            }
        }
    }
    #endregion
}
