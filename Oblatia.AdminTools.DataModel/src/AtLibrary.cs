/*
 * Declares the contracts a pluggable library implements: each library accepts a UI culture, and a
 * device library adds a key-value store, reloading, and session and exchange calls that return an
 * ActionResult.
 */
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.DataModel
{
    /// <summary>
    /// Общий интерфейс подключаемой библиотеки
    /// </summary>
    public interface AtLibrary
    {
        void LanguageSet(CultureInfo culture);
    }

    /// <summary>
    /// Интерфейс библиотеки устройства
    /// </summary>
    public interface AtLibraryDevice : AtLibrary
    {
        DeviceData Data { get; }

        void SetStore(IKeyValueStore keyValueStore);

        Task<ActionResult> OpenSession(DeviceInformation devInfo, CancellationToken cancellationToken = default);
        Task<ActionResult> CloseSession(CancellationToken cancellationToken = default);

        void Reload();

        Task<ActionResult> ExchangeExecute(DeviceTreeNodeExchangeRequest request, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Handler signature pairing a RefreshView with the ParameterValue it concerns.
    /// </summary>
    public delegate void DelStateUpdated(RefreshView rview, ParameterValue parValue);
}
