namespace Oblatia.AdminTools.DataModel;

public enum MeasurementChartType
{
    /// <summary>
    /// None is the zero value and therefore the default.
    /// </summary>
    None
  , Line
  , Bar
  , VectorDiagram
}
