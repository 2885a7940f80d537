/*
 * Holds one relay-state row as three text values, name, state and date-time, added to Values in
 * that order. The string properties read and write those same value objects, so either route sees
 * the same data.
 */
namespace Oblatia.AdminTools.Libs.CE805M.Pages.Commands.Relays.ReadRelayState;

public class ReadRelayStateParameter : DataModel.Parameter
{
    private DataModel.ParameterValue _name;
    private DataModel.ParameterValue _state;
    private DataModel.ParameterValue _dateTime;

    public ReadRelayStateParameter()
    {
        Symbol = $"ReadRelayStateParameter_{Guid.NewGuid()}";

        _name = CreateDefaultPars();
        _state = CreateDefaultPars();
        _dateTime = CreateDefaultPars();

        Values.Add(_name);
        Values.Add(_state);
        Values.Add(_dateTime);
    }

    public string Name
    {
        // A value that is not a string, null included, reads back as null.
        get => _name.Value as string;
        set => _name.Value = value;
    }

    public string State
    {
        get => _state.Value as string;
        set => _state.Value = value;
    }

    public string DateTime
    {
        get => _dateTime.Value as string;
        set => _dateTime.Value = value;
    }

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
