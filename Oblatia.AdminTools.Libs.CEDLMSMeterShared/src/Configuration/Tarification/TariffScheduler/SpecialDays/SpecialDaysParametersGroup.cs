/*
 * Presents a tariff calendar's special-days table as an editable grid and moves it to and from the
 * meter as JSON. Each row has five columns: day, a zero-based month, year, an every-year flag and
 * a daily profile. Every cell edit goes to ParameterUpdate, which clamps the day to the month's
 * length and locks the year for yearly rows, then reruns CheckSpecialDays to flag duplicate and
 * incomplete rows. SpecialDayInternal turns a row's raw cells into numbers for validation, day
 * clamping and Save. Handle acts only when a row is checked: a read goes through Load and a write
 * through Save(false).
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Text.Json;
using static Oblatia.AdminTools.DataModel.ParameterValue;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffScheduler.SpecialDays
{
    #region internal class SpecialDayInternal

    /// <summary>
    /// Внутренний класс специального дня T-таблицы
    /// </summary>
    internal class SpecialDayInternal
    {
        /// <summary>
        /// Parses one grid row by the fixed column positions 0 to 4; a null or unparsable cell
        /// becomes 0, and HasErrors then reports the row as incomplete.
        /// </summary>
        internal SpecialDayInternal(SpecialDayParameter para)
        {
            int.TryParse(para.Values[0].Value?.ToString(), out int day);
            Day = day;

            int.TryParse(para.Values[1].Value?.ToString(), out int month);
            // The month cell holds a zero-based value (Load writes Month - 1), so a stored 0, and
            // likewise a failed parse, becomes month 1.
            Month = month + 1;

            EveryYear = Convert.ToBoolean(para.Values[3].Value);

            // Yearly rows get year 1, the value Load and Save use for a date that repeats each
            // year, and the year cell is not read.
            if (EveryYear)
                Year = 1;
            else
            {
                int.TryParse(para.Values[2].Value?.ToString(), out int year);
                Year = year;
            }

            byte dp = 0;
            byte.TryParse(para.Values[4].Value?.ToString(), out dp);
            DaylyProfile = dp;

            // A row is incomplete when its day or profile is 0, or when a non-yearly row has year
            // 0. Month comes out as 0 only for a stored month of -1.
            HasErrors = Day == 0 || Month == 0 || (Year == 0 && !EveryYear) || DaylyProfile == 0;
        }

        /// <summary>
        /// Признак ошибки записи
        /// </summary>
        internal bool HasErrors { get; }

        /// <summary>
        /// День
        /// </summary>
        internal int Day { get; }

        /// <summary>
        /// Месяц
        /// </summary>
        internal int Month { get; }

        /// <summary>
        /// Год
        /// </summary>
        internal int Year { get; }

        /// <summary>
        /// Ежегодно
        /// </summary>
        internal bool EveryYear { get; }

        /// <summary>
        /// Суточная схема
        /// </summary>
        internal byte DaylyProfile { get; }
    }

    #endregion internal class SpecialDayInternal

    #region public class SpecialDaysParametersGroup : GroupEx

    /// <summary>
    /// Параметры строк таблицы T-календаря
    /// </summary>
    public class SpecialDaysParametersGroup : GroupEx
    {
        /// <summary>
        /// Upper bound on rows; the Add button logs this limit instead of adding a row beyond it.
        /// </summary>
        private const int _maxCount = 48;
        private readonly AtPushButton _buttonAdd = new AtPushButton();
        private readonly AtPushButton _buttonDel = new AtPushButton();
        private readonly Runtime _runtime;
        private readonly DeviceVersion _version;
        private readonly ICEStringLocalizer _localizer;

        private ParameterValueUpdatedDelegate _paraUpdate;

        /// <summary>
        /// One symbol serves both as the key for the tag's OBIS lookup and as the state key for
        /// ReadState and WriteState on the device session.
        /// </summary>
        private readonly string StateSymbol;

        #region .ctor

        /// <summary>
        /// Конструктор
        /// </summary>
        public SpecialDaysParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version)
        {
            _runtime = runtime;
            _version = version;
            _localizer = localizer;

            _buttonAdd = CreateButton("Add", localizer["SPECIAL_DAYS_Add"], Resources.ResourceManager.GetObject("Add") as byte[]);
            _buttonDel = CreateButton("Del", localizer["SPECIAL_DAYS_Delete"], Resources.Delete);

            Toolbar = new AtStackPanel()
            {
                Orientation = PanelOrientation.Horizontal,
                Children = new System.Collections.ObjectModel.ObservableCollection<IDrawableWidget> { _buttonAdd, _buttonDel }
            };

            Caption = _localizer["SpecialDaysList"];
            ShowTitle = true;
            StateSymbol = $"ST_SPECIAL_DAYS_TABLE";

            Tags = new System.Collections.ObjectModel.ObservableCollection<Tag>()
            {
                CommonMethods.GetTagObis(StateSymbol)
            };

            // заголовки столбцов этого параметра в формате Grid 
            ParValueCaptions = [localizer["SPECIAL_DAYS_Day"], localizer["SPECIAL_DAYS_Month"], localizer["SPECIAL_DAYS_Year"], localizer["SPECIAL_DAYS_Yearly"], localizer["SPECIAL_DAYS_DaylyProfile"]];

            Visible = true;
            Editable = true;
            CheckBoxShow = true;

            // удаление параметров без присваивания списку
            Parameters.Clear();

            // добавление параметра присваиванием списку
            Parameters.Add(CreateParameter());

            // установка принадлежности параметра группе
            foreach (var para in Parameters)
            {
                // Rows must know their owning group. CreateParameter also sets this, so here it is
                // repeated only for the rows present at construction.
                para.GroupObj = this;
            }
        }

        #endregion .ctor

        #region events

        /// <summary>
        /// Обработка кнопок Add, Del
        /// </summary>
        private void BtnExecuteHandler(object sender, EventArgs e)
        {
            // Both toolbar buttons share this handler and are told apart by the Tag that
            // CreateButton sets, "Add" or "Del".
            var button = sender as AtPushButton;

            if (button != null)
            {
                // по тэгу кнопки 
                var tag = button.Tag as string;

                switch (tag)
                {
                    case "Add":

                        // With 48 rows already present, no row is added and the limit is formatted
                        // into the logged message.
                        if (Parameters.Count >= _maxCount)
                        {
                            _runtime.LogError(string.Format(_localizer["Log_SpecialDaysRowLimit"], _maxCount));
                            break;
                        }

                        // The new row takes the smallest free index, and the table is revalidated
                        // because an empty row counts as incomplete.
                        Parameters.Add(CreateParameter());
                        CheckSpecialDays();
                        break;

                    case "Del":
                        // The list is materialized with ToList before removal, so the loop does
                        // not change Parameters while enumerating it.
                        var parasChecked = Parameters.OfType<SpecialDayParameter>().Where(w => w.State == ParameterState.Checked).ToList();

                        foreach (var para in parasChecked)
                        {
                            Parameters.Remove(para);
                        }

                        // The grid never stays empty: deleting every row leaves one fresh default
                        // row with index 1.
                        if (!Parameters.Any())
                        {
                            Parameters.Add(CreateParameter());
                        }

                        CheckSpecialDays();
                        break;

                    default:
                        break;
                }
            }
        }

        #endregion events

        #region Private methods

        /// <summary>
        /// Создание кнопки PushButton с обработчиком нажатия
        /// </summary>
        private AtPushButton CreateButton(string name, string caption, byte[] ico)
        {
            var button = new AtPushButton()
            {
                Caption = caption,
                Tag = name,
                Icon = ico
            };
            // Hooking the click here routes every button made by this method to BtnExecuteHandler.
            button.Clicked += BtnExecuteHandler;
            button.SetProperty<BorderColor, Color>(new Color("D2D2d2"));
            button.SetProperty<BorderThiknes, Space>(1);
            button.SetProperty<Margin, Space>(new Space(1));

            return button;
        }

        /// <summary>
        /// Метод добавления параметра с дефолтными значениями 
        /// </summary>
        /// <param name="rowIndex">индекс создаваемой строки</param>
        /// <returns>параметр спец дня</returns>
        private SpecialDayParameter CreateParameter(int? rowIndex = null)
        {
            int index;

            // Without an explicit index, the new row fills the first gap in the 1-based indices of
            // existing rows, or else takes the next number. For indices 1, 2, 4 the counter
            // matches 1 and 2, then 3 < 4 gives index 3. For 1, 2, 3 no gap is found and the index
            // becomes 4. With no rows it is 1.
            if (rowIndex == null)
            {
                index = 0;
                byte one = 1;
                foreach (var r in Parameters.OfType<SpecialDayParameter>().OrderBy(o => o.Index))
                {
                    if (one < Convert.ToInt32(r.Index))
                    {
                        index = one;
                        break;
                    }

                    one++;
                }

                if (index == 0)
                    index = one;
            }
            else
            {
                index = (int)rowIndex;
            }

            var para = new SpecialDayParameter(_localizer, index);

            // 1. Создать методы которые вызываем при изменении значений
            foreach (var val in para.Values)
            {
                // Each cell of the row gets a callback that passes the owning row and the changed
                // value to ParameterUpdate, so any edit triggers clamping and revalidation.
                _paraUpdate =
                    new ParameterValueUpdatedDelegate((RefreshView, Value) => ParameterUpdate(para, Value));
                val.ValueUpdated = _paraUpdate;
            }

            para.GroupObj = this;

            return para;
        }

        /// <summary>
        /// Проверка уникальности записей + обнаружение незаполненных строк
        /// </summary>
        /// <returns>true - при наличии ошибок</returns>
        private bool CheckSpecialDays()
        {
            // The query is deferred, so each row is parsed anew for the duplicate test and again
            // for the incomplete-row test.
            var specialDays = Parameters.OfType<SpecialDayParameter>().Select(s => new SpecialDayInternal(s));
            // Rows count as duplicates only when all five fields match; the same date with
            // different daily profiles is not a duplicate.
            var hasDublicates = specialDays.GroupBy(s => new { s.Day, s.Month, s.Year, s.EveryYear, s.DaylyProfile }).Select(g => new { g.Key, cnt = g.Count() }).Any(w => w.cnt > 1);
            List<string> list = new List<string>();

            if (hasDublicates)
                list.Add(_localizer["Log_TableDublicates"]);

            var hasEmptyRows = specialDays.Where(w => w.HasErrors).Any();

            if (hasEmptyRows)
                list.Add(_localizer["Log_TableEmptyRecords"]);

            // Both messages found are passed to SetErrors together; when neither check fails, the
            // array passed is empty.
            SetErrors([.. list]);

            return hasDublicates || hasEmptyRows;
        }

        /// <summary>
        /// Обработчик событий параметра, вызывает CheckSpecialDays() проверку на Table
        /// </summary>
        /// <param name="para">Параметр спец дней</param>
        /// <param name="parameterChanged">измененный параметр из event</param>
        private void ParameterUpdate(SpecialDayParameter para, ParameterValue? parameterChanged)
        {
            // The row is looked up again by Index in the current list; if Del has already removed
            // it, the edit is ignored.
            SpecialDayParameter? spDayPara = Parameters.OfType<SpecialDayParameter>().FirstOrDefault(p => p.Index == para.Index);

            if (spDayPara == null)
            {
                return;
            }

            // Only values tagged with a SpecialDaysColumns member are handled here; other values
            // go straight to revalidation.
            if (parameterChanged?.Tag is SpecialDaysColumns values)
            {
                switch (values)
                {
                    // A change to day, month or year rewrites the day cell with the day clamped to
                    // the month's length; for example, 31 in a 30-day month becomes 30.
                    case SpecialDaysColumns.Day:
                        if (spDayPara[(int)SpecialDaysColumns.Day] != null)
                        {
                            spDayPara[(int)SpecialDaysColumns.Day].Value = GetMaxDaysInMonth(para);
                        }
                        break;

                    case SpecialDaysColumns.Month:
                        if (spDayPara[(int)SpecialDaysColumns.Day] != null)
                        {
                            spDayPara[(int)SpecialDaysColumns.Day].Value = GetMaxDaysInMonth(para);
                        }
                        break;

                    case SpecialDaysColumns.Year:
                        if (spDayPara[(int)SpecialDaysColumns.Day] != null)
                        {
                            spDayPara[(int)SpecialDaysColumns.Day].Value = GetMaxDaysInMonth(para);
                        }
                        break;
                    // Setting the yearly flag locks the year cell and clearing it unlocks the
                    // cell, matching what Load does for yearly rows.
                    case SpecialDaysColumns.EveryYear:
                        if (spDayPara[(int)SpecialDaysColumns.Year] != null)
                        {
                            spDayPara[(int)SpecialDaysColumns.Year].Editable = !Convert.ToBoolean(parameterChanged.Value);
                        }
                        break;

                    default: break;
                }
            }

            // Revalidation runs on every update, including updates of untagged values.
            CheckSpecialDays();
        }

        /// <summary>
        /// Returns the row's day, limited to the last day of its month, or 1 when the day is empty.
        /// </summary>
        private int GetMaxDaysInMonth(SpecialDayParameter para)
        {
            SpecialDayInternal specialDay = new(para);

            if (specialDay.Day != 0 && specialDay.Month != 0)
            {
                if (specialDay.EveryYear)
                {
                    // Yearly rows cap February at 28 so the date exists in every year; for
                    // example, day 29 or 30 in month 2 returns 28.
                    if (specialDay.Month == 2)
                    {
                        if (specialDay.Day <= 28)
                        {
                            return specialDay.Day;
                        }

                        return 28;
                    }

                    // Other months have the same length in every year, so the current year only
                    // serves as a valid argument.
                    int lastDay = DateTime.DaysInMonth(DateTime.Now.Year, specialDay.Month);

                    if (lastDay >= specialDay.Day)
                        return specialDay.Day;
                    else return lastDay;
                }
                else
                    if (specialDay.Year != 0)
                {
                    // A dated row uses its own year, so February 29 survives only in leap years:
                    // year 2024 keeps 29, while year 2023 gives 28.
                    int lastDay = DateTime.DaysInMonth(specialDay.Year, specialDay.Month);

                    if (lastDay >= specialDay.Day)
                        return specialDay.Day;
                    else return lastDay;
                }
            }

            // Reached when the month is 0, or when a non-yearly row has year 0; with no known
            // month length, the day is kept as entered.
            if (specialDay.Day != 0)
            {
                return specialDay.Day;
            }

            // An empty day defaults to 1.
            return 1;
        }

        #endregion Private methods

        #region public methods

        /// <summary>
        /// Метод для загрузки параметров таблицы спец дней из JSON-строки
        /// </summary>
        public void Load(string? json)
        {
            // A null string, or a DTO without a list, leaves the current rows untouched; an empty
            // list resets the grid to one default row.
            if (json == null)
                return;

            // Malformed JSON makes the deserializer throw, and Handle then marks the checked rows
            // failed before rethrowing.
            var data = JsonSerializer.Deserialize<SpecialDaysDTO>(json);

            if (data == null || data.SpecialDays == null)
                return;

            Parameters.Clear();

            if (!data.SpecialDays.Any())
            {
                Parameters.Add(CreateParameter());
                return;
            }

            int newIdx = 0;

            foreach (var special in data.SpecialDays)
            {
                // Rows are indexed 1 to n in file order; because the list was cleared,
                // Parameters[newIdx] is the row just added.
                Parameters.Add(CreateParameter(newIdx + 1));
                Parameters[newIdx].Values[0].Value = special.Date.Day;
                // The month is stored zero-based, the inverse of the +1 in SpecialDayInternal; for
                // example, March (3) is stored as 2.
                Parameters[newIdx].Values[1].Value = special.Date.Month - 1;

                if (special.Date.Year != 1)
                {
                    // если Год == 1 то параметры Yearly=true; Year = false
                    Parameters[newIdx].Values[2].Value = special.Date.Year;
                }
                else
                {
                    Parameters[newIdx].Values[2].Editable = false;
                    Parameters[newIdx].Values[3].Value = true;
                }

                // The DTO's day identifier goes into the daily profile column.
                Parameters[newIdx].Values[4].Value = special.DayId;
                newIdx++;
            }
        }

        /// <summary>
        /// Метод сохранения всех параметров описывающие T-календарь
        /// </summary>
        /// <param name="saveWithErrors">true - сохранение с ошибками, false - только без ошибок</param>
        /// <returns>JSON-строка SpecialDaysDTO либо пустая строка</returns>
        public string Save(bool saveWithErrors = true)
        {
            var parameters = Parameters.OfType<SpecialDayParameter>();
            HashSet<SpecialDay> list = new();

            foreach (var para in parameters)
            {
                var specialDay = new SpecialDayInternal(para);

                // Incomplete rows are dropped when saveWithErrors is false, and rows that form no
                // valid date are always dropped; duplicates are always merged by the set.
                if (!specialDay.HasErrors || saveWithErrors)
                {
                    // A row with errors whose year, month or day makes no valid date is skipped;
                    // for example, day 0 or year 0 cannot form one.
                    if (specialDay.Year < 1 || specialDay.Year > 9999 || specialDay.Month < 1 || specialDay.Month > 12
                        || specialDay.Day < 1 || specialDay.Day > DateTime.DaysInMonth(specialDay.Year, specialDay.Month))
                        continue;

                    // Yearly rows produce year 1 here, which Load reads back as the every-year
                    // flag.
                    var spday = new SpecialDay(new(specialDay.Year, specialDay.Month, specialDay.Day), specialDay.DaylyProfile);
                    list.Add(spday);
                }
            }

            // An empty string instead of JSON signals that nothing was saved; on seeing it, Write
            // returns false without contacting the device.
            if (!list.Any())
                return string.Empty;

            return JsonSerializer.Serialize(new SpecialDaysDTO(list));
        }

        #endregion public methods

        #region overrides

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Deferred query: it is evaluated again at each use, including after Read has reloaded
            // Parameters through Load.
            var parametersChecked = Parameters.OfType<SpecialDayParameter>().Where(w => w.State == ParameterState.Checked);

            // With no row checked, neither reading nor writing happens.
            if (!parametersChecked.Any())
                return;

            try
            {
                switch (context.DeviceActionType)
                {
                    case DeviceActionType.Read:
                        await Read(context, cancellationToken);
                        // A read that completes is reported as success for the checked rows.
                        ParametersEx.SetExecutionResultState(parametersChecked, true);
                        break;

                    case DeviceActionType.Write:
                        var res = await Write(context, cancellationToken);
                        // A write reports the session's result, or false when Save(false) produced
                        // nothing to write.
                        ParametersEx.SetExecutionResultState(parametersChecked, res);
                        break;
                }

                return;
            }
            catch (OperationCanceledException)
            {
                // Cancellation propagates without changing row states.
                throw;
            }
            catch (Exception)
            {
                // Any other failure marks the checked rows as failed and is rethrown to the
                // caller.
                ParametersEx.SetExecutionResultState(parametersChecked, false);
                throw;
            }
        }

        /// <summary>
        /// Метод-обертка для чтения T-календаря из счетчика
        /// </summary>
        private async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The state is loaded as SpecialDaysDTO JSON, the same format Save produces.
            var json = await context.Session.ReadState(StateSymbol, cancellationToken);

            // загружаем информацию в параметры
            Load(json);
        }

        /// <summary>
        /// Метод-обертка для записи T-календаря в счетчик
        /// </summary>
        private async Task<bool> Write(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Passing false drops incomplete rows, so only complete rows that form valid dates are
            // sent.
            var tCalendar = Save(false);

            if (String.IsNullOrEmpty(tCalendar))
                return false;

            return await context.Session.WriteState(StateSymbol, tCalendar, cancellationToken);
        }

        #endregion overrides
    }

    #endregion public class SpecialDaysParametersGroup : GroupEx
}
