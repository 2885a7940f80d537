/*
 * Time configuration page for the listed device versions. It is built from a time-zone group, a
 * clock-transition group and, for SPODES v4 versions only, a time-synchronization group. The
 * constructor decides which groups exist, and Load, Save and Exchange forward to them in the same
 * fixed order, checking the optional group for null. Exchange runs only for read and write actions
 * and hands each group the same context in turn.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time;

[AtLibraryKey("AT_TIME_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_TIME", TreeNodesType.TimePage)]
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
public class TimePage : Page
{
    private Runtime _runtime;
    private readonly ICEStringLocalizer _localizer;
    private readonly TimeZoneParameterGroup _timeZoneParameterGroup;
    private readonly ClockTransitionSettingParameterGroup _clockTransitionSettingParameterGroup;
    /// <summary>
    /// Null unless the device version symbol contains "SPODES v4"; every use checks for null.
    /// </summary>
    private readonly SinchronizationParametersGroup? _sinchronizationParameterGroup;
    
    public TimePage(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version,
        TimeZoneParameterGroup timeZoneParameterGroup, 
        ClockTransitionSettingParameterGroup clockTransitionSettingParameterGroup,
        SinchronizationParametersGroup sinchronizationParameterGroup)
    {
        _localizer = localizer;
        _runtime = runtime;
        Editable = true;
        Groups = new ObservableCollection<Group>
        {
            timeZoneParameterGroup,
            clockTransitionSettingParameterGroup
        };

        // The synchronization group is always supplied by the caller but is only shown and used
        // when the symbol matches, e.g. "CE308 (SPODES v4)" but not "CE308 (SPODES v2)".
        if (version.Symbol.Contains("SPODES v4"))
        {
            Groups.Add(sinchronizationParameterGroup);
            _sinchronizationParameterGroup = sinchronizationParameterGroup;
        }

        _runtime = runtime;
        _localizer = localizer;
        _timeZoneParameterGroup = timeZoneParameterGroup;
        _clockTransitionSettingParameterGroup = clockTransitionSettingParameterGroup;
    }

    public override void Load(IKeyValueStore store)
    {
        // Each group loads its own parameters from the shared store; the page keeps no data of its
        // own.
        _timeZoneParameterGroup.Load(store);
        _clockTransitionSettingParameterGroup.Load(store);
        _sinchronizationParameterGroup?.Load(store);
    }

    public override void Save(IKeyValueStore store)
    {
        _timeZoneParameterGroup.Save(store);
        _clockTransitionSettingParameterGroup.Save(store);
        _sinchronizationParameterGroup?.Save(store);
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Other action types are ignored. The groups run one after another, so an exception from
        // one stops the groups after it.
        if (context.DeviceActionType == DeviceActionType.Read || context.DeviceActionType == DeviceActionType.Write)
        {
            await _timeZoneParameterGroup.HandleAction(context, cancellationToken);
            await _clockTransitionSettingParameterGroup.HandleAction(context, cancellationToken);
            if (_sinchronizationParameterGroup != null)
            {
                await _sinchronizationParameterGroup.HandleAction(context, cancellationToken);
            }
        }
    }
}
