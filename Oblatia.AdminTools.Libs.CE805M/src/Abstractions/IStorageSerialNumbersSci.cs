/*
 * Contract to save, read back and clear a stored serial-number string, plus a change event.
 */
namespace Oblatia.AdminTools.Libs.CE805M.Abstractions;

public interface IStorageSerialNumbersSci{
    void Clear();
    void SaveSnSCI(string json);
    string GetSnSCI();
    event EventHandler SciSerialNumbersChanged;
}
