/*
 * Returns a key-value store for a context, which defaults to empty.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IKeyValueStoreProvider
{
    IKeyValueStore GetStore(string context = "");
}
