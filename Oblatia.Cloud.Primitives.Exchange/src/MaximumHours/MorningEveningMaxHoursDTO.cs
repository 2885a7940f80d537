namespace Oblatia.Cloud.Primitives.Exchange.MaximumHours;

    /// <param name="Morning">Период расчета максимумов по времени для утренних пиков</param>
    /// <param name="Evening">Период расчета максимумов по времени для вечерних пиков</param>
    public record MorningEveningMaxHoursDTO(TimePeriod Morning, TimePeriod Evening);
