/*
 * Shows the meter's accounting-group measurement settings as an editable table and reads or writes
 * them through the exchange session. The constructor first fills the row collection with one
 * default row per enumerated name, then builds the page data, whose columns map to row value
 * indices. Exchange replaces the rows with parsed device data on Read and sends the current rows
 * on Write. On both paths a timeout becomes a localized message that depends on the connection
 * state, and the rows are marked with an execution state.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.NetworkParametersPage;

[AtLibraryKey("AT_NETWORK_PARAMETERS_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_TASK_PARAMETERS_PAGE/3AT_LIB_NODE_NETWORK_PARAMETERS_PAGE",
    TreeNodesType.ScalePage)]
public class NetworkParametersPage : Page
{
    private CommonDataPageZone<IDrawableWidget> _toolbar;
    private ObservableCollection<Parameter> _tableDatas;
    private List<AtDataColumn> _columns;
    private readonly Runtime _runtime;
    
    private ParameterValueWithCaption mainListBox;
    private ParameterValueUpdatedDelegate _mainListBoxHandler;
    /// <summary>
    /// Serializes the row-copying callback so that concurrent copies do not interleave clearing and
    /// adding.
    /// </summary>
    private readonly object _syncRoot = new();
    private ushort[] _selectedParameters;

    /// <summary>
    /// Holds the localized captions of all NetworkParametersListEnum members, ordered by the enum's
    /// underlying values; each caption becomes a default row name.
    /// </summary>
    private string[] NetworkParametersList = Enum.GetValues(typeof(NetworkParametersListEnum))
        .Cast<NetworkParametersListEnum>()
        .Select(e => Main.GetString(e.ToString()))
        .ToArray();

    public NetworkParametersPage(Runtime runtime)
    {
        _runtime = runtime;
        this._tableDatas = new ObservableCollection<Parameter>();
        createDefaultTable();
        // The accessor lets createData read the current _tableDatas, and lets the factory lambda
        // rebuild page data through the same accessor. The out config supplies the toolbar and
        // columns stored below.
        this.Data = createData(new Accessor<ObservableCollection<Parameter>>(
                val => { _tableDatas = val; },
                () => _tableDatas),
            out var c
        ); 
        this._toolbar = c.toolbar;
        this._columns = c.columns;
    }
    
    private CommonPageData createData(
        Accessor<ObservableCollection<Parameter>> tablesDataAccessor,
        out PageConfig config)
    {
        // ValueIndex ties each column to a position in a row's Values, so it must follow the order
        // NetworkParameters uses: 0 is the name and 1 to 8 are the groups.
        List<AtDataColumn> columns =
        [
            new()
            {
                Caption = Main.GetString("Name"), ValueIndex = 0,
                
                HorizontalAlignment = HorizontalAlignmentType.Left
            },

            new()
            {
                Caption = Main.GetString("AccGroup1"), ValueIndex = 1,
            },

            new()
            {
                Caption = Main.GetString("AccGroup2"), ValueIndex = 2,
               
            },

            new()
            {
                Caption = Main.GetString("AccGroup3"), ValueIndex = 3,
            },

            new()
            {
                Caption = Main.GetString("AccGroup4"), ValueIndex = 4,
            },

            new()
            {
                Caption = Main.GetString("AccGroup5"), ValueIndex = 5,
            },

            new()
            {
                Caption = Main.GetString("AccGroup6"), ValueIndex = 6,
            },

            new()
            {
                Caption = Main.GetString("AccGroup7"), ValueIndex = 7,
            },

            new()
            {
                Caption = Main.GetString("AccGroup8"), ValueIndex = 8,
            }
        ];
        
        var toolbar = new CommonDataPageZone<IDrawableWidget>();
        
        config = new PageConfig(
            new List<IDisposable>(), toolbar,
            columns);
        
        // This starts as null because the callback below captures result, and C# requires a
        // captured local to be definitely assigned when the lambda is created.
        CommonPageData result = null;
        // A null accessor, or a getter that returns null, yields an empty table; the page offers
        // Read and Write actions.
        result = new CommonPageData(toolbar, columns, tablesDataAccessor?.Getter() ?? [],
            [DeviceActionType.Read, DeviceActionType.Write],
            false, data =>
            {
                // Copies this page data's rows into another instance as fresh row copies. Copying
                // into itself is skipped, since clearing the target would discard the rows being
                // copied.
                if (result != data)
                    lock (_syncRoot)
                    {
                        // The rows are snapshotted before data.DataSource is cleared, so the copy
                        // still has them even if both instances hold one collection.
                        List<Parameter> list = [];
                        
                        foreach (var parameter in result.DataSource)
                        {
                            
                            list.Add(parameter);
                        }
                        
                        var copyData = list;
                        
                        data.DataSource.Clear();

                        foreach (var parameter in copyData)
                            data.DataSource.Add(parameter.CreateCopy());
                        
                    }
            },
            () => createData(tablesDataAccessor,out _ ));
        
        return result;
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var session = context.Session;
       
        
        if (context.DeviceActionType == DeviceActionType.Read)
        {
            try
            {
                // Reads the measurement kinds from the device and converts them back before they
                // are parsed into rows.
                var responseMeter = Oblatia.Hes.Exchanger.Drivers.CE805M.Models.AdminToolsHelpers.AccountingGroupsMeasurementFlags.ConvertBack(await session.Invoke<Task<Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.AccountingGroups.AccountingGroupMeasurementKinds[]>>("ReadAccountingGroupsMeasurementsKinds", cancellationToken));
                
                var parameterList = Parsers.ParseNetworkParameterFromObject(responseMeter, _runtime);
                            
                // The rows are replaced only after the read and parse succeed; if either throws,
                // the previous rows stay and are marked Error below.
                _tableDatas.Clear();
                
                // The foreach casts each parsed item to NetworkParameters; an item of another type
                // throws InvalidCastException, which the general catch handles.
                foreach (NetworkParameters parameter in parameterList)
                {
                    _tableDatas.Add(parameter);
                }
                
                _tableDatas.SetExecState(ParameterExecutionState.Success);
            }
            catch (TimeoutException)
            {
                // For example, a timeout while Channel is Connected reports that the device is not
                // responding, while a null Channel or any other state reports that no connection
                // exists.
                throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected
                    ? Main.GetString("Error_DeviceNotResponding")
                    : Main.GetString("Error_ConnectionNotEstablished"));
            }
            catch (Exception exception) when (exception is not OperationCanceledException)
            {
                // Cancellation passes through untouched; other errors are logged, mark the rows as
                // Error and are rethrown with their original stack.
                _runtime.LogInfo(Main.GetString("Errors_ErrorReadingNetworkParameters"));
                _tableDatas.SetExecState(ParameterExecutionState.Error);
                throw;
            }
        }

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // Only NetworkParameters rows are sent, because OfType drops rows of any other type.
            var tableParameters = _tableDatas.OfType<NetworkParameters>().ToList();
            // Parsing happens outside the try, so a failure here propagates without changing any
            // row state.
            var unionParameters = Parsers.ParseNetworkParameterToObject(tableParameters);

            try
            {
                await session.Invoke<Task<Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.AccountingGroups.AccountingGroupMeasurementKinds[]>>("WriteAccountingGroupsMeasurementsKindsAsync", unionParameters.Convert(), cancellationToken);
                _tableDatas.SetExecStateForWriting(ParameterExecutionState.Success);
            }
            catch (TimeoutException)
            {
                throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected
                    ? Main.GetString("Error_DeviceNotResponding")
                    : Main.GetString("Error_ConnectionNotEstablished"));
            }
            catch (Exception exception) when (exception is not OperationCanceledException)
            {
                // The error state is set only when there are rows to mark.
                if (_tableDatas.Count > 0)
                {
                    _tableDatas.SetExecStateForWriting(ParameterExecutionState.Error);
                }

                throw;
            }
        }
    }

    /// <summary>
    /// Builds one row per enum caption, with checkbox values as CreateCheckBoxPars creates them.
    /// The rows are appended to the existing collection without clearing it.
    /// </summary>
    private void createDefaultTable()
    {
        var parameterList = new List<NetworkParameters>();
        
        foreach (var name in NetworkParametersList)
        {
            var networkParameter = new NetworkParameters()
            {
                Name = name,
            };
            
            parameterList.Add(networkParameter);
        }
            

        foreach (var parameter in parameterList)
        {
            _tableDatas.Add(parameter);
        }
    }

    /// <summary>
    /// Carries the toolbar and columns out of createData to the constructor; the subscriptions list
    /// is created empty.
    /// </summary>
    private record PageConfig(List<IDisposable> subscriptions,
        CommonDataPageZone<IDrawableWidget> toolbar,
        List<AtDataColumn> columns);

    /// <summary>
    /// Pairs a setter with a getter so that createData can reach the page's collection field
    /// without holding the collection itself.
    /// </summary>
    private class Accessor<T>(Action<T> setter, Func<T> getter)
    {
        public Action<T> Setter { get; } = setter;
        public Func<T> Getter { get; } = getter;
    }
}
