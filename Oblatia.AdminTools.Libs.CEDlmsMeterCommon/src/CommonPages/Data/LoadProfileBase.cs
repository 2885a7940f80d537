/*
 * A load-profile measurement page that limits its physical-type columns to the types a meter
 * profile configuration allows. The constructor builds "PHT_" symbols from the configuration
 * parameter's valid values, unselects every other physical type and narrows the select box. On
 * DLMS or SPODES versions it also adds a button that sends the page's single command through the
 * core client. A later Execute exchange marks that command Ok. Reads then filter again from the
 * session's stored configuration before the base exchange runs.
 */
using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Requests;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Layouts;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Shared.Fluent;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

public abstract class LoadProfileBase : DataPageBase
{
    private readonly ICoreClient _client;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;
    private readonly string[] _values;

    public LoadProfileBase(ICoreClient client, DeviceVersion version, ICEStringLocalizer localizer, MeasurementPageData data,
        [AtLibraryKey("AT_PROFILE_CONFIGURATION")]
     Parameter loadProfileConfigParameter) :
        base("AT_LIB_NODE_PROFILE", data, ReadingStrategies.Profile)
    {
        _version = version;
        _localizer = localizer;
        _client = client;
        // Commands holds one command, and every method here uses its first element. It is hidden
        // from the palette, so the layout button is its entry point.
        Commands =
        [
            new AtCommand("CMD_READ_METER_PROFILE_CONFIGS")
            {
                ShowInCommandPalette = false
            }
        ];
        // Each valid value becomes an upper-case symbol, so "energy" gives "PHT_ENERGY". A missing
        // value, editor or list yields an empty array, and filtering with it unselects every
        // physical type.
        _values = loadProfileConfigParameter.Values.FirstOrDefault()?.Editor?.ValidValues?.OfType<ParameterItem>()
            .Select(x => $"PHT_{x.Value.ToUpperInvariant()}").ToArray() ?? [];
        FilterPhysTypes(_values);
        ConfigureLayout(Data as MeasurementPageData);
    }

    private void ConfigureLayout(MeasurementPageData? data)
    {
        if (data == null)
            return;
        // The symbol test ignores case, so "Spodes" also passes. OnReadConfig repeats the same
        // test.
        if (!(_version.Symbol.Contains("DLMS", StringComparison.InvariantCultureIgnoreCase) ||
              _version.Symbol.Contains("SPODES", StringComparison.InvariantCultureIgnoreCase)))
            return;
        if (data.SecondaryLayout == null)
            return;
        // The tag check stops a second button from being added when the layout already has one.
        if (data.SecondaryLayout?.GetChildrensByTag("ReadProfileSettingsCommand")?.Any() == true)
            return;
        data.SecondaryLayout.Children.Add(new AtPushButton
        {
            Tag = "ReadProfileSettingsCommand",
            Caption = _localizer["CMD_ReadLoadProfileSettings"],
            Clicked = OnClicked
        }.Do(x => { x.SetProperty<Margin, Space>(new Space(4, 0, 4, 0)); }));
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellation)
    {
        // The page's button runs its command (Execute): the command counts as run and the page reads the profile
        // configuration alone; a Read reads it and then the records; a write goes to the base, which refuses it.
        if (context.DeviceActionType == DeviceActionType.Execute)
            Commands.First().State = AtCommandState.Ok;
        if (context.DeviceActionType != DeviceActionType.Write)
            await OnReadConfig(context, cancellation);
        if (context.DeviceActionType != DeviceActionType.Execute)
            await base.Exchange(context, cancellation);
    }

    /// <summary>
    /// Exceptions from Send are caught here because an exception escaping an async void handler
    /// cannot be observed by any caller.
    /// </summary>
    private async void OnClicked(object? sender, EventArgs e)
    {
        try
        {
            await _client.Send(new RunCommandRequest(Commands.First()), CancellationToken.None);
        }
        catch (Exception)
        {
            // ignored
        }
    }

    private async Task OnReadConfig(PageExchangeContext context, CancellationToken cancellation)
    {
        var commandState = Commands.FirstOrDefault()?.State;
        // A read only re-filters once the profile config command has reached Ok, on the versions
        // that offer it (DLMS/SPODES, as ConfigureLayout). Otherwise the columns stay as they are;
        // the base exchange then reads the records either way.
        if (commandState != AtCommandState.Ok || !(_version.Symbol.Contains("DLMS", StringComparison.InvariantCultureIgnoreCase) ||
                                                   _version.Symbol.Contains("SPODES", StringComparison.InvariantCultureIgnoreCase)))
            return;
        // With no stored state the "[]" default makes the symbol list empty, so the filter below
        // unselects every type. Stored text that is not a JSON string array makes Deserialize
        // throw.
        var physTypesSymbolJson = await context.Session.ReadState("ST_PROFILE_CONFIGURATION", cancellation) ?? "[]";
        var physTypeSymbols = JsonSerializer.Deserialize<string[]>(physTypesSymbolJson)?.Select(x => $"PHT_{x.ToUpperInvariant()}").ToArray() ?? [];
        FilterPhysTypes(physTypeSymbols);
    }

    private void FilterPhysTypes(string[] physTypeSymbols)
    {
        if (Data is not MeasurementPageData data)
            return;
        // Matching types keep their current Selected value and are not forced on. Only
        // non-matching types are changed.
        var except = data.PhysTypes.Where(x => physTypeSymbols.Contains(x.Symbol)).ToArray();
        foreach (var item in data.PhysTypes)
        {
            if (except.Contains(item))
                continue;
            item.Selected = false;
        }

        // Only the first child tagged "PhysType" is narrowed, and only when it is a MeasSelectBox.
        if (data.SecondaryLayout?.GetChildrensByTag("PhysType").FirstOrDefault() is not MeasSelectBox selectBox)
            return;
        selectBox.SetSelectableItems(except);
    }
}
