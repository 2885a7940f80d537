namespace Oblatia.AdminTools.DataModel;

public enum MeasurementChartType
{
    /// <summary>
    /// None is the zero value and therefore the default.
    /// </summary>
    None
  , Line
  , Bar
  , VectorDiagram,
    // Names callers use for the members above.
    Default = None, Table = None, List = None,
    Area = Line, Chart = Line, Instantaneous = Line, Mixed = Line,
    All = Bar, Integral = Bar, Histogram = Bar,
    Diagram = VectorDiagram
}
