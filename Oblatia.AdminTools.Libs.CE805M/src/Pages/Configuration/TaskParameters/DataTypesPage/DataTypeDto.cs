namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.DataTypesPage
{
    /// <summary>
    /// DTO для передачи данных о типах данных и их параметрах архивации
    /// </summary>
    public record DataTypeDto
    {
        /// <summary>
        /// Init-only properties; change a setting by copying with a with-expression.
        /// </summary>
        public MetricInfo CurrentValue { get; init; }
        public MetricInfo CommercialProfile { get; init; }
        public MetricInfo CircuitParameters { get; init; }
        public MetricInfo TechnicalProfile { get; init; }

    }
    /// <summary>
    /// Being a record, nested values compare by content, so equal time units and counts mean equal
    /// DTOs.
    /// </summary>
    public record MetricInfo
    {
        public int TimeUnit { get; init; }
        public int Count { get; init; }
    }

}
