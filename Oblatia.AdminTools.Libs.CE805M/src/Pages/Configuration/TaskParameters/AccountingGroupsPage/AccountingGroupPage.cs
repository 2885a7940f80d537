/*
 * Shows and edits the accounting-group parameters of a CE805M device as a page: a toolbar list box
 * picks group numbers and a four-column table holds one row per group. A change in the list box
 * stores the sorted selection in _selectedGroups. A Read asks the session driver for those groups,
 * parses the answers and refills _tableDatas. A Write sends only the rows waiting to be written,
 * each mapped to a zero-based index. The page data also carries a sync callback that copies
 * toolbar values and table rows into another page data instance, and a factory that builds a fresh
 * one over the same fields.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.AccountingGroups;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_ACC_GRPS_PARAMETERS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite8b;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.AccountingGroupsPage;

[AtLibraryKey("AT_ACCOUNTING_GROUPS_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_TASK_PARAMETERS_PAGE/2AT_LIB_NODE_ACCOUNTING_GROUPS_PAGE", TreeNodesType.Parameters)]
public class AccountingGroupPage : Page
{
    #region Private fields

    private CommonDataPageZone<IDrawableWidget> _toolbar;
    /// <summary>
    /// Row source handed to CommonPageData; Exchange clears and refills it in place, so the
    /// instance given at construction stays the one shown.
    /// </summary>
    private ObservableCollection<Parameter> _tableDatas = new();
    private List<AtDataColumn> _columns;
    private readonly Runtime _runtime;
    private ParameterValueWithCaption mainListBox;
    private ParameterValueUpdatedDelegate _mainListBoxHandler;
    /// <summary>
    /// Holds the sorted values from the list box and stays null until its ValueUpdated fires; while
    /// null or empty, Read fails with ArgumentException.
    /// </summary>
    private ushort[] _selectedGroups;
    /// <summary>
    /// Guards the snapshot of table rows taken in the sync callback.
    /// </summary>
    private readonly object _syncRoot = new();

    #endregion Private fields

    #region Classes

    /// <summary>
    /// Bundles what createData builds so the constructor can keep the toolbar, columns and list box
    /// in fields; the subscriptions list is created empty.
    /// </summary>
    private record PageConfig(
        List<IDisposable> subscriptions,
        CommonDataPageZone<IDrawableWidget> toolbar,
        List<AtDataColumn> columns,
        ParameterValueWithCaption mainListBox);

    /// <summary>
    /// Pairs a getter and a setter over one field, so createData and the closures it builds can
    /// read and write this page's state later.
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

    #endregion Classes

    #region Constructors

    public AccountingGroupPage(Runtime runtime)
    {
        _runtime = runtime;
        // Accessors are passed instead of values because the list-box handler and the clone
        // factory read and set the fields after construction.
        Data = createData(
            new Accessor<ObservableCollection<Parameter>>(val => _tableDatas = val, () => _tableDatas),
            new Accessor<ushort[]>(val => _selectedGroups = val, () => _selectedGroups),
            out var config);
        _toolbar = config.toolbar;
        _columns = config.columns;
        mainListBox = config.mainListBox;
    }

    #endregion Constructors

    #region Data page

    private CommonPageData createData(Accessor<ObservableCollection<Parameter>> tablesDataAccessor, Accessor<ushort[]> selectedGroupsFieldAccessor, out PageConfig config)
    {
        // ValueIndex ties each column to a position in a row's values, in order: name, tariff
        // count, recording time, session mode.
        var columns = new List<AtDataColumn>(4)
        {
            new AtDataColumn
            {
                Caption = Main.GetString("Name"),
                ValueIndex = 0
            },
            new AtDataColumn
            {
                Caption = Main.GetString("NumberOfTariffs"),
                ValueIndex = 1
            },
            new AtDataColumn
            {
                Caption = Main.GetString("RecordingDateTime"),
                ValueIndex = 2
            },
            new AtDataColumn
            {
                Caption = Main.GetString("UsingSessionMode"),
                ValueIndex = 3
            }
        };
        // Default list-box value is eight boxed ints, 0 through 7, as many as the entries built
        // below.
        var LivePanelDefaultDisplayIndices = Enumerable.Range(0, 8)
                                       .Cast<object>()
                                       .ToArray();

        var toolbar = new CommonDataPageZone<IDrawableWidget>();
        var mainListBox = new ParameterValueWithCaption()
        {
            Caption = Main.GetString("SelectGroupsNumbers"),
            Editor = Editor.CreateCommonListBox(GetArrayOfFullList(1, 8)),
            Value = LivePanelDefaultDisplayIndices,
            Visible = true,
            Orientation = PanelOrientation.Horizontal
        };
        mainListBox.SetProperty<Width, double>(200);

        // On each change, unboxes the ints, casts them to ushort and sorts them; a value of {5, 2}
        // stores [2, 5]. The (int) unboxing needs the values to be boxed ints.
        ParameterValueUpdatedDelegate mainListBoxHandler = (sender, e) =>
        {
            var selIndex = Array.ConvertAll((object[])mainListBox.Value, (x) => (ushort)(int)x);
            Array.Sort(selIndex);
            selectedGroupsFieldAccessor?.Setter(selIndex);
        };
        mainListBox.ValueUpdated += mainListBoxHandler;

        toolbar = new CommonDataPageZone<IDrawableWidget>();
        toolbar.Values.Add(mainListBox);

        // The Tag is the key the sync callback uses to find the matching widget in another page
        // data's toolbar.
        mainListBox.Tag = "MyPageLayout";

        config = new PageConfig(new(), toolbar, columns, mainListBox);

        // Declared before construction so the sync lambda can compare against this instance and
        // read its rows once it exists.
        CommonPageData result = null;
        // The final lambda is a factory that builds another page data over the same accessors and
        // discards its config.
        result = new CommonPageData(
            toolbar, columns,
            tablesDataAccessor?.Getter() ?? new ObservableCollection<Parameter>(),
            new[] { DeviceActionType.Read, DeviceActionType.Write },
            true,
            data =>
            {
                // Pushes each toolbar value into the widget with the same Tag and type in the
                // target, which also raises that widget's ValueUpdated.
                foreach (var it in toolbar.Values)
                {
                    var recElem = data.Toolbar.Values.FirstOrDefault(x => x.Tag == it.Tag);
                    if (recElem != null && recElem.GetType() == it.GetType())
                        DrawableUpdate(recElem, it);
                }

                // Rows are copied only into a different instance: a snapshot is taken under the
                // lock, then each row is cloned with CreateCopy, so the target holds no Parameter
                // objects shared with this one.
                if (result != data)
                {
                    lock (_syncRoot)
                    {
                        var tables = new ObservableCollection<Parameter>();
                        foreach (var item in result.DataSource)
                        {
                            tables.Add(item);
                        }
                        data.DataSource.Clear();
                        foreach (var table in tables)
                        {
                            data.DataSource.Add(table.CreateCopy());
                        }
                    }
                }
            },
            () => createData(tablesDataAccessor, selectedGroupsFieldAccessor, out _));

        return result;
    }

    /// <summary>
    /// Copies values from apply into recElem recursively. A ParameterValue takes the value and
    /// raises ValueUpdated; a layout is walked child by child, pairing children by Tag and skipping
    /// those without a match. A layout recElem needs apply to be an ILayout too, or the cast
    /// throws.
    /// </summary>
    private static void DrawableUpdate<T>(T recElem, T apply)
    where T : IDrawableWidget
    {
        if (recElem is ParameterValue paramRecElem)
        {
            var paramApply = apply as ParameterValue;
            if (paramApply != null)
            {
                paramRecElem.Value = paramApply.Value;
                paramRecElem.ValueUpdated?.Invoke(new ParameterValueUpdatedArg(), paramRecElem);
            }
        }
        else if (recElem is ILayout layout)
        {
            var applyLayout = (ILayout)apply;
            foreach (var it in layout.Children)
            {
                var rec = applyLayout.Children.FirstOrDefault(x => x.Tag == it.Tag);
                if (rec != null)
                    DrawableUpdate(it, rec);
            }
        }
    }

    #endregion Data page

    #region Main Exchange

    /// <summary>
    /// Read and Write run the device call through SessionWrapper.CallWithSuspendSessionClose and
    /// then mark the rows Success or Failure; other action types do nothing.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var session = context.Session;
        switch (context.DeviceActionType)
        {
            case DeviceActionType.Read:
                {
                    try
                    {
                        var indexGroups = _selectedGroups;
                        // A missing or empty selection is rejected before any device call.
                        // ArgumentException is excluded from the generic catch below, so the
                        // Failure state is set here.
                        if (indexGroups is null || indexGroups.Length == 0)
                        {
                            _runtime.LogError(Main.GetString("Errors_IncorrectGroups"));
                            _tableDatas.SetExecState(ParameterExecutionState.Failure);
                            throw new ArgumentException(Main.GetString("Errors_IncorrectGroups"));
                        }

                        List<GroupAnswer<CEAR_ACC_GRPS_PARAMETERS_ANSWER>> result = [];

                        //запускать с await не нужно, тк теряется контекст и сессия закрылась
#pragma warning disable CA2016 // 2016: обязательно передайте токен в метод
                        var readAccountingGroupsGroupAsync = SessionWrapper.CallWithSuspendSessionClose(session, async ct =>
                        {
#pragma warning restore CA2016 // 2016: обязательно передайте токен в метод

                            // The driver method is called by name; its answers are streamed and
                            // collected into result before parsing.
                            var res = session.Invoke<IAsyncEnumerable<GroupAnswer<CEAR_ACC_GRPS_PARAMETERS_ANSWER>>>(
                               "ReadAccountingGroupsGroupAsync", [indexGroups, cancellationToken]);

                            await foreach (var x in res)
                            {
                                result.Add(x);
                            }
                        }, cancellationToken);

                        await readAccountingGroupsGroupAsync;

                        // Parsing receives both the collected answers and the requested group
                        // values.
                        List<AccountingGroupsParameters> dateToDispay = Parsers.ParseAccountingGroupObject(result.ToArray(), indexGroups, _runtime);

                        _tableDatas.Clear();
                        foreach (var item in dateToDispay)
                        {
                            _tableDatas.Add(item);
                        }

                        // обновить состояние параметров на Ok
                        _tableDatas.SetExecState(ParameterExecutionState.Success);
                    }
                    catch (TimeoutException)
                    {
                        // Timeouts are rethrown with a localized message chosen by channel state:
                        // device not responding when the channel is Up, otherwise connection not
                        // established.
                        throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Up
                            ? Main.GetString("Error_DeviceNotResponding")
                            : Main.GetString("Error_ConnectionNotEstablished"));
                    }
                    catch (Exception e) when (!(e is OperationCanceledException) && !(e is ArgumentException))
                    {
                        // проставить состояние на 'Ошибка ответа'
                        _runtime.LogError(Main.GetString("Errors_ErrorReadingTaskParameters"));
                        // Any other failure, apart from cancellation and argument errors, marks
                        // the rows Failure and rethrows the original exception.
                        _tableDatas.SetExecState(ParameterExecutionState.Failure);
                        throw;
                    }
                    break;
                }
            case DeviceActionType.Write:
                {
                    //Запись только в выделенные строки
                    var table = _tableDatas.OfType<AccountingGroupsParameters>().Where(r => r.State == ParameterState.WaitingWrite).ToList();
                    // No row marked WaitingWrite means there is nothing to send, and this is
                    // handled like an empty read selection.
                    if (table.Count == 0)
                    {
                        _runtime.LogError(Main.GetString("Errors_IncorrectGroups"));
                        _tableDatas.SetExecState(ParameterExecutionState.Failure);
                        throw new ArgumentException(Main.GetString("Errors_IncorrectGroups"));
                    }
                    var groups = table.OfType<AccountingGroupsParameters>().ToArray();
                    List<SingleGroupRequest8b<CEAR_ACC_GRPS_PARAMETERS_WRITE>> writeparameters = new();
                    foreach (var item in groups)
                    {
                        // Name holds a one-based group number and the request index is zero-based,
                        // so a row named 3 is written at index 2.
                        byte index = (byte)(item.Name - 1);
                        // NumberOfTariffs must have a value; .Value is read before the try block,
                        // so a null there escapes without the Failure state being set.
                        CEAR_ACC_GRPS_PARAMETERS_WRITE value = new(item.NumberOfTariffs.Value, false, false, item.RecordingDateTime, item.UsingSessionMode);
                        writeparameters.Add(new(index, value));
                    }

                    try
                    {
                        //запускать с await не нужно, тк теряется контекст и сессия закрылась
#pragma warning disable CA2016 // 2016: обязательно передайте токен в метод
                        var writeAccountingGroupsGroupAsync = SessionWrapper.CallWithSuspendSessionClose(session, async ct =>
                        {
#pragma warning restore CA2016 // 2016: обязательно передайте токен в метод

                            // The whole list goes to the device in one call, together with the
                            // outer cancellation token.
                            await session.Invoke("WriteAccountingGroupsGroupAsync", [writeparameters, cancellationToken]);
                        }, cancellationToken);
                        await writeAccountingGroupsGroupAsync;
                        // обновить состояние параметров на Ok
                        _tableDatas.SetExecState(ParameterExecutionState.Success);
                    }
                    catch (TimeoutException)
                    {
                        throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Up
                            ? Main.GetString("Error_DeviceNotResponding")
                            : Main.GetString("Error_ConnectionNotEstablished"));
                    }
                    catch (Exception e) when (!(e is OperationCanceledException) && !(e is ArgumentException))
                    {
                        // проставить состояние на 'Ошибка ответа'
                        if (_tableDatas.Count > 0)
                            _tableDatas.SetExecState(ParameterExecutionState.Failure);
                        throw;
                    }
                    break;
                }
        }
    }

    #endregion Main Exchange

    #region Private Methods

    /// <summary>
    /// Builds the list-box entries as strings; start 1 and count 8 give "1" through "8".
    /// </summary>
    public static string[] GetArrayOfFullList(int start, int count)
    {
        return Enumerable.Range(start, count).Select(i => $"{i}")
                                             .ToArray();
    }

    public void Dispose()
    {
        mainListBox.ValueUpdated -= _mainListBoxHandler;
    }

    #endregion Private Methods
}
