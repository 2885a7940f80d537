/*
 * Builds a configuration page that holds five parameter groups and, on exchange, passes one shared
 * context to each group in a fixed order. The constructor puts the groups into Groups, which is
 * the page's visible collection, and also keeps them in typed fields that Exchange uses. Exchange
 * awaits each group's HandleAction in turn, so one group finishes before the next starts. If any
 * group throws, the groups after it are not run.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Settings;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionRepetitions;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionTime;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages;

[AtDeviceVersion("CE207 (SPODES v4)")]
[AtDeviceVersion("CE208 (SPODES v4)")]
[AtDeviceVersion("CE308 (SPODES v4)")]
[AtDeviceVersion("CE307 (SPODES v4)")]
[AtDeviceVersion("CE210 (SPODES v4)")]
[AtDeviceVersion("CE310 (SPODES v4)")]
[AtDeviceVersion("CE401 (SPODES v4)")]
[AtLibraryKey("AT_INITIATIVE_MESSAGES_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_INITIATIVE_MESSAGES",
    Oblatia.AdminTools.DataModel.NodesTypes.Process)]
public class InitiativeMessagesPage : Page
{
    private readonly DeviceVersion _version;
    private readonly Runtime _runtime;

    private readonly SettingsParametersGroup _settingsGroup;
    private readonly ObjectsParametersGroup _objectsGroup;
    private readonly TransmissionRepetitionsParametersGroup _transmissionRepetitionsGroup;
    private readonly TransmissionTimeParametersGroup _transmissionTimeGroup;
    private readonly MessagesParametersGroup _messagesGroup;


    public InitiativeMessagesPage(DeviceVersion version, Runtime runtime, SettingsParametersGroup settingsGroup,
        ObjectsParametersGroup objectsGroup, TransmissionRepetitionsParametersGroup transmissionRepetitionsGroup,
        TransmissionTimeParametersGroup transmissionTimeGroup, MessagesParametersGroup messagesGroup)
    {
        _version = version;
        _runtime = runtime;
        // The page is marked editable, so its groups can take part in both read and write actions,
        // whichever action the context carries.
        Editable = true;

        // The collection lists the groups in the same order that Exchange processes them, so what
        // is displayed matches the exchange sequence.
        Groups = new ObservableCollection<Group>
        {
            settingsGroup,
            objectsGroup,
            transmissionRepetitionsGroup,
            transmissionTimeGroup,
            messagesGroup
        };

        _settingsGroup = settingsGroup;
        _objectsGroup = objectsGroup;
        _transmissionRepetitionsGroup = transmissionRepetitionsGroup;
        _transmissionTimeGroup = transmissionTimeGroup;
        _messagesGroup = messagesGroup;
    }

    /// <summary>
    /// Each await finishes before the next call, so only one group uses context.Session at a time.
    /// All groups receive the same cancellation token.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        await _settingsGroup.HandleAction(context, cancellationToken);
        await _objectsGroup.HandleAction(context, cancellationToken);
        await _transmissionRepetitionsGroup.HandleAction(context, cancellationToken);
        await _transmissionTimeGroup.HandleAction(context, cancellationToken);
        await _messagesGroup.HandleAction(context, cancellationToken);
    }
}
