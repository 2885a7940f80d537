/*
 * Edits one list of LCD display entries for a meter and moves it to and from the device as a JSON
 * array of names, stored under a state key built from the list type. Each row offers a combo box
 * of entries filtered by device version, and one handler shared by all rows appends a new blank
 * row after a value change, up to 32 rows. Handle runs Read or Write only when some row is marked
 * for execution. Read maps device names onto rows, trims surplus rows and appends a blank one.
 * Write rejects duplicates, turns the selections into enum names and sends them.
 */
using System.Text.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using EK = Oblatia.Cloud.Primitives.Exchange.IndicationSetup.IndicationSetupSpodes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.DisplayByFrames;

public class DisplayByFrameSpodesParametersGroup : GroupEx
{
    #region Поля
    /// <summary>
    /// Symbol of the placeholder entry: it is the default selection of new rows, and rows holding
    /// it are skipped on write.
    /// </summary>
    private readonly string ValEmpty = "None";
    /// <summary>
    /// Built from the list type, so "AUTO" gives ST_INDICATION_SETUP_SPODES_AUTO; it serves as both
    /// the group tag and the key for ReadState and WriteState.
    /// </summary>
    private readonly string StateSymbol;
    /// <summary>
    /// Среда выполнения
    /// </summary>
    private readonly Runtime _runtime;
    /// <summary>
    /// Версия прибора, используется для определения набора доступных параметров
    /// </summary>
    private readonly DeviceVersion _version;

    /// <summary>
    /// Локализатор строк
    /// </summary>
    private readonly ICEStringLocalizer _localizer;

    /// <summary>
    /// Доступные параметры
    /// </summary>
    private readonly ParameterItem[] _avaibleParameters;
    /// <summary>
    /// Passed to every row as its relation key.
    /// </summary>
    private readonly string _listType;
    #endregion

    /// <summary>
    /// Set once in the constructor and attached to every row, so a change in any row runs
    /// ParameterUpdate; the first delegate argument is ignored.
    /// </summary>
    private ParameterValueUpdatedDelegate _paraUpdate;
    /// <summary>
    /// The item list, the update delegate and _listType must all be set before the first
    /// CreateParameter call, because each row takes its choices, handler and relation key from
    /// them.
    /// </summary>
    public DisplayByFrameSpodesParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version, string listType, string captionPrefix = null)
    {
        StateSymbol = $"ST_INDICATION_SETUP_SPODES_{listType}";
        Tags = new System.Collections.ObjectModel.ObservableCollection<Tag> { CommonMethods.GetTagObis(StateSymbol) };
        // Without a prefix the list type is used, so "AUTO" looks up the caption key
        // AT_INDICATION_ORDER_BY_FRAMES_AUTO.
        captionPrefix = captionPrefix == null ? listType : captionPrefix;
        _runtime = runtime;
        _version = version;
        _localizer = localizer;
        _avaibleParameters = GetAvaibleParameters(version, localizer);
        Caption = localizer[$"AT_INDICATION_ORDER_BY_FRAMES_{captionPrefix}"];
        _listType = listType;
        ParValueCaptions = new(1) { localizer["INDICATION_CAPTION_LcdDisplayParameter"] };
        Visible = true;
        Editable = true;
        CheckBoxShow = true;
        Parameters.Clear();
        _paraUpdate = (RefreshView, Value) => { ParameterUpdate(Value); };

        // Lists whose type contains GROUP_1 or AUTO start with a WA row whose value cannot be
        // edited; "BUTTON_GROUP_1" gets it, "BUTTON_GROUP_2" does not.
        if(listType.Contains("GROUP_1") || listType.Contains("AUTO"))
        {
            Parameters.Add(CreateParameter(EK.WA.ToString(), false));
        }

        // The trailing blank row that the user fills in to extend the list.
        Parameters.Add(CreateParameter());
    }

    /// <summary>
    /// Creates one row with the given symbol preselected, defaulting to the placeholder, and wires
    /// it to the shared update handler.
    /// </summary>
    private ObjectsParameter CreateParameter(string selectedValueSymbol = null, bool editable = true)
    {
        if(selectedValueSymbol == null)
        {
            selectedValueSymbol = ValEmpty;
        }

        var p = new ObjectsParameter(_listType, this, selectedValueSymbol, _avaibleParameters, editable);
        p.Values[0].ValueUpdated = _paraUpdate;
        // A symbol missing from the filtered items leaves the value null; for example, a CE401
        // version drops WA from the choices, so its fixed WA row starts empty.
        p.Values[0].Value = _avaibleParameters.FirstOrDefault(f => f.Symbol == selectedValueSymbol);
        return p;
    }

    private void ParameterUpdate(ParameterValue parameterChanged)
    {
        // No new row is added once the list holds 32 rows (the row added would be the 33rd), which
        // also logs a warning on each such change.
        if(CheckParametersCountExceeded(Parameters.Count + 1))
            return;

        // Stops only when the last row holds a non-null value that is not an item or is the
        // placeholder; a null value falls through, so a row is still added.
        if(Parameters.LastOrDefault()?.Values[0].Value != null)
            if(Parameters.LastOrDefault()?.Values[0].Value is not ParameterItem item || item.Symbol == ValEmpty)
                return;

        Parameters.Add(CreateParameter());
    }
    /// <summary>
    /// Проверка на возможность записи – максимально возможное количество записываемых индицируемых параметров – 32 параметра.
    /// </summary>
    /// <returns>true – если возможность записи превышена, false – если записать можно</returns>
    private bool CheckParametersCountExceeded(int? count = null)
    {
        count ??= Parameters.Count;
        int LIST_MAX_NUMBER = 32;
        // Only going beyond 32 counts as exceeded, so at most 32 entries pass this check.
        bool isExceeded = count > LIST_MAX_NUMBER;
        if(isExceeded)
        {
            _runtime.LogWarning(string.Format(_localizer["Log_IndicationDisplayMaxNumber"], LIST_MAX_NUMBER, count));
        }
        return isExceeded;
    }

    /// <summary>
    /// Only read and write actions are handled; any other action type does nothing.
    /// </summary>
    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        //если нет параметров для выполнения операции выходим
        if(!Parameters.Where(w => w.State == ParameterState.ParameterToBeExecuted).Any())
        {
            return;
        }

        switch(context.DeviceActionType)
        {
            case DeviceActionType.Read:
                await Read(context, cancellationToken);
                break;
            case DeviceActionType.Write:
                await Write(context, cancellationToken);
                break;
        }
    }

    /// <summary>
    /// Reuses existing rows by position, so the device's first name lands in the fixed WA row when
    /// there is one.
    /// </summary>
    public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var state = await context.Session.ReadState(StateSymbol, cancellationToken);
        // A missing state, or JSON that yields null, marks every row as failed and leaves the rows
        // unchanged.
        var result = state == null ? null : JsonSerializer.Deserialize<string[]>(state);
        if(result == null)
        {
            Parameters.SetExecutionResultState(false);
            return;
        }

        // Declared outside the loop so that afterwards it equals the number of names read, which
        // the trimming step relies on.
        int x = 0;
        //обновляем параметры из прочитанных
        for(x = 0; x < result.Count(); x++)
        {
            Parameter parameter = null;
            //переиспользуем созданные контрола, если не переиспользуем то создаем новый      
            if(Parameters.Count > x)
            {
                parameter = Parameters[x];
            }
            else
            {
                parameter = CreateParameter();
                Parameters.Add(parameter);
            }

            // A name that matches no available item gives a null value, and that row alone is
            // marked failed.
            parameter.Values[0].Value = _avaibleParameters.FirstOrDefault(f => string.Compare(f.Symbol.ToString(), result[x]) == 0);
            parameter.SetExecutionResultState(parameter.Values[0].Value != null);
        }

        //обрезаем ненужные параметры, если параметров которые мы прочитали меньше заранее созданного набора для записи
        for(int i = Parameters.Count; i > x; i--)
        {
            // Removes from the end down to x rows; with 5 rows and 3 names read, indexes 4 and 3
            // are removed and the loop stops at i = 3.
            if(Parameters.Count > i - 1)
                Parameters.RemoveAt(i - 1);
        }

        //добавляем один пустой параметр
        Parameters.Add(CreateParameter());
    }

    /// <summary>
    /// Converts the current selections into device names, in row order, and writes them as one JSON
    /// array.
    /// </summary>
    private async Task Write(PageExchangeContext context, CancellationToken cancellationToken)
    {
        bool haveValues = false;

        List<EK> bits = new List<EK>();
        // Rows are grouped by their selected item so any value chosen twice is found; "None" rows
        // are excluded, and null selections are excluded as well.
        var values = Parameters.OfType<ObjectsParameter>().GroupBy(g => g.Values[0].Value as ParameterItem).Select(s => new { Item = s.Key, Count = s.Count() }).Where(w => w.Item != null && w.Item.Symbol != ValEmpty);
        // A duplicate stops the write: the repeated captions are logged and every row is marked
        // failed.
        if(values.Any(a => a.Count > 1))
        {
            _runtime.LogWarning(string.Format(_localizer["Log_SelectedDuplicatesValues"], string.Join(",", values.Where(w => w.Count > 1).Select(s => s.Item?.Caption).ToArray())));
            Parameters.SetExecutionResultState(false);
            return;
        }

        //формируем новый массив значений
        foreach(var parameter in Parameters.OfType<ObjectsParameter>())
        {
            if(parameter == null)
            {
                break;
            }

            try
            {
                // A row with no item selected is marked failed and contributes nothing.
                if(parameter.Values[0].Value is not ParameterItem parameterValue)
                {
                    parameter.SetExecutionResultState(false);
                    continue;
                }

                if(parameterValue.Symbol == ValEmpty)
                {
                    continue;
                }

                // A symbol that is not a name of the enum is logged as an error and the row is
                // marked failed.
                if(Enum.TryParse(parameterValue.Symbol, out IndicationSetupSpodes bit))
                {
                    bits.Add(bit);
                }
                else
                {
                    parameter.SetExecutionResultState(false);
                    haveValues = false;
                    _runtime.LogError(string.Format(_localizer["Log_WriteErrorIncorrectType"], Caption, parameterValue.Caption));
                }

                haveValues = true;
            }
            catch(OperationCanceledException) { throw; }
            catch(Exception ex)
            {
                parameter.SetState(false);
                throw;
            }
        }

        //если не было обработано ни одного значения, пропускаем запись
        if(!haveValues)
            return;

        //пишем в прибор
        bool result;
        try
        {
            // Serialized as a JSON array of enum names, the same form Read parses.
            var list = bits.Select(s => s.ToString()).ToList();
            // The limit is checked on the parsed entries only, so up to 32 values can be written.
            if(CheckParametersCountExceeded(list.Count))
            {
                result = false;
            }
            else
                result = await context.Session.WriteState(StateSymbol, JsonSerializer.Serialize(list), cancellationToken);

        }
        catch(OperationCanceledException) { throw; }
        catch(Exception ex)
        {
            result = false;
        }
        //устанавливаем результат успешности записи
        Parameters.SetExecutionResultState(result);
    }

    /// <summary>
    /// Заполняет который будут являться доступными для выбора в контроле
    /// </summary>
    /// <param name="version">Версия прибора</param>
    /// <param name="localizer">Локализатор строк</param>
    private ParameterItem[] GetAvaibleParameters(DeviceVersion version, ICEStringLocalizer localizer)
    {
        var avaibleParameters = new List<ParameterItem>
            {
                new ParameterItem(ValEmpty, ValEmpty, "-") //добавляем пустой параметр
            };

        foreach(var bit in Enum.GetValues<EK>())
        {
            // CE401 versions keep only names containing WAI plus the listed values; every other
            // check below is skipped for them.
            if(version.Symbol.Contains("CE401"))
            {
                if(!(bit.ToString().Contains("WAI") || bit == EK.INDI_COS_CONSTANT || bit == EK.INDI_COS_LAST_CONSTANT || bit == EK.INDI_COS_CURRENT || bit == EK.INDI_SIN_LAST_CONSTANT || bit == EK.INDI_SIN_CURRENT || bit == EK.INDI_U_ANALOG_ANGLES || bit == EK.INDI_OVERDRAFT || bit == EK.WT || bit == EK.WT_1 || bit == EK.WT_2))
                {
                    continue;
                }
            }
            else
            {
                // DELTA_F and DELTA_TETA remain only for versions matching an entry of
                // MetersCEx10.
                if(!Constants.MetersCEx10.Any(w => version.Symbol.Contains(w)))
                {
                    if(bit == EK.INDI_DELTA_F || bit == EK.INDI_DELTA_TETA)
                    {
                        continue;
                    }
                }

                // Versions in MetersPhase3General drop the two listed values; all others drop
                // every name containing PHASE and the three COS values.
                if(Constants.MetersPhase3General.Any(a => version.Symbol.Contains(a)))
                {
                    if(bit == EK.ST_POWERS_S_PHASE || bit == EK.ST_POWERS_FULL_PHASE)
                    {
                        continue;
                    }
                }
                else if(bit.ToString().Contains("PHASE") || bit == EK.INDI_COS_CONSTANT || bit == EK.INDI_COS_LAST_CONSTANT || bit == EK.INDI_COS_CURRENT)
                {
                    continue;
                }

                //Исключаем тарифы 5 -8, если они не поддерживаются
                if(!Constants.MetersTariffsCount8.Any(a => version.Symbol.Contains(a)) && (bit.ToString().Contains("T5") || bit.ToString().Contains("T6") || bit.ToString().Contains("T7") || bit.ToString().Contains("T8")))
                {
                    continue;
                }

                //Убираем неактуальные значения для СПОДЭС
                if(version.Symbol.Contains("SPODES v2") && bit.ToString().Contains("WAsum"))
                {
                    continue;
                }
            }


            // The substitute value changes only the OBIS tag; the symbol and the caption still
            // come from the original value.
            var bitTmp = bit;
            if(version.Symbol.Contains("SPODES v2"))
            {
                if(bit == EK.INDI_SIN_CONSTANT)
                {
                    bitTmp = EK.INDI_SIN_CURRENT;
                }
                else if(bit == EK.ST_POWERS_S_PHASE)
                {
                    bitTmp = EK.INDI_SIN_LAST_CONSTANT;
                }
            }
            // Replace removes every "ST_", not only a prefix, so ST_POWERS_S_PHASE gives the key
            // ending POWERS_S_PHASE and INDI_SIN_LAST_CONSTANT gives the key ending
            // INDI_SIN_LACONSTANT.
            avaibleParameters.Add(new ParameterItem(bit.ToString(), bit.ToString(),
                bit.ToString().StartsWith("PHT_") ? localizer[bit.ToString()] : localizer[$"AT_INDICATION_ORDER_BY_FRAMES_{bit.ToString().Replace("ST_", "")}"],
                null, [CommonMethods.GetTagObis(bitTmp.ToString())]));

        }

        return avaibleParameters.ToArray();
    }
}

/// <summary>
/// One editable row: a single value edited through a combo box over the given items.
/// </summary>
public class ObjectsParameter : CommonOperationParameter
{

    /// <summary>
    /// The editable argument controls only the value; the row itself is always editable, with
    /// read-write access.
    /// </summary>
    public ObjectsParameter(string relaitionKey, Group group, string selectedValueSymbol, ParameterItem[] availableValues, bool editable = true)
        : base(null, null)
    {
        Visible = true;
        State = ParameterState.NoState;
        ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
        Editable = true;
        // A new GUID per row keeps row symbols distinct even when two rows hold the same
        // selection.
        Symbol = Guid.NewGuid().ToString();
        RelationKey = relaitionKey;

        Values = new System.Collections.ObjectModel.ObservableCollection<ParameterValue>()
            {
                new ParameterValue()
                {
                    Editable = editable,
                    Editor = Editor.CreateCommonComboBoxObjectValue(availableValues),
                    Value = availableValues.FirstOrDefault(f => f.Symbol == selectedValueSymbol)
                }
            };
    }
}
