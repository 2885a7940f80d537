/*
 * Presents one indication group as a table whose rows are the members of enum T. Its two checkbox
 * columns show whether each member is displayed in autoscroll mode and in button mode.
 * HandleActionRead copies membership from the two device settings into the rows, and
 * HandleActionWrite turns the rows back into two parallel string arrays. Both act on the whole
 * table, but only when at least one row is selected. Other failures mark every parameter failed
 * and rethrow, while cancellation passes through.
 */
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Runtime = Oblatia.Hes.Exchanger.Core.Abstractions.Runtime;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.DisplayByGroups.CEx07;

/// <summary>
/// Размещение индикации параметров по группам.
/// </summary>
/// <typeparam name="T"></typeparam>
public class DisplayByGroupsParametersGroup<T> : GroupEx
    where T : struct, Enum
{
    private readonly string _groupSymbol;
    private readonly byte _groupNumber;
    private readonly IndicationInGroupsSet _group;

    private readonly Runtime _runtime;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="runtime"></param>
    /// <param name="localizer"></param>
    /// <param name="version"></param>
    /// <param name="group"></param>
    /// <param name="needReadonlyFirstColumn">Первая колонка не кликабельна.</param>
    public DisplayByGroupsParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version, IndicationInGroupsSet group, bool needReadonlyFirstColumn = false)
    {
        var tagAutoMode = CommonMethods.GetTagObis("ST_INDICATION_PARAMETERS_IN_GROUPS_IN_AUTOSCROLL_MODE_CEx07");
        var tagButtonMode = CommonMethods.GetTagObis("ST_INDICATION_PARAMETERS_IN_GROUPS_IN_BUTTON_MODE_CEx07");
        Tags =
        [
            tagAutoMode,
            tagButtonMode,
        ];

        _runtime = runtime;
        _version = version;
        _localizer = localizer;

        // Column captions follow the value order of every row: index 0 is autoscroll mode and
        // index 1 is button mode.
        ParValueCaptions =
        [
            localizer["INDICATION_IN_GROUP_CAPTION_DisplayInAuto"],
            localizer["INDICATION_IN_GROUP_CAPTION_DisplayInButton"],
        ];

        _group = group;
        // The group number is one more than the enum's value. For example, a value of 0 gives
        // number 1 and symbol "DisplayByGroups_1", which also prefixes the localization keys of
        // the group caption and the row captions.
        _groupNumber = (byte)(_group + 1);
        _groupSymbol = $"DisplayByGroups_{_groupNumber}";

        Caption = localizer[_groupSymbol];
        Visible = true;
        CheckBoxShow = true;
        Editable = true;
        Parameters.Clear();


        // Enum.GetValues returns members sorted by underlying value, so counter 1 is the member
        // with the lowest value.
        int counter = 1;
        foreach (var item in Enum.GetValues<T>())
        {
            // Only the first enum member can be read-only, and only when needReadonlyFirstColumn
            // is true; every later row stays editable.
            var editable = !needReadonlyFirstColumn && counter == 1 || counter != 1;
            var para = new DisplayByGroupsParameter<T>(item, _groupSymbol, item.ToString(), localizer[$"{_groupSymbol}_{item}"], editable)
            {
                GroupObj = this,
            };
            Parameters.Add(para);
            counter++;
        }
    }

    /// <summary>
    /// Чтение данных в таблице.
    /// </summary>
    /// <param name="inAutoMode">Сценарий индикации в авторежиме.</param>
    /// <param name="inButtonMode">Сценарий индикации в ручном режиме.</param>
    /// <param name="cancellationToken">Отмена.</param>
    /// <returns></returns>
    public async Task HandleActionRead(IndicationInGroupsCEx07? inAutoMode, IndicationInGroupsCEx07? inButtonMode, CancellationToken cancellationToken)
    {
        // Any single selected row is enough to refresh all rows, not just the selected ones. With
        // none selected, nothing changes.
        if (Parameters.Where(w => w.State == ParameterState.Selected).Any() is false)
            return;

        try
        {
            foreach (var para in Parameters.OfType<DisplayByGroupsParameter<T>>())
            {
                if (para is null)
                    continue;

                SetParameterValue(para, 0, inAutoMode);
                SetParameterValue(para, 1, inButtonMode);
            }

        }
        catch (OperationCanceledException) { throw; }
        catch
        {
            Parameters.SetExecutionResultState(false);
            throw;
        }
    }

    /// <summary>
    /// Запись данных в таблице.
    /// </summary>
    /// <returns></returns>
    public (string[] AutoMode, string[] ButtonMode) HandleActionWrite()
    {
        // With no row selected, both arrays are null, unlike the empty arrays produced when every
        // row fails to parse.
        if (Parameters.Where(w => w.State == ParameterState.Selected).Any() is false)
            return (null, null);

        try
        {
            List<string> autoMode = [];
            List<string> buttonMode = [];

            foreach (var para in Parameters.OfType<DisplayByGroupsParameter<T>>())
            {
                if (para is null)
                    continue;

                var av = GetParameterValues(para, 0);
                var bv = GetParameterValues(para, 1);

                // A row is kept only when both columns parse, so the two arrays keep the same
                // length and stay aligned by index. For example, auto checked and button unchecked
                // adds the item name to autoMode and an empty string to buttonMode.
                if (av is not null && bv is not null)
                {
                    autoMode.Add(av);
                    buttonMode.Add(bv);
                }
            }

            return (autoMode.ToArray(), buttonMode.ToArray());
        }
        catch (OperationCanceledException) { throw; }
        catch
        {
            Parameters.SetExecutionResultState(false);
            throw;
        }
    }

    private void SetParameterValue(DisplayByGroupsParameter<T> para, byte columnIndex, IndicationInGroupsCEx07? value)
    {
        // A missing settings object, or no entry for this group, leaves the checkbox value as it
        // was and flags the row as an error.
        if (value is not null && value.Settings.ContainsKey(_group))
        {
            // The column becomes true when any name in this group's settings equals the enum
            // member's name under string.Compare, which is case-sensitive and culture-aware.
            para.Values[columnIndex].Value = value?.Settings[_group].Any(f => string.Compare(para.ItemSymbol.ToString(), f) == 0);
            para.ExecState = ParameterExecutionState.ExecutionSuccess;
        }
        else
        {
            para.ExecState = ParameterExecutionState.ExecutionError;
        }
    }

    private string GetParameterValues(DisplayByGroupsParameter<T> para, byte columnIndex)
    {
        // Checkbox values are parsed from their string form. A bool set by a read gives "True" or
        // "False", which parse, while a value never read stays null, fails and flags the row.
        if (bool.TryParse(para.Values[columnIndex].Value?.ToString(), out bool value))
        {
            // если выбран - сохраняем
            if (value)
            {
                return para.ItemSymbol.ToString();
            }

            // An empty string keeps the row's position in the array while marking it as not shown.
            return string.Empty;
        }
        else
        {
            para.ExecState = ParameterExecutionState.ExecutionError;
            return null;
        }
    }
}
