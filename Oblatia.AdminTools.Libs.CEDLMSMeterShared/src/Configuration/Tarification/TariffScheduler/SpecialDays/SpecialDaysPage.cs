/*
 * A special-days configuration page that wraps one parameters group. It saves that group's state
 * to a key-value store under "SPECIAL_DAYS" and loads it back from the same key. For device
 * exchange it passes reads to the group and does nothing on ExchangeWrite.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffScheduler.SpecialDays;

[AtLibraryKey("AT_LIB_NODE_SPECIAL_DAYS_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NOTE_TARIFICATION/AT_LIB_NODE_TARIFF_SCHEDULER/AT_LIB_NODE_SPECIAL_DAYS")]
public class SpecialDaysPage : Page
{
    private readonly string _pageStoreKey;
    private readonly Runtime _runtime;
    private readonly ICEStringLocalizer _localizer;
    /// <summary>
    /// Declared nullable but always assigned by the constructor. Load, Save and Exchange
    /// dereference it with the null-forgiving operator.
    /// </summary>
    private SpecialDaysParametersGroup? _group;

    public SpecialDaysPage(Runtime runtime, ICEStringLocalizer localizer, SpecialDaysParametersGroup group)
    {
        _pageStoreKey = "SPECIAL_DAYS";
        _runtime = runtime;
        _localizer = localizer;
        Editable = true;
        _group = group;
        Groups = new ObservableCollection<Group> { group };
    }

    public override void Load(IKeyValueStore store)
    {
        // The store read is outside the try, so errors from store.Load reach the caller. Only
        // exceptions thrown by the group's Load are caught and discarded.
        var loadedValue = store.Load(_pageStoreKey);
        try
        {
            _group!.Load(loadedValue);
        }
        catch (Exception)
        {
        }
    }

    public override void Save(IKeyValueStore store)
    {
        // The group's serialized state replaces whatever is stored under the page key.
        store.Save(_pageStoreKey, _group!.Save(true));
    }

    /// <summary>
    /// Exchange-write requests are dropped here; reads and writes go to the page's group.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        if (context.DeviceActionType == DeviceActionType.ExchangeWrite)
        {
            return;
        }

        await _group!.HandleAction(context, cancellationToken);
    }
}
