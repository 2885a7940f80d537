/*
 * Lets a user pick communication channel numbers, read each channel's settings for exchange with
 * the SCI into a six-column table, and write the rows marked Ok back to the device. The
 * constructor calls createData, which builds the toolbar, the columns and the CommonPageData. It
 * also wires the channel list box so that every selection change stores a sorted ushort array in
 * _selectedDChannels through an Accessor. Exchange works from that shared state: the read path
 * needs _selectedDChannels and refills _tableDatas, and the write path sends rows taken from
 * _tableDatas.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Common;
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.AdminTools.Libs.CE805M.Common.Mappers;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;
using Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.CommChannelsExchangePage;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;


namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration
{
    [AtNodeAttribute("AT_LIB_NODE_METERS/AT_LIB_NODE_COMMUNICATION_CHANNELS_EXCHANGE_WITH_SCI_PAGE", TreeNodesType.AT_NET_PAGE)]
    [AtLibraryKeyAttribute("AT_COMMUNICATION_CHANNELS_EXCHANGE_WITH_SCI_PAGE")]
    public class CommunicationChannelsExchangeWithSciPage
        : Page
    {

        #region Private Fileds

        private CommonDataPageZone<IDrawableWidget> _toolbar;

        /// <summary>
        /// Channel picker; its ValueUpdated handler is what fills _selectedDChannels.
        /// </summary>
        private ParameterValueWithCaption mainListBox;

        /// <summary>
        /// CommonPageData is given this same collection as its tables, so Exchange clears and
        /// refills it in place rather than assigning a new one.
        /// </summary>
        private ObservableCollection<Parameter> _tableDatas = [];

        private List<AtDataColumn> _columns;

        private readonly Runtime _runtime;

        /// <summary>
        /// Sorted channel numbers from the last list-box change. It stays null until that handler
        /// first runs, and the read path rejects null or empty.
        /// </summary>
        private ushort[] _selectedDChannels = null;

        /// <summary>
        /// Guards the row copy done in the reconfigure callback.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Kept in a field so Dispose can detach it.
        /// </summary>
        private ParameterValueUpdatedDelegate _mainListBoxHandler = null;

        #endregion

        #region c-tor

        public CommunicationChannelsExchangeWithSciPage(Runtime runtime)
        {
            _runtime = runtime;

            // The accessors let createData and the closures it builds read and write these two
            // fields; the out config returns the widgets stored in the fields below.
            Data = createData(tablesDataAccessor: new Accessor<ObservableCollection<Parameter>>(val => _tableDatas = val, () => _tableDatas),
                              selectedChannelsFieldAccessor: new Accessor<ushort[]>(val => _selectedDChannels = val, () => _selectedDChannels),
                              out PageConfig pageConfig);
            _toolbar = pageConfig.toolbar;
            _columns = pageConfig.columns;
            mainListBox = pageConfig.mainListBox;
        }
        #endregion

        #region Private Methods

        private CommonPageData createData(Accessor<ObservableCollection<Parameter>> tablesDataAccessor,
                                          Accessor<ushort[]> selectedChannelsFieldAccessor,
                                          out PageConfig config)
        {

            // ValueIndex is the position in each row's Values; the write path reads index 5, the
            // attempts column, directly.
            var columns = new List<AtDataColumn>(6)
            {
                new AtDataColumn() { Caption = Main.GetString("Name"), ValueIndex = 0 },
                new AtDataColumn() { Caption = Main.GetString("Interface"), ValueIndex = 1 },
                new AtDataColumn() { Caption = Main.GetString("ModemType"), ValueIndex = 2 },
                new AtDataColumn() { Caption = Main.GetString("Speed"), ValueIndex = 3 },
                new AtDataColumn() { Caption = Main.GetString("AddressingDevicesMethod"), ValueIndex = 4 },
                new AtDataColumn() { Caption = Main.GetString("NumberAttemptsPerRequestToSci"), ValueIndex = 5 }
            };

            CommonDataPageZone<IDrawableWidget> toolbar = new CommonDataPageZone<IDrawableWidget>();



            // The items are the strings "1" to "255". Value starts with five entries, but
            // _selectedDChannels is only set once ValueUpdated fires.
            var mainListBox = new ParameterValueWithCaption
            {
                Caption = Main.GetString("SelectChannelNumbers"),
                Editor = Editor.CreateCommonListBox(GetArrayOfFullList(1, 255)),

                Value = new object[] { 0, 1, 2, 3, 4 }

            };

            mainListBox.Visible = true;
            mainListBox.Orientation = PanelOrientation.Horizontal;

            mainListBox.SetProperty<Width, double>(200);


            // Each element of Value must be a boxed int. For example, {4, 0, 2} becomes the ushort
            // array [0, 2, 4] before it is stored.
            _mainListBoxHandler = (_, _) =>
            {
                var stringArray = (object[])mainListBox.Value;
                var ushortArray = Array.ConvertAll(stringArray, x => (ushort)(int)x);
                Array.Sort(ushortArray);
                selectedChannelsFieldAccessor?.Setter(ushortArray);
            };

            mainListBox.ValueUpdated += _mainListBoxHandler;

            toolbar = new CommonDataPageZone<IDrawableWidget>();
            toolbar.Values.Add(mainListBox);
            // The Tag is the key that reconfigure and UpdatePageData use to match widgets between
            // two page data instances.
            mainListBox.Tag = "MyPageLayout";

            config = new PageConfig
            (
                new List<IDisposable>(),
                toolbar,
                columns,
                mainListBox
            );

            // Declared before assignment so the reconfigure closure can compare the incoming data
            // with this instance once it exists.
            CommonPageData result = null;
            result = new CommonPageData
            (
                toolbar: toolbar,
                columns: columns,
                tables: tablesDataAccessor?.Getter() ?? [],
                actions: [
                    default(DeviceActionType),
                    DeviceActionType.SetDeviceParameters
                ],
                showCheckBox: true,
                reconfigure: (data) =>
                {
                    // For each widget here, the widget in data's toolbar with the same Tag and
                    // type is passed first to UpdatePageData, so it takes this page's value.
                    foreach (var recElem in toolbar.Values)
                    {
                        var apply = data.Toolbar.Values.FirstOrDefault(x => x.Tag == recElem.Tag);

                        if (apply == null) continue;
                        if (recElem.GetType() != apply.GetType()) continue;

                        UpdatePageData(apply, recElem);
                    }

                    // When data is another instance, its DataSource is replaced with copies of
                    // this page's rows. The rows are buffered first so that a Clear on a shared
                    // collection does not lose them.
                    if (result != data)
                    {
                        lock (_syncRoot)
                        {
                            var tempItemsSource = new ObservableCollection<Parameter>();

                            foreach (var item in result.DataSource) tempItemsSource.Add(item);

                            data.DataSource.Clear();

                            foreach (var item in tempItemsSource) data.DataSource.Add(item.CreateCopy());
                        }
                    }
                },
                recreate: () =>
                 {
                     // The new data shares the same accessors, so its list box writes the same
                     // _selectedDChannels field. The out config is discarded, so the page's widget
                     // fields keep the first widgets, while _mainListBoxHandler now holds the new
                     // handler.
                     return createData(tablesDataAccessor, selectedChannelsFieldAccessor, out var _);
                 }
            );

            return result;
        }

        /// <summary>
        /// For ParameterValue widgets, recElem takes apply's Value and raises its own ValueUpdated
        /// so subscribed handlers rerun. Layouts recurse into children matched by Tag. Unmatched
        /// children, other widget types and a non-ParameterValue apply are left as they are.
        /// </summary>
        internal static void UpdatePageData<T>(T recElem, T apply) where T : IDrawableWidget
        {
            if (recElem is ParameterValue widget)
            {
                if (apply is not ParameterValue applyWidget) return;

                widget.Value = applyWidget.Value;
                widget.ValueUpdated?.Invoke(new(), widget);
                return;
            }

            if (recElem is ILayout layout)
            {
                var applyLayout = (ILayout)apply;

                foreach (var item in layout.Children)
                {
                    var applyItem = applyLayout.Children.FirstOrDefault(x => x.Tag == item.Tag);

                    if (applyItem != null) UpdatePageData(item, applyItem);
                }

                return;
            }
        }

        /// <summary>
        /// Carries the widgets built in createData back to the constructor.
        /// </summary>
        private record PageConfig(List<IDisposable> subscriptions,
                                  CommonDataPageZone<IDrawableWidget> toolbar,
                                  List<AtDataColumn> columns,
                                  ParameterValueWithCaption mainListBox);

        /// <summary>
        /// Pairs a setter and a getter so code outside a field's owner can reach that field.
        /// </summary>
        private class Accessor<T>
        {
            public Accessor(Action<T> setter, Func<T> getter)
            {
                Setter = setter;
                Getter = getter;
            }


            public Action<T> Setter { get; }

            public Func<T> Getter { get; }
        }
        #endregion

        #region Public Methods

        public async override Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var session = context.Session;

            // Read path. A null or empty selection logs, marks the table as failed and throws
            // ArgumentException.
            if (context.DeviceActionType == 0)
            {
                try
                {
                    // Works from a snapshot of the field so a concurrent list-box change cannot
                    // swap it mid-read.
                    ushort[] selectedChannels = _selectedDChannels;

                    if (selectedChannels == null || selectedChannels.Length == 0)
                    {
                        _runtime.LogError(Main.GetString("Errors_IncorrectChannels"));
                        _tableDatas.SetExecState(ParameterExecutionState.ExecutedWithError);
                        throw new ArgumentException(Main.GetString("Errors_IncorrectChannels"));
                    }
                    // The device answers are streamed and buffered into a list because the parser
                    // takes an array.
                    var tableDatasArray = session.Invoke<IAsyncEnumerable<GroupAnswer<CEAR_COMM_CHANNELS_GR_ANSWER>>>("ReadCommChannelsGroupAsync", selectedChannels, cancellationToken);

                    List<GroupAnswer<CEAR_COMM_CHANNELS_GR_ANSWER>> tempList = new List<GroupAnswer<CEAR_COMM_CHANNELS_GR_ANSWER>>();

                    await foreach (var comm in tableDatasArray)
                    {
                        tempList.Add(comm);
                    }


                    // Builds table rows from the answers together with the channel numbers that
                    // were requested.
                    var res = Parsers.CreateJsonFromArraysChannelsWithSci(tempList.ToArray(), selectedChannels, _runtime);

                    _tableDatas.Clear();

                    foreach (var channel in res)
                    {
                        _tableDatas.Add(channel);
                    }
                    _tableDatas.SetExecState(ParameterExecutionState.Executed);

                    selectedChannels = null;

                }
                catch (TimeoutException)
                {
                    // The timeout message depends on the connection state: a connected channel
                    // means the device did not answer.
                    throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected
                        ? Main.GetString("Error_DeviceNotResponding")
                        : Main.GetString("Error_ConnectionNotEstablished"));
                }
                catch (Exception ex) when (ex is not (OperationCanceledException or ArgumentException))
                {
                    // Cancellation and ArgumentException are left out of this filter, so
                    // validation errors, already logged, and cancellations pass through unchanged.
                    _runtime.LogError(Main.GetString("Error_Reading"));
                    _tableDatas.SetExecState(ParameterExecutionState.ExecutedWithError);
                    throw;
                }
            }

            if (context.DeviceActionType == DeviceActionType.SetDeviceParameters)
            {
                // Write path. Only ChannelsWithSciParameter rows whose State is Ok are sent.
                var selectedRows = _tableDatas.OfType<ChannelsWithSciParameter>().Where(r => r.State == ParameterState.Ok).ToList();

                if (selectedRows.Count == 0)
                {
                    _runtime.LogError(Main.GetString("Errors_IncorrectChannels"));
                    _tableDatas.SetExecState(ParameterExecutionState.ExecutedWithError);
                    throw new ArgumentException(Main.GetString("Errors_IncorrectChannels"));
                }

                ChannelsWithSciParameter[] okChannels = [.. selectedRows.OfType<ChannelsWithSciParameter>()];



                List<SingleGroupRequest<CEAR_COMM_CHANNELS_GR_WRITE>> writeparameters = new List<SingleGroupRequest<CEAR_COMM_CHANNELS_GR_WRITE>>();

                foreach (var parameter in okChannels)
                {
                    // Values[5] is the attempts column; a null value fails the whole write before
                    // anything is sent.
                    if (parameter.Values[5].Value == null)
                    {

                        _runtime.LogError(Main.GetString("Errors_IncorrectTryCounts"));
                        _tableDatas.SetExecState(ParameterExecutionState.ExecutedWithError);
                        throw new ArgumentException(Main.GetString("Errors_IncorrectTryCounts"));
                    }

                    // Byte.Parse accepts only whole numbers from 0 to 255. It runs before the try
                    // block, so a FormatException or OverflowException reaches the caller without
                    // changing row states.
                    CEAR_COMM_CHANNELS_GR_WRITE registerValue = new CEAR_COMM_CHANNELS_GR_WRITE(InterfacesEnumMapper.ToInterfaceTypeEnum((InterfaceListEnum)parameter.Interface!.Value), default(TarifficationGroup), ExhcangeSpeedEnumMapper.ToExchangeSpeedEnum((ExchangeSpeedEnum)parameter.Speed!.Value), ModemTypeEnumMapper.ToModemTypeEnum((ModemTypeListEnum)parameter.ModemType!.Value), 0, 0, (AddressingMethod)parameter.AddressingDevicesMethod!.Value, Byte.Parse(parameter.Values[5].Value!.ToString()));


                    // The group index is the channel name minus one; for example, channel 3 is
                    // written to index 2.
                    writeparameters.Add(new SingleGroupRequest<CEAR_COMM_CHANNELS_GR_WRITE>((ushort)((int?)parameter.Name! - 1)!, registerValue));
                }

                try
                {
                    // The whole group write runs as one call inside CallWithSuspendSessionClose.
                    await session.CallWithSuspendSessionClose(async (ct) =>
                    {
                        await session.Invoke("WriteCommChannelsGroupAsync", writeparameters, cancellationToken);
                    }, cancellationToken);

                    // On success, SetExecStateForWriting marks the rows as Executed.
                    _tableDatas.SetExecStateForWriting(ParameterExecutionState.Executed);
                }
                catch (TimeoutException)
                {
                    throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected
                        ? Main.GetString("Error_DeviceNotResponding")
                        : Main.GetString("Error_ConnectionNotEstablished"));
                }
                catch (Exception ex) when (ex is not (OperationCanceledException or ArgumentException))
                {

                    // Other failures mark the rows as failed only when the table has rows, then
                    // rethrow.
                    if (_tableDatas.Count > 0) _tableDatas.SetExecStateForWriting(ParameterExecutionState.ExecutedWithError);

                    throw;
                }

            }
        }
        /// <summary>
        /// Produces consecutive numbers as strings. For example, (1, 3) gives "1", "2", "3", and a
        /// count of 0 gives an empty array.
        /// </summary>
        public static string[] GetArrayOfFullList(int start, int count) => Enumerable.Range(start, count).Select(i => $"{i}").ToArray();

        /// <summary>
        /// Detaches whichever handler _mainListBoxHandler holds at that moment from the list box in
        /// the mainListBox field.
        /// </summary>
        public void Dispose() => mainListBox.ValueUpdated -= _mainListBoxHandler;


        #endregion
    }
}
