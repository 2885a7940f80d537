using System.Linq;
using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.AdminTools.Shared.Collections;
using Oblatia.Cloud.Primitives;
namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data
{
    /// <summary>
    /// Представляет базовый класс для страницы данных, описывающей интерфейс взаимодействия с устройством путем загрузки данных с устройства
    /// </summary>
    public abstract class DataPageBase : Page
    {
        private readonly string _dataStoreKey;
        private readonly ReadingStrategy _readDataStrategy;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="dataStoreKey">Ключ данных параметра, по которому данные будут сохранены на диск вне зависимости от текущего выделения</param>
        /// <param name="initialData">Структура данных, которая будет активной по умолчанию</param>
        /// <param name="strategy">Стратегия чтения параметра</param>
        public DataPageBase(string dataStoreKey, MeasurementPageData initialData, ReadingStrategy strategy)
        {
            // The key fixes where selections are stored, so two pages with the same key would
            // overwrite each other's saved state.
            _dataStoreKey = dataStoreKey;
            _readDataStrategy = strategy;
            this.Data = initialData;
        }

        public override void Load(IKeyValueStore store)
        {
            // Load and Save accept only MeasurementPageData; any other Data type is treated as an
            // error.
            if(this.Data is not MeasurementPageData data)
            {
                throw new ArgumentNullException(nameof(data));
            }

            // Restores saved values into the live data before the editors are synced below.
            Helper.LoadData(_dataStoreKey, data, store);

            var dataString = store.Load(_dataStoreKey);
            if(dataString is null)
            {
                // Nothing stored yet: the page keeps its defaults and the editors stay as built.
                return;
            }

            var saved = JsonSerializer.Deserialize<MeasurementPageData>(dataString);

            // Lets derived pages read extra fields from the saved copy; runs only when saved data
            // exists.
            LoadAdditionalData(saved);

            var widgets =
                data.PrimaryLayout.Children
                    .Concat(data.SecondaryLayout.Children)
                    .ToArray();

            var paramsToFill = new List<ParameterValue>();
            // Only physics editors bound to quantity lists are collected, nested layouts included.
            CollectValuesWithLayouts(widgets, paramsToFill, y => y.Editor?.EditorsType is EditorsTypes.Physics &&
                                                                 y.Editor.EditorValueType == EditorValueType.PhysType);

            var physTypesToSet =
                data.PhysTypes.Where(x => x.Selected).Cast<object>().ToArray();
            // Editors are matched by reference to the list they show, so they must be tagged with
            // this same array or category object.
            foreach (var x in paramsToFill.Where(x => x.Tag == (object)data.PhysTypes))
            {
                x.Value = physTypesToSet;
            }

            foreach (var cat in data.TagCategories)
            {
                var tagsToSet = cat.Tags.Where(x => x.Selected).Cast<object>().ToArray();
                foreach (var x in paramsToFill.Where(x => x.Tag == (object)cat))
                {
                    x.Value = tagsToSet;
                }
            }
        }

        protected virtual void LoadAdditionalData(MeasurementPageData saved)
        {
        }

        public override void Save(IKeyValueStore store)
        {
            var data = this.Data as MeasurementPageData;
            if (data is null)
            {
                throw new ArgumentNullException(nameof(data));
            }
            Helper.SaveData(_dataStoreKey, data, store);
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellation)
        {
            // Pages only read from the meter; a write request is rejected outright.
            if (context.DeviceActionType != DeviceActionType.Read)
            {
                throw new InvalidOperationException();
            }

            if (this.Data is not MeasurementPageData data)
            {
                return;
            }

            // Resets the state first so a failed or cancelled read never leaves an earlier Success
            // visible.
            data.ExecState = ParameterExecutionState.None;
            // The strategy works on a copy so that the UTC conversion below does not change the
            // period the user sees. Its bounds start empty: the property keeps an equal value, and
            // DateTime equality ignores Kind, so a local bound would stay local on a UTC machine.
            var copy = new MeasurementPageData(data.DataType, data.TimePeriodKind, data.DateTimePeriodValue, data.Fraction, data.ChartType,
                data.PhysTypes.ToArray(), data.TagCategories.ToArray());

            // The wall clock of the meter is used when known, otherwise the offset of this
            // computer.
            var tz = this.DeviceContext?.TimeZoneOffset ?? DateTimeOffset.Now.Offset;
            // An unset bound falls back to the present moment.
            var from = DateTime.SpecifyKind(data.From ?? DateTime.Now, DateTimeKind.Local);
            var to = DateTime.SpecifyKind(data.To ?? DateTime.Now, DateTimeKind.Local);
            // The picked time is read as meter local time. Example: 10:00 with offset +03:00
            // becomes 07:00 UTC.
            var fromOffset = new DateTimeOffset(DateOnly.FromDateTime(@from), TimeOnly.FromTimeSpan(@from.TimeOfDay), tz);
            var toOffset = new DateTimeOffset(DateOnly.FromDateTime(to), TimeOnly.FromTimeSpan(to.TimeOfDay), tz);
            copy.From = DateTime.SpecifyKind(fromOffset.ToUniversalTime().DateTime, DateTimeKind.Utc);
            copy.To = DateTime.SpecifyKind(toOffset.ToUniversalTime().DateTime, DateTimeKind.Utc);

            await _readDataStrategy.Exchange(copy, context.Session, cancellation);

            data.Store.Clear();
            // Results replace the old records; the period is kept unless the strategy returned a
            // new one.
            data.Store = copy.Store.ToObservableCollection();
            data.DateTimePeriodValue = copy.DateTimePeriodValue ?? data.DateTimePeriodValue;

            // Day pages and static ones (read at the present moment, with no From..To) skip the
            // check; for other periods, no record inside From..To raises a warning that keeps the
            // session open and leaves the state unset.
            if (data.TimePeriodKind is not (MeasurementDateTimePeriodKind.Day or MeasurementDateTimePeriodKind.Static) && !data.Store.Any(y =>
                    y.FixDt?.DateTime >= data.From && y.FixDt?.DateTime <= data.To))
            {
                throw new AtException(MessageType.Warning, Resources.ERR_MSG_NO_RECORDS_FOUND)
                {
                    IsCloseSessionRequired = false
                };
            }

            data.ExecState = ParameterExecutionState.Success;
        }

        /// <summary>
        /// Walks nested layouts depth first and appends matching values in order; a null filter
        /// takes every value.
        /// </summary>
        internal static void CollectValuesWithLayouts(IEnumerable<IDrawableWidget> source, List<ParameterValue> result, Func<ParameterValue, bool>? filter)
        {
            filter ??= _ => true;

            foreach (var child in source)
            {
                switch (child)
                {
                    case ParameterValue p:
                        if (filter(p))
                        {
                            result.Add(p);
                        }
                        break;

                    case ILayout layout:
                        CollectValuesWithLayouts(layout.Children, result, filter);
                        break;
                }
            }
        }
    }
}
