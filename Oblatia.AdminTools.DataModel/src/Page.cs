using Oblatia.AdminTools.DataModel.AbstractUI;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Device page: groups of parameters, the commands it offers and, for data pages, its page data.
/// By default it stores its parameters' values under their symbols and reads or writes them as
/// device states of the same symbol; pages with their own protocol override Exchange.
/// </summary>
public class Page : PageBase
{
    private bool _editable = true;
    private bool _visible = true;
    private PageDataBase? _data;
    private ObservableCollection<Group> _groups = new();
    private ObservableCollection<AtCommand> _commands = new();

    public bool Editable
    {
        get => _editable;
        set => SetProperty(ref _editable, value);
    }

    public bool Visible
    {
        get => _visible;
        set => SetProperty(ref _visible, value);
    }

    public ObservableCollection<Group> Groups
    {
        get => _groups;
        set => SetProperty(ref _groups, value ?? new());
    }

    public ObservableCollection<AtCommand> Commands
    {
        get => _commands;
        set => SetProperty(ref _commands, value ?? new());
    }

    /// <summary>
    /// Data of table, journal and measurement pages; null for parameter pages.
    /// </summary>
    public PageDataBase? Data
    {
        get => _data;
        set => SetProperty(ref _data, value);
    }

    public IEnumerable<Parameter> Parameters => Groups.SelectMany(x => x.Parameters);

    public override void Load(IKeyValueStore store)
    {
        foreach (var parameter in Parameters)
        {
            var stored = store.Load(parameter.Symbol);
            if (stored is not null)
                parameter.DeserializeValues(stored);
        }
    }

    public override void Save(IKeyValueStore store)
    {
        foreach (var parameter in Parameters)
            store.Save(parameter.Symbol, parameter.SerializeValues());
    }

    /// <summary>
    /// Read fills every parameter from the device state named by its symbol; Write sends the
    /// parameters the user checked. Each parameter gets Success or Error in ExecState.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var session = context.Session;
        switch (context.DeviceActionType)
        {
            case DeviceActionType.Read:
            case DeviceActionType.ReadAll:
                foreach (var parameter in Parameters.ToArray())
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    try
                    {
                        var value = await session.ReadState(parameter.Symbol, cancellationToken);
                        if (value is not null)
                            parameter.DeserializeValues(value);
                        parameter.ExecState = value is null ? ParameterExecutionState.Error : ParameterExecutionState.Success;
                    }
                    catch (Exception) when (!cancellationToken.IsCancellationRequested)
                    {
                        parameter.ExecState = ParameterExecutionState.Error;
                    }
                }
                break;
            case DeviceActionType.Write:
                foreach (var parameter in Parameters.Where(x => x.Editable && x.State == ParameterState.Checked).ToArray())
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    try
                    {
                        var ok = await session.WriteState(parameter.Symbol, parameter.SerializeValues(), cancellationToken);
                        parameter.ExecState = ok ? ParameterExecutionState.Success : ParameterExecutionState.Error;
                    }
                    catch (Exception) when (!cancellationToken.IsCancellationRequested)
                    {
                        parameter.ExecState = ParameterExecutionState.Error;
                    }
                }
                break;
        }
    }
}
