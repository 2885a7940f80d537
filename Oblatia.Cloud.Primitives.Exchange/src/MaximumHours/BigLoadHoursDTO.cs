namespace Oblatia.Cloud.Primitives.Exchange.MaximumHours;

    /// <param name="BigLoads">Период расчета максимумов по времени для "больших нагрузок"</param>
    public record BigLoadHoursDTO(TimePeriod BigLoads);
