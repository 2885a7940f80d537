using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE805M.Abstractions;

/// <summary>
/// The meters' serial numbers (JSON) that one page reads from the unit and the relay and exchange
/// result pages list; one per device. "{}" is the empty store, as its readers expect.
/// </summary>
[InjectableService(serviceType: typeof(IStorageSerialNumbersSci))]
internal class StorageSerialNumbersSci : IStorageSerialNumbersSci
{
    private string _json = "{}";

    public event EventHandler? SciSerialNumbersChanged;

    public void Clear()
    {
        _json = "{}";
        SciSerialNumbersChanged?.Invoke(this, EventArgs.Empty);
    }

    public void SaveSnSCI(string json)
    {
        _json = json;
        SciSerialNumbersChanged?.Invoke(this, EventArgs.Empty);
    }

    public string GetSnSCI() => _json;
}
