using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;

public class PlcBandResponse
{
    public PlcBand WorkingBand { get; set; }

    /// <summary>
    /// The band's name as written back ("CEN-A", "FCC"), or "Unknown".
    /// </summary>
    public override string ToString() => WorkingBand switch
    {
        PlcBand.CEN_A => "CEN-A",
        PlcBand.FCC => "FCC",
        _ => "Unknown"
    };
}
