/*
 * Provides a configuration page that reads and writes the parameters of a device's numbered tasks,
 * listed as 1 to 18, through a session's ReadTasksGroupAsync and WriteTasksGroupAsync calls. The
 * constructor builds the page data once: eleven table columns, a toolbar with a multi-select list
 * box, and accessors that let that page data and any copy made by its recreate callback share the
 * row collection and the selected-task array held in this instance. Changing the list box stores
 * the sorted zero-based positions of the chosen tasks. Exchange's Read path sends those positions,
 * parses the answers and replaces the rows, while its Write path turns qualifying rows into one
 * group write. The static helpers turn boxed positions from multi-select editors into flag sets,
 * and of copies widget values between toolbars matched by Tag.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.AdminTools.Libs.CE805M.Common.Mappers;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_TASKS_GR;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.TaskParametersPage
{
    /// <summary>
    /// Registers the page under a tree node path and a library key; the instance keeps the rows and
    /// task selection that both its page data and Exchange work on.
    /// </summary>
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_TASK_PARAMETERS_PAGE" +
                    "/1AT_LIB_NODE_TASK_PARAMETERS_PAGE", TreeNodesType.Page)]
    [AtLibraryKey ("AT_TASK_PARAMETERS_PAGE")]
    public class TaskParametersPage : Page
    {
        /// <summary>
        /// Toolbar zone taken from the config built in the constructor; it holds only the task list
        /// box.
        /// </summary>
        CommonDataPageZone<IDrawableWidget> _toolbar;
        /// <summary>
        /// Rows shared with the page data through an accessor; Read clears and refills this same
        /// instance rather than replacing it, so anything holding it sees the new rows.
        /// </summary>
        ObservableCollection<Parameter> _tableDatas = new ObservableCollection<Parameter>();
        /// <summary>
        /// Sorted zero-based positions of the selected tasks, written only by the list box handler;
        /// it stays null until that handler runs, and Read then fails with an ArgumentException.
        /// </summary>
        ushort[] _selectedTasks;
        List<AtDataColumn> _columns;
        /// <summary>
        /// Used for error logging and handed to the answer parser.
        /// </summary>
        readonly Runtime _runtime;
        ParameterValueWithCaption mainListBox;
        ParameterValueUpdatedDelegate _mainListBoxHandler;
        /// <summary>
        /// Lock held while reconfigure copies rows from this page data into another CommonPageData.
        /// </summary>
        readonly object _syncRoot = new object();

        /// <summary>
        /// Builds the page data and keeps the toolbar, columns and list box from the config; the
        /// accessors close over this instance's fields so lambdas in createData read and write them
        /// later.
        /// </summary>
        public TaskParametersPage(Runtime runtime)
        {
            _runtime = runtime;
            //Инициализируем начальный вид таблицы
            Data = createData(
                tablesDataAccessor: new Accessor<ObservableCollection<Parameter>>(val => _tableDatas = val, () => _tableDatas),
                selectedTasksFieldAccessor:new Accessor<ushort[]>(val => _selectedTasks=val, () => _selectedTasks), 
                config: out var config);
            _toolbar = config.toolbar;
            _columns = config.columns;
            mainListBox = config.mainListBox;

        }

        /// <summary>
        /// Builds a CommonPageData offering Read and Write, with reconfigure and recreate
        /// callbacks; the out config returns the pieces the constructor keeps. recreate calls this
        /// method again with the same accessors, so every recreated copy shares this page's rows
        /// and selection.
        /// </summary>
        private CommonPageData createData(
            Accessor<ObservableCollection<Parameter>> tablesDataAccessor,
            Accessor<ushort[]> selectedTasksFieldAccessor,
            out PageConfig config)
        {
            List<IDisposable> subscriptions = [];
            var columns = new List<AtDataColumn>()
            {
                new AtDataColumn()
                {
                    // Each column gets the next ValueIndex, 0 through 10, in the order listed.
                    Caption = Main.GetString("Name"),
                    ValueIndex = 0,
                },
                new AtDataColumn()
                {

                    Caption = Main.GetString("TaskType"),
                    ValueIndex = 1,
                },
                new AtDataColumn()
                {
                    Caption = Main.GetString("Priority"),
                    ValueIndex = 2,
                },
                new AtDataColumn()
                {
                    Caption = Main.GetString("Quantities"),
                    ValueIndex = 3,
                },
                new AtDataColumn()
                {
                    Caption = Main.GetString("CollectionDepth"),
                    ValueIndex = 4,
                },
                new AtDataColumn()
                {
                    Caption = Main.GetString("ReadingTheRelayStatus"),
                    ValueIndex = 5,
                },
                new AtDataColumn()
                {
                    Caption = Main.GetString("TimeUnits"),
                    ValueIndex = 6,
                },
                new AtDataColumn()
                {
                    Caption = Main.GetString("NumberOfUnits"),
                    ValueIndex = 7,
                },
                new AtDataColumn()
                {
                    Caption = Main.GetString("StartDelay"),
                    ValueIndex = 8,
                },
                new AtDataColumn()
                {
                    Caption = Main.GetString("ExecutionLimit"),
                    ValueIndex = 9,
                },
                new AtDataColumn()
                {
                    Caption = Main.GetString("AccountingGroups"),
                    ValueIndex = 10,
                }

            };

            // Boxed ints 0 to 17, one per list entry, so every task starts selected; the selection
            // is held as these positions, not as the labels "1" to "18".
            var list = Enumerable.Range(0, GetArrayOfFullList(1, 18).Length).Cast<object>().ToArray();
            var toolbar = new CommonDataPageZone<IDrawableWidget>
            {
            };
            var mainListBox = new ParameterValueWithCaption()
            {
                Caption = Main.GetString("SelectTaskNumbers"),
                Editor = Editor.CreateCommonListBox(GetArrayOfFullList(1, 18)),
                Value = list,
                Visible = true,
                Orientation = PanelOrientation.Horizontal,
            };
            
            mainListBox.SetProperty<Width, double>(200d);
            
            // Unboxes the selected positions and sorts them, e.g. selections 5, 0, 2 become [0, 2,
            // 5], then stores them through the accessor; a Value that is not an object[] of boxed
            // ints throws here.
            ParameterValueUpdatedDelegate mainListBoxHandler = (sender, _) =>
            {
                var selArray = Array.ConvertAll((object[])mainListBox.Value, x =>(ushort)(int) x);
                Array.Sort(selArray);
                selectedTasksFieldAccessor?.Setter.Invoke(selArray);
                
            };
            // Only later changes reach _selectedTasks; the initial all-selected Value above is not
            // pushed through this handler here.
            mainListBox.ValueUpdated += mainListBoxHandler;
            toolbar = new CommonDataPageZone<IDrawableWidget>();
            toolbar.Values.Add(mainListBox);
            // reconfigure and of use this Tag to pair the list box with its counterpart in another
            // page data's toolbar.
            mainListBox.Tag = "MyPageLayout";


            


            config = new PageConfig(subscriptions, toolbar, columns, mainListBox);

            // Declared before the constructor call so the reconfigure lambda can capture it and
            // compare against the finished object.
            CommonPageData? returnData = null;

            // The row source is whatever collection the accessor returns at this moment, or a new
            // empty one when the accessor or its result is null.
            returnData = new CommonPageData(
                toolbar,
                columns,
                tablesDataAccessor?.Getter.Invoke() ?? new ObservableCollection<Parameter>(),
                [DeviceActionType.Read, DeviceActionType.Write],
                true,
                reconfigure: data =>
                {
                    // Pairs each widget here with the first widget in the target toolbar that has
                    // the same Tag and exactly the same runtime type, then copies this side's
                    // value into the target through of.
                    foreach (var tit in toolbar.Values)
                    {
                        var targetItem = data.Toolbar.Values.FirstOrDefault(x => x.Tag == tit.Tag);
                        if (targetItem is not null)
                            if (targetItem.GetType() == tit.GetType())
                                if(targetItem is IDrawableWidget rec&&tit is IDrawableWidget apply)
                                    of(recElem: rec, apply: apply);
                    }
                    
                    // Rows are copied only when reconfiguring a different CommonPageData;
                    // reconfiguring itself would clear its own rows.
                    if (!ReferenceEquals(returnData, data))
                    {
                        lock (_syncRoot)
                        {
                            // The rows are snapshotted before data.DataSource is cleared, so if
                            // both objects share one collection instance the Clear does not lose
                            // the items being copied.
                            var filteredItems = new ObservableCollection<Parameter>();
                            foreach (var item in returnData!.DataSource)
                            {
                                filteredItems.Add(item);
                            }

                            var sourceItems = filteredItems;
                            data.DataSource.Clear();
                            foreach (var item in sourceItems)
                            {
                                // Each row is added through CreateCopy rather than as the same
                                // reference.
                                data.DataSource.Add(item.CreateCopy());
                            }
                        }
                    }
                },
                recreate: () => createData(tablesDataAccessor, selectedTasksFieldAccessor, out var _)
            );
            return returnData;
        
    }

        /// <summary>
        /// Values createData hands back to the constructor.
        /// </summary>
        private record PageConfig(
            List<IDisposable> subscriptions,
            CommonDataPageZone<IDrawableWidget> toolbar,
            List<AtDataColumn> columns,
            ParameterValueWithCaption mainListBox);
        /// <summary>
        /// Pairs a setter and getter over one field so closures in createData reach the page's
        /// field at call time rather than a value captured at creation.
        /// </summary>
        private class Accessor<T>(Action<T> setter, Func<T> getter)
        {
            public Action<T> Setter { get; } = setter;
            public Func<T> Getter { get; } = getter;
        }
        
        
        /// <summary>
        /// Runs the Read or Write action; other action types do nothing. Both paths log and throw
        /// ArgumentException for bad input, rethrow timeouts with a message chosen by connection
        /// state, and let cancellation pass through untouched.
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
                        // Reading the field once means a selection change during the awaits below
                        // does not alter what is requested and parsed.
                        var indexTasks = _selectedTasks;
                        if (indexTasks == null || indexTasks.Length == 0)
                        {
                            _runtime.LogError(Main.GetString("Errors_IncorrectNumbersTasks"));
                            // Rows from an earlier read are marked failed; an empty table is left
                            // as is.
                            if (_tableDatas.Count > 0)
                            {
                                _tableDatas.SetExecState(ParameterExecutionState.Неудачно);
                            }

                            // ArgumentException is excluded by the filter on the general catch, so
                            // this error is logged only once.
                            throw new ArgumentException(Main.GetString("Errors_IncorrectNumbersTasks"));
                        }

                        var result = new List<GroupAnswer<CEAR_TASKS_GR_ANSWER>>();
                        // All answer groups are gathered inside CallWithSuspendSessionClose before
                        // any parsing starts.
                        await SessionWrapper.CallWithSuspendSessionClose(session, async ct =>
                        {
                            await foreach (var group in session.Invoke<IAsyncEnumerable<GroupAnswer<CEAR_TASKS_GR_ANSWER>>>(
                                               "ReadTasksGroupAsync",
                                               indexTasks, cancellationToken))
                            {
                                result.Add(group);
                            }
                        }, cancellationToken);
                        List<TaskParameters> taskParameters = Parsers.ParseTaskParameterFromObject(result.ToArray(), indexTasks, _runtime);
                        // Rows are replaced only after the whole read and parse succeed, so a
                        // failure leaves the previous rows in place.
                        _tableDatas.Clear();
                        foreach (var paramerers in taskParameters)
                        {
                            _tableDatas.Add(paramerers);
                        }
                        _tableDatas.SetExecState(ParameterExecutionState.Успешно);
                    }
                    catch (TimeoutException)
                    {
                        // A timeout is reported as no device response when the channel is
                        // connected, otherwise as no connection; row states are not changed on
                        // this path.
                        throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected
                            ? Main.GetString("Error_DeviceNotResponding")
                            : Main.GetString("Error_ConnectionNotEstablished"));
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException && ex is not ArgumentException)
                    {
                        // Any other failure is logged, marks the rows Неудачно and is rethrown
                        // unchanged.
                        _runtime.LogError(Main.GetString("Errors_ErrorReadingTaskParameters"));
                        _tableDatas.SetExecState(ParameterExecutionState.Неудачно);
                        throw;
                    }
                }
                    break;
                case DeviceActionType.Write:
                {
                    try
                    {
                        // Only TaskParameters rows whose State is ParameterState.НеРаботал are
                        // written; all other rows are skipped.
                        var taskItems = _tableDatas.OfType<TaskParameters>().Where(r =>
                            r.State == ParameterState.НеРаботал).ToList();
                        // If no row qualifies, the action fails before anything is sent.
                        if (taskItems.Count == 0)
                        {
                            _runtime.LogError(Main.GetString("Errors_IncorrectNumbersTasks"));
                            _tableDatas.SetExecState(ParameterExecutionState.Неудачно);
                            throw new ArgumentException(Main.GetString("Errors_IncorrectNumbersTasks"));
                        }
                        var taskParameters = taskItems.OfType<TaskParameters>().ToArray();
                        var writeparameters = new List<SingleGroupRequest<CEAR_TASKS_GR_WRITE>>();
                        foreach (var par in taskParameters)
                        {
                            // Validation runs inside the loop but the requests are sent only after
                            // it, so one row with a missing value aborts the whole write and
                            // nothing reaches the device.
                            if (!(par.Priority.HasValue && par.NumberOfUnits.HasValue &&
                                  par.StartDelay.HasValue && par.CollectionDepth.HasValue &&
                                  par.ExecutionLimit.HasValue))
                            {
                                _runtime.LogError(Main.GetString("Errors_EmptyValue"));
                                _tableDatas.SetExecState(ParameterExecutionState.Неудачно);
                                throw new ArgumentException(Main.GetString("Errors_EmptyValue"));
                            }
                            // GetTaskTypes returns a pair: Item1 is the task type and Item2 the
                            // profile collection data type.
                            var taskTypes = TaskTypeMapper.GetTaskTypes(par.TaskType);
                            var flags = GetTaskValueCollectionFlags(par.Quantities, par.ReadingTheRelayStatuse);
                            var timeUnitsEnum = par.TimeUnits;
                            // A null TimeUnits throws on this cast. The single mapped unit is
                            // reused for the period, the start delay and the execution limit.
                            var timeunits = TimeUnitEnumMapper.ToTimeUnitsEnum((TimeUnitsListEnum)timeUnitsEnum!);
                            // Name holds the 1-based task number and the request takes the
                            // zero-based index, e.g. Name 5 becomes index 4, the same positions
                            // Read sends.
                            var indexTask = (ushort)(par.Name! - 1);
                            // In the default unchecked context the (byte) and (ushort) casts keep
                            // only the low bits, e.g. a Priority of 300 is sent as 44.
                            var ceArTasksGrWrite = new CEAR_TASKS_GR_WRITE(
                                taskType: taskTypes.Item1,
                                taskPriority: (byte)par.Priority.Value,
                                units: flags,
                                periodUnit: timeunits,
                                period: (byte)par.NumberOfUnits.Value, //кол-во единиц времени
                                startPauseUnit: timeunits,        //смзадержки = единица времени
                                startDelay: (byte)par.StartDelay.Value,    //задержка
                                executionLimitUnit: timeunits,         //Единица ограничения выполнения задачи
                                executionLimit: (byte)par.ExecutionLimit.Value,     //Ограничение выполнения задачи
                                accountingGroups: GetAccountingGroupFlags(par.AccountingGroups),
                                profileCollectionDataType: taskTypes.Item2,
                                profileCollectionDepth: (ushort)par.CollectionDepth.Value
                            );
                            writeparameters.Add(new SingleGroupRequest<CEAR_TASKS_GR_WRITE>(indexTask, ceArTasksGrWrite));
                        }
                        // All collected requests go to the device in one WriteTasksGroupAsync
                        // call.
                        await SessionWrapper.CallWithSuspendSessionClose(session, async ct =>
                        {
                            await session.Invoke("WriteTasksGroupAsync", writeparameters, cancellationToken);
                        }, cancellationToken);
                        // Rows are marked Успешно only after the write call completes.
                        _tableDatas.SetExecState(ParameterExecutionState.Успешно);
                    }
                    catch (TimeoutException)
                    {
                        // Same timeout mapping as in Read.
                        throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected
                            ? Main.GetString("Error_DeviceNotResponding")
                            : Main.GetString("Error_ConnectionNotEstablished"));
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException && ex is not ArgumentException)
                    {
                        // Unlike Read, a write failure is not logged here; rows are marked
                        // Неудачно only when the table has any.
                        if (_tableDatas.Count > 0)
                        {
                            _tableDatas.SetExecState(ParameterExecutionState.Неудачно);
                        }
                        throw;
                    }
                }
                    break;
            }

        }
        /// <summary>
        /// Returns the decimal strings for start through start + count - 1; (1, 18) gives "1" to
        /// "18".
        /// </summary>
        public static string[] GetArrayOfFullList(int start, int count)
        {
            return Enumerable.Range(start, count)
                .Select(i => $"{i}")
                .ToArray();
        }
        /// <summary>
        /// Maps the selected quantity positions (boxed ints 0..4) to flags; other values add
        /// nothing. The relay flag adds Relay, including when nothing is selected.
        /// Example: [0, 2] with relay gives WAI | U_I_P | Relay. Null
        /// or empty without relay gives None.
        /// </summary>
        public static TaskValueCollectionFlags GetTaskValueCollectionFlags(object[] timeUnitsListEnum, bool relay)
        {
            TaskValueCollectionFlags result = TaskValueCollectionFlags.None;
            if ((timeUnitsListEnum == null || timeUnitsListEnum.Length == 0) && !relay)
            {
                // ORing None leaves the result unchanged, so this path returns None.
                result |= TaskValueCollectionFlags.None;
                return result;
            }
            if ((timeUnitsListEnum == null || timeUnitsListEnum.Length == 0) && relay)
            {
                result |= TaskValueCollectionFlags.Relay;
                return result;
            }
            // Each item must be a boxed int; unboxing any other type throws InvalidCastException.
            foreach (var item in timeUnitsListEnum)
            {
                if ((int)item == 0)
                {
                    result |= TaskValueCollectionFlags.WAI;
                }
                if ((int)item == 1)
                {
                    result |= TaskValueCollectionFlags.WAE_WRI_WRE;
                }
                if ((int)item == 2)
                {
                    result |= TaskValueCollectionFlags.U_I_P;
                }
                    
                if ((int)item == 3)
                {
                    result |= TaskValueCollectionFlags.Pp;
                }
                    
                if ((int)item == 4)
                {
                    result |= TaskValueCollectionFlags.Pm_Qp_Qm;
                }
                // Relay is added on every pass, so with a non-empty array it is set even when no
                // item falls in 0 to 4.
                if (relay)
                {
                    result |= TaskValueCollectionFlags.Relay;
                }
            }
            return result;
        }
        /// <summary>
        /// Maps accounting group positions 0..7 to flags; an empty array gives None. Example:
        /// [1, 3] gives AG2 | AG4. A null array throws in the
        /// foreach.
        /// </summary>
        public static AccountingGroupFlags GetAccountingGroupFlags(object[] accGroups)
        {
            AccountingGroupFlags result = AccountingGroupFlags.None;
            // Values outside 0 to 7 add nothing and duplicates are harmless since flags are ORed;
            // each item must be a boxed int or the unboxing throws.
            foreach (var item in accGroups)
            {
                if ((int)item == 0)
                {
                    result |= AccountingGroupFlags.AG1;
                }
                    
                if ((int)item == 1)
                {
                    result |= AccountingGroupFlags.AG2;
                }
                    
                if ((int)item == 2)
                {
                    result |= AccountingGroupFlags.AG3;
                }
                    
                if ((int)item == 3)
                {
                    result |= AccountingGroupFlags.AG4;
                }
                if ((int)item == 4)
                {
                    result |= AccountingGroupFlags.AG5;
                }
                if ((int)item == 5)
                {
                    result |= AccountingGroupFlags.AG6;
                }
                if ((int)item == 6)
                {
                    result |= AccountingGroupFlags.AG7;
                }
                if ((int)item == 7)
                {
                    result |= AccountingGroupFlags.AG8;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Detaches whatever delegate _mainListBoxHandler holds from the list box's ValueUpdated.
        /// </summary>
        public void Dispose()
        {
            mainListBox.ValueUpdated -= _mainListBoxHandler;
        }
        
        /// <summary>
        /// Copies values from apply into recElem. A ParameterValue pair gets its Value set and
        /// ValueUpdated fired; layouts recurse into children paired by Tag, skipping children with
        /// no match. Any other combination does nothing.
        /// </summary>
        internal static void of<T>(T recElem, T apply) where T : IDrawableWidget
        {
            
            if (recElem is ParameterValue recPar)
            {
                if(apply is ParameterValue app)
                {
                    recPar.Value = app!.Value;
                    // Firing ValueUpdated lets the target's subscribers react, e.g. a recreated
                    // page's list box handler then stores the copied selection through its
                    // accessor.
                    recPar.ValueUpdated?.Invoke(new(), recPar);
                    return;
                }
            }
            else if(recElem is ILayout ila)
            {
                // The cast throws InvalidCastException if apply is not an ILayout; reconfigure
                // calls this only with widgets of the same runtime type.
                var appl = (ILayout)(object)apply;
                
                foreach(var it in ila.Children)
                {
                    var targetItem = appl.Children.FirstOrDefault(x => x.Tag == it.Tag);
                    if (targetItem is not null)
                        of(it, targetItem);
                    
                }
                return;
            }
        }
    }
}
