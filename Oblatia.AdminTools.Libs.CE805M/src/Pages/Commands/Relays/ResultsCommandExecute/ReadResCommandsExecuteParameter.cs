
/*
 * Holds one command-result row as five text values added to Values in a fixed order: name, command
 * result, execution time, ActiveEnergyDirectDirection and active power. Each string property is a
 * view over its own value object, so setting a property changes what the parameter's Values shows.
 * A GUID in the symbol keeps each instance distinct.
 */
namespace Oblatia.AdminTools.Libs.CE805M.Pages.Commands.Relays.ResultsCommandExecute;

public class ReadResCommandsExecuteParameter : DataModel.Parameter
{
    private DataModel.ParameterValue _name;
    private DataModel.ParameterValue _resultOfTheCommand;
    private DataModel.ParameterValue _commandExecutionTime;
    private DataModel.ParameterValue _activeEnergyDirectDirection;
    private DataModel.ParameterValue _activePower;

    public ReadResCommandsExecuteParameter()
    {
        Symbol = $"ReadResCommandsExecuteParameter_{Guid.NewGuid()}";

        this._name = CreateDefaultPars();
        this._resultOfTheCommand = CreateDefaultPars();
        this._commandExecutionTime = CreateDefaultPars();
        this._activeEnergyDirectDirection = CreateDefaultPars();
        this._activePower = CreateDefaultPars();

        Values.Add(_name);
        Values.Add(_resultOfTheCommand);
        Values.Add(_commandExecutionTime);
        Values.Add(_activeEnergyDirectDirection);
        Values.Add(_activePower);
    }

    public string Name
    {
        // The as cast yields null for any non-string value, so a number stored directly in Values
        // is not returned here.
        get => _name.Value as string;
        set => _name.Value = value;
    }

    public string ResultOfTheCommand
    {
        get => _resultOfTheCommand.Value as string;
        set => _resultOfTheCommand.Value = value;
    }

    public string CommandExecutionTime
    {
        get => _commandExecutionTime.Value as string;
        set => _commandExecutionTime.Value = value;
    }

    public string ActiveEnergyDirectDirection
    {
        get => _activeEnergyDirectDirection.Value as string;
        set => _activeEnergyDirectDirection.Value = value;
    }

    public string ActivePower
    {
        get => _activePower.Value as string;
        set => _activePower.Value = value;
    }

    /// <summary>
    /// Each call returns a new editable, visible text value, so the five values never share one
    /// instance.
    /// </summary>
    private static DataModel.ParameterValue CreateDefaultPars()
    {
        return new DataModel.ParameterValue
        {
            Editable = true,
            Editor = DataModel.Editor.CreateCommonTextEditor(),
            Visible = true,
        };
    }
}
