using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE805M.Ports.Services;

/// <summary>
/// The meter selection the Datas pages share (one per device): how meters are chosen, the chosen
/// meters, the typed input and the meters' serial numbers. Each change raises its event.
/// </summary>
[InjectableService]
public class ObservableValue
{
    private int _mdiType;
    private MeasurementDataTag[] _mdi = [];
    private string _input = "";
    private MeasurementTagCategory _serialNumbers = new() { Symbol = "TAG_CAT_MDI" };

    public event EventHandler<int>? mdiTypeChanged;
    public event EventHandler<object>? mdiChanged;
    public event EventHandler<MeasurementTagCategory>? serialNumbersChanged;
    public event EventHandler<string>? inputChanged;

    public int MdiType
    {
        get => _mdiType;
        set { _mdiType = value; mdiTypeChanged?.Invoke(this, value); }
    }

    public MeasurementDataTag[] MDI
    {
        get => _mdi;
        set { _mdi = value ?? []; mdiChanged?.Invoke(this, _mdi); }
    }

    public string Input
    {
        get => _input;
        set { _input = value ?? ""; inputChanged?.Invoke(this, _input); }
    }

    public MeasurementTagCategory SerialNumbers
    {
        get => _serialNumbers;
        set { _serialNumbers = value; serialNumbersChanged?.Invoke(this, value); }
    }

    /// <summary>The serial number tags by meter index symbol.</summary>
    public IReadOnlyDictionary<string, MeasurementDataTag> SerialNumbersDict => _serialNumbers.Tags.ToDictionary(x => x.Symbol);
}
