using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading;
/// <summary>
/// Интерфейс стратегии чтения журнала
/// </summary>
public interface IIJournalReadingStrategy
{
    /// <summary>
    /// Асинхронно читает журнал событий с устройства
    /// </summary>
    Task<TimestampSequence<Event>> Read(IDeviceSession session, JournalDescription journal, CancellationToken cancellation = default);
}
