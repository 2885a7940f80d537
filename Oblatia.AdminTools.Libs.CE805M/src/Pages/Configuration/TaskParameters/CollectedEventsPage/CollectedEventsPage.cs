/*
 * Shows a collected-events configuration table with one row per CollectedEventsListEnum value and
 * a name column and a value column, and moves that table to and from the device. The constructor
 * fills default rows into _tableDatas and then builds the page data through createData, which
 * hands the same collection instance to CommonPageData. Exchange changes that collection in place:
 * Read replaces its rows with the parsed device answer, and Write sends its rows back. Both
 * actions set each row's execution state and turn a timeout into a message chosen by the
 * connection state.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_COLLECTED_LOGS;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.CollectedEventsPage
{
    /// <summary>
    /// One attribute registers the page under a library key and the other places it at a path in
    /// the device-configuration tree.
    /// </summary>
    [AtLibraryKey("AT_COLLECTED_EVENTS_PAGE")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_TASK_PARAMETERS_PAGE/4AT_LIB_NODE_COLLECTED_EVENTS_PAGE",
        TreeNodesType.DeviceConfiguration)]
    public class CollectedEventsPage : Page
    {
        private CommonDataPageZone<IDrawableWidget> _toolbar;
        /// <summary>
        /// CommonPageData holds this same instance through the accessor, so Read clears and refills
        /// it instead of assigning a new collection.
        /// </summary>
        private ObservableCollection<Parameter> _tableDatas;

        private List<AtDataColumn> _columns;
        private readonly Runtime _runtime;
        /// <summary>
        /// Guards only the copy callback built in createData.
        /// </summary>
        private readonly object _syncRoot = new();

        /// <summary>
        /// Localized display names are built once per page, one for each enum value in the order
        /// Enum.GetValues returns them, and createDefaultTable turns each into a row.
        /// </summary>
        private string[] CollectedEventsList = Enum
            .GetValues(typeof(CollectedEventsListEnum))
            .Cast<CollectedEventsListEnum>()
            .Select((e) => { return Main.GetString(e.ToString() ?? ""); })
            .ToArray();

        public CollectedEventsPage(Runtime runtime)
        {
            _runtime = runtime;

            // The collection must exist before createDefaultTable fills it and before createData
            // reads it through the accessor getter.
            _tableDatas = new ObservableCollection<Parameter>();
            createDefaultTable();

            Data = createData(
                new Accessor<ObservableCollection<Parameter>>(
                    (val) => _tableDatas = val,
                    () => _tableDatas),
                out var config);

            _toolbar = config.toolbar;
            _columns = config.columns;
        }

        private CommonPageData createData(
            Accessor<ObservableCollection<Parameter>>? tablesDataAccessor,
            out PageConfig config
            )
        {
            #region Common
            // ValueIndex 0 and 1 tie the two columns to separate value slots of each row, and only
            // the name column is right-aligned.
            var columns = new List<AtDataColumn>(2)
            {
                new AtDataColumn
                {
                    Caption = Main.GetString("Name"),
                    ValueIndex = 0,
                    HorizontalAlignment = HorizontalAlignmentType.Right
                },
                new AtDataColumn
                {
                    Caption = Main.GetString("Value"),
                    ValueIndex = 1
                }
            };
            var toolbar = new CommonDataPageZone<IDrawableWidget>();
            #endregion Common

            // Returned through the out parameter so the constructor can keep the toolbar and
            // columns that were built here.
            config = new PageConfig(
                new List<IDisposable>(),
                toolbar,
                columns);

            // Declared before construction because both callbacks capture it, and they read it
            // only after the constructor has assigned the real object.
            CommonPageData result = null!;
            result = new CommonPageData(
                toolbar,
                columns,
                tablesDataAccessor?.Getter() ?? new ObservableCollection<Parameter>(),
                new[]
                {
                    DeviceActionType.Read,
                    DeviceActionType.Write
                },
                false,
            (data) =>
            {
                // The copy callback does nothing when asked to copy the page onto itself;
                // otherwise it replaces the target's rows with copies of this page's rows.
                if (!ReferenceEquals(result, data))
                {
                    lock (_syncRoot)
                    {
                        // Snapshotting first keeps the items when both pages share one DataSource
                        // collection, because the Clear below would otherwise empty the source
                        // before the loop read it.
                        var tmp = new ObservableCollection<Parameter>();
                        foreach (var item in result.DataSource)
                        {
                            tmp.Add(item);
                        }

                        var tmpLinks = tmp;

                        data.DataSource.Clear();

                        foreach (var item in tmpLinks)
                        {
                            // Each item is added through CreateCopy rather than by reference, so
                            // the target does not receive this page's Parameter objects.
                            data.DataSource.Add(item.CreateCopy());
                        }
                    }
                }
            },
            () =>
            {
                // The factory builds a fresh page-data object over the same accessor and discards
                // its config.
                return createData(tablesDataAccessor, out _);
            });

            return result;
        }


        /// <inheritdoc/>
        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var session = context.Session;

            switch (context.DeviceActionType)
            {
                case DeviceActionType.Read:
                    {
                        try
                        {
                            // Awaits the device call by method name, and the answer holds the
                            // collected-log settings.
                            var result = await session.Invoke<Task<CEAR_COLLECTED_LOGS_ANSWER>>(
                                "ReadCollectedLogsSettingAsync", cancellationToken);

                            var tmpList = Parsers.ParseCollectedLogsFromObject(result, _runtime);

                            // Rows are cleared and added one by one, so anything bound to this
                            // collection sees the new rows.
                            _tableDatas.Clear();
                            foreach (var x in tmpList)
                            {
                                _tableDatas.Add(x);
                            }

                            _tableDatas.SetExecState(ParameterExecutionState.Success);
                        }
                        catch (TimeoutException)
                        {
                            // A null Channel counts as not connected, so the message becomes the
                            // connection error rather than the device-not-responding error.
                            throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected ?
                               Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
                        }
                        catch (Exception ex) when (ex is not OperationCanceledException)
                        {
                            // Cancellation skips this filter and passes through with row states
                            // unchanged, while any other failure is logged, marks the rows as
                            // Error and is rethrown unchanged.
                            _runtime.LogInfo(Main.GetString("Errors_ErrorReadingNetworkParameters"));
                            
                            _tableDatas.SetExecState(ParameterExecutionState.Error);
                            throw;
                        }
                        break;
                    }
                case DeviceActionType.Write:
                    {
                        // Only CollectedEventsParameters rows are serialized, and the buffer is
                        // built outside the try, so a parsing failure escapes without any row
                        // being marked.
                        var buffer = Parsers.ParseCollectedLogsToObject(_tableDatas.OfType<CollectedEventsParameters>().ToList());

                        try
                        {
                            _ = await session.Invoke<Task<CEAR_COLLECTED_LOGS_ANSWER>>(
                                "WriteCollectedLogsSettingAsync", buffer, cancellationToken);

                            _tableDatas.SetExecStateForWriting(ParameterExecutionState.Success);
                        }
                        catch (TimeoutException)
                        {
                            throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected ?
                               Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
                        }
                        catch (Exception ex) when (ex is not OperationCanceledException)
                        {
                            // The Error state is set only when there is at least one row.
                            if (_tableDatas.Count > 0)
                            {
                                _tableDatas.SetExecStateForWriting(ParameterExecutionState.Error);
                            }

                            throw;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Each row gets only a localized Name, and its values stay at the
        /// CollectedEventsParameters defaults until a Read replaces the rows.
        /// </summary>
        private void createDefaultTable()
        {
            var par = new List<CollectedEventsParameters>();

            foreach (var item in CollectedEventsList)
            {
                var prm = new CollectedEventsParameters
                {
                    Name = item
                };

                par.Add(prm);
            }

            foreach (var p in par)
            {
                _tableDatas.Add(p);
            }
        }

        /// <summary>
        /// Carries the pieces createData builds so that the caller can reuse them.
        /// </summary>
        private record class PageConfig(
            List<IDisposable> subscriptions,
            CommonDataPageZone<IDrawableWidget> toolbar,
            List<AtDataColumn> columns
            );

        /// <summary>
        /// Wraps a getter and setter around a field so createData and its factory read the page's
        /// current collection.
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
    }
}
