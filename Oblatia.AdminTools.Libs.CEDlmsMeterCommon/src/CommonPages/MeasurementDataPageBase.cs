/*
 * Stores its page data under a caller-given key and delegates reading to a
 * MeasurementReadingStrategy. Load restores the data and then sets the boolean checker widgets in
 * both layouts to the current selections of physical types and tag categories. Exchange reads
 * through the strategy and reports when nothing falls within the requested period.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using MeasPageData = Oblatia.AdminTools.DataModel.MeasurementPageData;
using ParValue = Oblatia.AdminTools.DataModel.ParameterValue;
using ValueTypes = Oblatia.AdminTools.DataModel.EditorValueType;
using Actions = Oblatia.AdminTools.DataModel.DeviceActionType;
using DateTimePeriodKind = Oblatia.AdminTools.DataModel.MeasurementDateTimePeriodKind;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages
{
    public abstract class MeasurementDataPageBase : Page
    {
        private readonly string _dataStoreKey;

        private readonly MeasurementReadingStrategy _readDataStrategy;

        public MeasurementDataPageBase(
            string dataStoreKey,
            MeasPageData initialData,
            MeasurementReadingStrategy strategy)
        {
            _dataStoreKey = dataStoreKey;
            _readDataStrategy = strategy;
            Data = initialData;
        }

        public override void Load(IKeyValueStore store)
        {
            if (Data is not MeasPageData data)
                throw new ArgumentNullException(nameof(data));

            Helper.LoadData(_dataStoreKey, data, store);

            // Both layouts are searched; only checker editors holding a bool value are collected.
            var widgets = data.PrimaryLayout.Children.
                Concat(data.SecondaryLayout.Children).ToArray();

            List<ParValue> result = [];
            WidgetSearch(widgets, result, x => x.Editor is
            {
                EditorsType: EditorsTypes.Checker,
                ValueType: ValueTypes.Bool
            });

            var checkedPhysTypes = data.PhysTypes.Where(x => x.Selected).Cast<object>().ToArray();
            // A widget is bound to a selection list through its Tag: widgets tagged with the
            // PhysTypes collection get the selected physical types, and widgets tagged with a
            // category get that category's selected tags, both as object arrays.
            var widgetsWithCheckedPhysTypes = result.Where(x => x.Tag == data.PhysTypes);

            foreach (var ptWidget in widgetsWithCheckedPhysTypes)
            {
                ptWidget.Value = checkedPhysTypes;
            }

            foreach (var cat in data.TagCategories)
            {
                var tagsInCat = cat.Tags.Where(y => y.Selected).Cast<object>().ToArray();
                var widgetsWithCat = result.Where(x => x.Tag == cat);
                foreach (var wi in widgetsWithCat)
                {
                    wi.Value = tagsInCat;
                }
            }
        }

        public override void Save(IKeyValueStore store)
        {
            if (Data is not MeasPageData data)
                throw new ArgumentNullException(nameof(data));

            Helper.SaveData(_dataStoreKey, data, store);
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellation)
        {
            if (context.Action != Actions.Read)
                throw new InvalidOperationException();

            if (Data is not MeasPageData data)
                return;

            await _readDataStrategy.Exchange(data, context.Session, cancellation);

            // For periods other than Current, the stored records must include at least one whose
            // fix time, in local time, lies within From..To inclusive; if none does, an
            // informational AtException reports that no records were found. FixDt is assumed
            // present on every record.
            if (data.TimePeriodKind != DateTimePeriodKind.Current)
            {
                if (data.Store.Any(y => y.FixDt!.Value.LocalDateTime >= data.From &&
                                        y.FixDt!.Value.LocalDateTime <= data.To) == false)
                    throw new DataModel.Exceptions.AtException(MessageType.Information,
                        Resources.ERR_MSG_NO_RECORDS_FOUND);
            }
        }

        /// <summary>
        /// Collects matching parameter values depth-first in layout order; a null filter accepts
        /// all. A parameter value is not searched further, while any layout is searched
        /// recursively.
        /// </summary>
        internal static void WidgetSearch(IEnumerable<IDrawableWidget> source, List<ParValue> result, Func<ParValue, bool>? filter)
        {
            filter ??= _ => true;

            foreach (var wi in source)
            {
                if (wi is ParValue parValue)
                {
                    if (filter(parValue))
                    {
                        result.Add(parValue);
                    }

                    continue;
                }

                if (wi is ILayout l)
                {
                    WidgetSearch(l.Children, result, filter);
                }
            }
        }
    }
}
