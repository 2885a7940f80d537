namespace Oblatia.AdminTools.DataModel;

public enum MeasurementDateTimePeriodKind
{
    /// <summary>
    /// Member order runs from the smallest unit, Seconds, up to Decades.
    /// </summary>
    None
  , Current
  , Seconds
  , Minutes
  , Hours
  , Days
  , Weeks
  , Months
  , Years
  , Decades
}
