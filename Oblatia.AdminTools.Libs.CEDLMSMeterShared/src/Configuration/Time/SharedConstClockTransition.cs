namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time
{
    /// <summary>
    /// Localization keys of the clock transition settings, taken by nameof.
    /// </summary>
    public static class SharedConstClockTransition
    {
        public const string DATE_TIME_TRANSITION_PERMISSION = nameof(DATE_TIME_TRANSITION_PERMISSION);
        public const string Log_SummerMonthLessWinter = nameof(Log_SummerMonthLessWinter);
    }
}
