namespace Oblatia.Cloud.Primitives.Exchange.RegisterMonitor;

    /// <param name="MonitorEventsReaction">Реакция на событие мониторинга</param>
    public record MonitorEventsReactionDTO(IEnumerable<MonitorEventsReaction> MonitorEventsReaction);
