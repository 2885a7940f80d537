namespace Oblatia.Cloud.Primitives.Exchange.MaximumHours;

    /// <param name="CalculationMax">Максимум для расчета</param>
    /// <param name="StartTime">Начало периода расчета максимумов</param>
    /// <param name="EndTime">Конец периода расчета максимумов</param>
    public record TimePeriod(CalculationMaximums CalculationMax, TimeOnly StartTime, TimeOnly EndTime);
