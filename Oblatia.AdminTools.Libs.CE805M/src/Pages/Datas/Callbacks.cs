/*
 * Moves parameter value updates from a data page into a shared observable state, and keeps tag
 * selections and parameter values in sync in both directions. The constructor binds six public
 * delegate fields to private handlers. The MDI handlers write to the observable state only when
 * the new value differs; the input handler parses a list of numbers and ranges. The selection
 * handlers set tag Selected flags while a shared flag is raised, so the PropertyChanged handlers
 * installed by the Subscribe methods ignore those changes instead of writing Value back. The name
 * builders join the non-empty captions with tabs.
 */
using System.Text.RegularExpressions;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.AdminTools.Libs.CE805M.Ports.Services;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Datas;

public class Callbacks
{
    /// <summary>
    /// Bound in the constructor to the private Updating handlers; being public fields, callers can
    /// read or replace them.
    /// </summary>
    public ParameterValueUpdatedDelegate MdiType;
    public ParameterValueUpdatedDelegate PtWidget;
    public ParameterValueUpdatedDelegate CatVal;
    public ParameterValueUpdatedDelegate MdiEnumeration;

    public ParameterValueUpdatedDelegate MdiSerialNumber;

    public ParameterValueUpdatedDelegate MdiInput;

    private readonly ObservableValue _observableValue;
    private readonly Runtime _runtime;
    private readonly Controls _controls;

    /// <summary>
    /// Shared between the Updating selection handlers and the tag PropertyChanged handlers; while
    /// PreventUpdate is true, Selected changes are not echoed back into parameter values, which
    /// breaks the feedback loop.
    /// </summary>
    private readonly UpdateContext _updateContext = new();

    public Callbacks(ObservableValue observableValue, Runtime runtime, Controls controls)
    {
        MdiType = UpdatingMdiType;
        PtWidget = UpdatingPtWidget;
        CatVal = UpdatingCatVal;
        MdiEnumeration = UpdatingMdiEnumeration;
        MdiSerialNumber = UpdatingMdiSerialNumber;
        MdiInput = UpdatingMdiInput;
        _observableValue = observableValue;
        _runtime = runtime;
        _controls = controls;
    }

    private void UpdatingMdiType(ParameterValueUpdatedArg rView, ParameterValue parameterValue)
    {
        // Direct unboxing cast: a value that is not a boxed int throws InvalidCastException.
        var value = (int)parameterValue.Value;

        if (_observableValue.MdiType == value) return;

        _observableValue.MdiType = value;
    }

    private void UpdatingMdiEnumeration(ParameterValueUpdatedArg rView, ParameterValue parameterValue)
    {
        var value = DatasPageHelper.GetObjectTags(parameterValue.Value);
        // Compares symbol sequences in order, so the same tags in a different order count as a
        // change and are written.
        var currntVal = _observableValue.MDI.Select(item => item.Symbol);
        var newVal = value.Select(item => item.Symbol);

        if (currntVal.SequenceEqual(newVal)) return;

        _observableValue.MDI = value;
    }

    /// <summary>
    /// Same logic as the enumeration handler, and both write MDI, so whichever fires last decides
    /// its content.
    /// </summary>
    private void UpdatingMdiSerialNumber(ParameterValueUpdatedArg rView, ParameterValue parameterValue)
    {
        var value = DatasPageHelper.GetObjectTags(parameterValue.Value);
        var currntVal = _observableValue.MDI.Select(item => item.Symbol);
        var newVal = value.Select(item => item.Symbol);

        if (currntVal.SequenceEqual(newVal)) return;

        _observableValue.MDI = value;
    }

    private void UpdatingMdiInput(ParameterValueUpdatedArg parameterValueUpdatedArg, ParameterValue parameterValue)
    {
        // Only digits, commas, hyphens and spaces are allowed; any other character rejects the
        // whole input.
        var incorrectSym = new Regex(@"[^0-9,\- ]", RegexOptions.Compiled);
        if (parameterValue.Value is not string value)
        {
            _runtime.LogError(Main.GetString("Errors_IncorrectNumbersSci"));
            return;
        }

        // Input is stored only after a successful parse, so only a previously accepted string is
        // skipped; a rejected string is parsed again on each update.
        if (_observableValue.Input == value) return;

        if (incorrectSym.IsMatch(value))
        {
            _runtime.LogError(Main.GetString("Errors_IncorrectNumbersSci"));
            return;
        }
        
        // The set removes overlaps, e.g. "1-3, 2, 5" yields 1, 2, 3, 5 once each.
        var fixedValues = new HashSet<int>();
        var items = value.Split(',', StringSplitOptions.RemoveEmptyEntries);
        foreach (var item in items)
        {
            var tempVal = item.Trim();

            if (tempVal.Contains('-'))
            {
                // "3-" splits into "3" and "" and fails TryParse; "1-2-3" has three parts and is
                // rejected; "-5" splits to "" and "5", so negatives never parse.
                var del = tempVal.Split('-', StringSplitOptions.TrimEntries);
                if (del.Length != 2 || !int.TryParse(del[0], out var rangeStart) || !int.TryParse(del[1], out var rangeEnd))
                {
                    _runtime.LogError(Main.GetString("Errors_IncorrectNumbersSci"));
                    return;
                }

                // Both range ends must lie in 1..4000.
                if (rangeStart < 1 || rangeStart > 4000 || rangeEnd < 1 || rangeEnd > 4000)
                {
                    _runtime.LogError(Main.GetString("Errors_IncorrectNumbersSci"));
                    return;
                }

                // Reversed ranges are accepted: "10-7" becomes 7..10.
                if (rangeStart > rangeEnd) (rangeStart, rangeEnd) = (rangeEnd, rangeStart);

                // Count is end minus start plus one, e.g. 7..10 adds 4 values.
                foreach (var i in Enumerable.Range(rangeStart, rangeEnd - rangeStart + 1)) fixedValues.Add(i);
            }
            else if (int.TryParse(tempVal, out var singleValue))
            {
                // Single numbers use the same 1..4000 bound.
                if (singleValue is < 1 or > 4000)
                {
                    _runtime.LogError(Main.GetString("Errors_IncorrectNumbersSci"));
                    return;
                }

                fixedValues.Add(singleValue);
            }
            else
            {
                // Reached for blank items such as the middle of "1, ,2", since a space-only entry
                // survives RemoveEmptyEntries and trims to "".
                _runtime.LogError(Main.GetString("Errors_IncorrectNumbersSci"));
                return;
            }
        }

        // Every error path returns before this line, so MDI and Input change together or not at
        // all. Values are sorted and shifted to zero-based, e.g. "3,1" passes [0, 2].
        _observableValue.MDI = DatasPageHelper.CreateMdiEnumCategory(fixedValues.OrderBy(x => x).Select(x => x - 1).ToArray(), "INPUT_MDI").Tags.ToArray();
        _observableValue.Input = value;
    }

    private void UpdatingPtWidget(ParameterValueUpdatedArg rView, ParameterValue parameterValue)
    {
        // Raised so the Selected changes below are not written back into parameterValue.Value by
        // the subscribed handlers.
        _updateContext.PreventUpdate = true;
        
        // Tag holds the full collection: all items are cleared first, then only those present in
        // Value are selected.
        foreach (var item in (IReadOnlyCollection<MeasurementPhysType>)parameterValue.Tag)
        {
            item.Selected = false;
        }
        
        foreach (var item in ((object[])parameterValue.Value).OfType<MeasurementPhysType>())
        {
            item.Selected = true;
        }

        _updateContext.PreventUpdate = false;
    }

    private void UpdatingCatVal(ParameterValueUpdatedArg rView, ParameterValue parameterValue)
    {
        _updateContext.PreventUpdate = true;
        
        // Same clear-then-select pattern over the category's tags.
        foreach (var tag in ((MeasurementTagCategory)parameterValue.Tag).Tags)
        {
            tag.Selected = false;
        }
        
        foreach (var item in ((object[])parameterValue.Value).OfType<MeasurementDataTag>())
        {
            item.Selected = true;
        }

        _updateContext.PreventUpdate = false;
    }

    public void SubscribeToPtWidgetTagUpdates(ParameterValue parameterValue)
    {
        // Each call attaches another handler per tag, and each handler captures this
        // parameterValue and the full tag collection.
        var tags = (IReadOnlyCollection<MeasurementPhysType>)parameterValue.Tag;

        foreach (var tag in tags)
            tag.PropertyChanged += (s, e) =>
            {
                if (_updateContext.PreventUpdate) return;
                // nameof yields just "Selected", so this matches the Selected property of any tag
                // type.
                if (e.PropertyName != nameof(MeasurementTagCategory.Selected)) return;

                var currentValue = parameterValue.Value as object[];

                // Skips when Value already agrees: a selected tag is already present, or a
                // deselected tag is absent; a null Value always triggers a rebuild.
                if (currentValue != null && (tag.Selected
                        ? currentValue.Contains(tag)
                        : !currentValue.Contains(tag)))
                    return;

                // Value is rebuilt from all selected tags in collection order, not just the
                // changed one.
                var newValue = tags.Where(t => t.Selected).Cast<object>().ToArray();
                parameterValue.Value = newValue;
            };
    }
    
    public void SubscribeToCatTagUpdates(List<ParameterValue> listParValue)
    {
        foreach (var parValue in listParValue)
        {
            // Each parameter's handlers capture their own parValue and tags, since foreach
            // variables are per iteration.
            var tags = ((MeasurementTagCategory)parValue.Tag).Tags;
        
            foreach (var tag in tags)
                tag.PropertyChanged += (s, e) =>
                {
                    if (_updateContext.PreventUpdate) return;
                    if (e.PropertyName != nameof(MeasurementTagCategory.Selected)) return;

                    var currentValue = parValue.Value as object[];

                    if (currentValue != null && (tag.Selected
                            ? currentValue.Contains(tag)
                            : !currentValue.Contains(tag)))
                        return;

                    var newValue = tags.Where(t => t.Selected).Cast<object>().ToArray();
                    parValue.Value = newValue;
                };
        }
    }
    
    public string GetDataFullName(MeasurementPageData data, MeasurementPhysType physType,
        IReadOnlyDictionary<MeasurementTagCategory, MeasurementDataTag> tags)
    { 
        // With no MDI category, FirstOrDefault returns a default pair whose Value is null, and the
        // caption becomes empty.
        var tempMdiTag = tags.FirstOrDefault(x => x.Key.Symbol == "TAG_CAT_MDI").Value;
        var mdiTag = tempMdiTag?.Caption ?? string.Empty;

        var tempTariffTag = tags.FirstOrDefault(x => x.Key.Symbol == "TAG_CAT_TARIFF").Value;
        var tariffTag = tempTariffTag?.Caption ?? string.Empty;
        
        var physTypeTag = physType?.Caption ?? string.Empty;

        // The dictionary indexer throws KeyNotFoundException if the MDI symbol has no serial
        // number entry.
        var snTag = (MeasInputTypes)_controls.MdiType.Value == MeasInputTypes.SerialNumber && tempMdiTag != null
            ? _observableValue.SerialNumbersDict[tempMdiTag.Symbol].Caption
            : string.Empty;

        // Order is MDI, serial number, tariff, physical type; empty parts are dropped so no
        // doubled tabs appear.
        var resultFullName = new[] { mdiTag, snTag, tariffTag, physTypeTag }.Where(item => !string.IsNullOrEmpty(item));

        return string.Join('\t', resultFullName);

    }

    public string GetDataShortName(MeasurementPageData data, MeasurementPhysType physType,
        IReadOnlyDictionary<MeasurementTagCategory, MeasurementDataTag> tags)
    { 
        var tempMdiTag = tags.FirstOrDefault(x => x.Key.Symbol == "TAG_CAT_MDI").Value;
        var mdiTag = tempMdiTag?.Caption ?? string.Empty;

        var tempTariffTag = tags.FirstOrDefault(x => x.Key.Symbol == "TAG_CAT_TARIFF").Value;
        var tariffTag = tempTariffTag?.Caption ?? string.Empty;
        
        const string incomingDataShortPostfix = ".short";
        // Unlike the full name, physType must be non-null here; the resource key is its symbol
        // plus ".short".
        var shortTypeTag = Main.GetString(physType.Symbol + incomingDataShortPostfix);

        var snTag = (MeasInputTypes)_controls.MdiType.Value == MeasInputTypes.SerialNumber && tempMdiTag != null
            ? _observableValue.SerialNumbersDict[tempMdiTag.Symbol].Caption
            : string.Empty;

        var resultShort = new[] {mdiTag, snTag, tariffTag , shortTypeTag}.Where(item => !string.IsNullOrEmpty(item));

        return string.Join('\t', resultShort);
    }
    
    /// <summary>
    /// Mutable holder, so the flag can be shared by reference with the handler closures.
    /// </summary>
    internal sealed class UpdateContext(bool preventUpdate = false)
    {
        public bool PreventUpdate { get; set; } = preventUpdate;
    }
}
