/*
 * String key-value persistence, with matching asynchronous and synchronous save and load methods.
 */
namespace Oblatia.AdminTools.DataModel;

public interface IKeyValueStore
{
    Task SaveAsync(string key, string value, CancellationToken cancellation = default);
    Task<string> LoadAsync(string key, CancellationToken cancellation = default);

    void Save(string key, string value);
    string Load(string key);
}
