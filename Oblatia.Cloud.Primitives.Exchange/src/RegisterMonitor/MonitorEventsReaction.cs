using Oblatia.Cloud.Primitives.Exchange.DioControl;

namespace Oblatia.Cloud.Primitives.Exchange.RegisterMonitor;

    /// <summary>Реакция на событие мониторинга</summary>
    public record MonitorEventsReaction(RelayType Relay, IEnumerable<MonitorEvent> MonitorEventTypes);
