/*
 * Builds the USPD measurement data page. ConfigureDataLayoutUSPD creates the control set, the
 * callbacks and the sync handlers from the page data, then resets both layouts, wires events and
 * places the controls. CreateMeasPageData builds a new MeasurementPageData, installs channel-name
 * providers that route to the callbacks, and hands the data to ConfigureDataLayoutUSPD. The fields
 * carry state from one call to the next, and Subscribe and Dispose attach and detach handlers
 * through the same stored instances.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CE805M.Ports.Services;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Datas
{
    public class CommonDataConfigUSPD
    {
        /// <summary>
        /// These fields stay null until ConfigureDataLayoutUSPD runs. Subscribe, Dispose and the
        /// name-provider lambdas all read them, so none of those may be used first.
        /// </summary>
        private MeasurementPageData _data;
        private ObservableValue _observableValue;
        private Runtime _runtime;

        private Controls _controls;
        private Callbacks _callbacks;
        private SyncEvents _syncEvents;

        public MeasurementPageData ConfigureDataLayoutUSPD(MeasurementPageData data, ObservableValue observableValue, Runtime runtime)
        {
            _data = data;
            _observableValue = observableValue;
            _runtime = runtime;
            // The order of construction matters because Callbacks needs the Controls instance and
            // SyncEvents needs both. All three share one Controls object, so event handlers and
            // layout act on the same editors.
            _controls = new(data.TagCategories, data.PhysTypes.ToArray());
            _callbacks = new(_observableValue, _runtime, _controls);
            _syncEvents = new(_observableValue, _controls, _callbacks, data.PrimaryLayout);

            {
                // Clearing the children first means a repeated configure call replaces the panel
                // contents instead of appending a second set.
                _data.PrimaryLayout.Children.Clear();
                _data.PrimaryLayout.Orientation = PanelOrientation.Left;
                _data.PrimaryLayout.SetProperty<HorizontalAlignment, HorizontalAlignmentType>(HorizontalAlignmentType.Left);
            }
            {
                _data.SecondaryLayout.Children.Clear();
                _data.SecondaryLayout.Orientation = PanelOrientation.Left;
                _data.SecondaryLayout.SetProperty<HorizontalAlignment, HorizontalAlignmentType>(HorizontalAlignmentType.Left);
            }

            // Subscribe only needs the Controls instances, not their place in a layout, so it can
            // run before anything is added.
            Subscribe();

            //Добавление на страницу (первичный UI)
            _data.PrimaryLayout.Children.Add(_controls.MdiType);
            _data.PrimaryLayout.Children.Add(_controls.MdiEnumeration);
            _data.PrimaryLayout.Children.Add(_controls.MdiSerialNumber);
            _data.PrimaryLayout.Children.Add(_controls.DataReceiptButton);
            _data.PrimaryLayout.Children.Add(_controls.MdiInput);

            // The physical-type list and every non-MDI category are wrapped by CreateLabeled in a
            // captioned panel, while the primary-row controls are added bare.
            _data.SecondaryLayout.Children.Add(DatasPageHelper.CreateLabeled(_controls.PtWidget));

            _controls.Categories.ForEach(c => _data.SecondaryLayout.Children.Add(DatasPageHelper.CreateLabeled(c)));

            {
                // These widths apply only to the unwrapped primary controls. CreateLabeled already
                // forced wrapped controls to 140.
                _controls.MdiType.SetProperty<Width, double>(175);
                _controls.MdiEnumeration.SetProperty<Width, double>(120);
                _controls.MdiSerialNumber.SetProperty<Width, double>(175);
            }
            {
                // This loop runs after both layouts are filled, so every child gets a 5,0 margin,
                // including each labeled panel. For those panels it repeats the margin
                // CreateLabeled set.
                foreach (var uiElement in _data.PrimaryLayout.Children.Concat(_data.SecondaryLayout.Children) )
                {
                    uiElement.SetProperty<Margin, Space>(new Space(5, 0));
                }
            }
            return _data;
        }

        public MeasurementPageData CreateMeasPageData(ObservableValue observableValue, Runtime runtime, string dataType, MeasurementDateTimePeriodKind measurementDateTimePeriodKind, int? dateTimePeriodValue, byte countFractionalDigits, MeasurementChartType chartType, MeasurementPhysType[] physTypeSymbols, MeasurementTagCategory[] otherCats, Action<MeasurementPageData>? config = null)
        {
            // The provider lambdas read the _callbacks field when they are invoked, not when they
            // are created. They therefore use the Callbacks built later by
            // ConfigureDataLayoutUSPD.
            MeasurementPageData measurementPageData = new MeasurementPageData(
                dataType,
                measurementDateTimePeriodKind,
                dateTimePeriodValue,
                countFractionalDigits,
                chartType,
                physTypeSymbols,
                otherCats)
            {

                DataChannelFullNameProvider = (dat, physType, c) => _callbacks.GetDataFullName(dat, physType, c),
                DataChannelShortNameProvider = (dat, physType, c) => _callbacks.GetDataShortName(dat, physType, c)
            };
            // config runs before ConfigureDataLayoutUSPD. On a fresh instance, _callbacks is still
            // null here, so config must not invoke the name providers.
            config?.Invoke(measurementPageData);
            return ConfigureDataLayoutUSPD(measurementPageData, observableValue, runtime);
        }

        public void Subscribe()
        {
            _callbacks.SubscribeToPtWidgetTagUpdates(_controls.PtWidget);
            // The enumeration list is passed together with the category controls for tag updates.
            // Its ValueUpdated event still goes to its own callback below.
            _callbacks.SubscribeToCatTagUpdates([.. _controls.Categories, _controls.MdiEnumeration]);

            _observableValue.mdiTypeChanged += _syncEvents.MdiType;
            _observableValue.mdiChanged += _syncEvents.Mdi;
            _observableValue.serialNumbersChanged += _syncEvents.SerialNumbers;
            _observableValue.inputChanged += _syncEvents.Input;

            _controls.PtWidget.ValueUpdated += _callbacks.PtWidget;
            _controls.Categories.ForEach(cat => cat.ValueUpdated += _callbacks.CatVal);
            _controls.MdiType.ValueUpdated += _callbacks.MdiType;
            _controls.MdiEnumeration.ValueUpdated += _callbacks.MdiEnumeration;
            _controls.MdiSerialNumber.ValueUpdated += _callbacks.MdiSerialNumber;
            _controls.MdiInput.ValueUpdated += _callbacks.MdiInput;
        }

        /// <summary>
        /// Each -= removes a delegate built from the same target and method as in Subscribe, so
        /// delegate equality matches the attached handler. The tag-update subscriptions made at the
        /// start of Subscribe are not touched here.
        /// </summary>
        public void Dispose()
        {
            _observableValue.mdiTypeChanged -= _syncEvents.MdiType;
            _observableValue.mdiChanged -= _syncEvents.Mdi;
            _observableValue.serialNumbersChanged -= _syncEvents.SerialNumbers;
            _observableValue.inputChanged -= _syncEvents.Input;

            _controls.PtWidget.ValueUpdated -= _callbacks.PtWidget;
            _controls.Categories.ForEach(cat => cat.ValueUpdated -= _callbacks.CatVal);
            _controls.MdiType.ValueUpdated -= _callbacks.MdiType;
            _controls.MdiEnumeration.ValueUpdated -= _callbacks.MdiEnumeration;
            _controls.MdiSerialNumber.ValueUpdated -= _callbacks.MdiSerialNumber;
            _controls.MdiInput.ValueUpdated -= _callbacks.MdiInput;
        }
    }
}
