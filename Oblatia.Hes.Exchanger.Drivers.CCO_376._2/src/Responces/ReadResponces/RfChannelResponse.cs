using System.Globalization;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;

public class RfChannelResponse
{
    /// <summary>
    /// Channel plan option; option 7 (the one the write sends) puts channel n at 863.1 + 0.1 * n MHz,
    /// so channels 56 to 61 are 868.7 to 869.2 MHz.
    /// </summary>
    private const byte ChannelPlanOption = 0x07;

    public byte Option { get; set; }
    public byte WorkingBand { get; set; }
    public byte MonitorBand { get; set; }

    /// <summary>
    /// The working channel's frequency; NaN for another option.
    /// </summary>
    public double FrequencyMHz => Option == ChannelPlanOption ? Math.Round(863.1 + 0.1 * WorkingBand, 1) : double.NaN;

    /// <summary>
    /// The frequency with one decimal after a comma, e.g. "868,7".
    /// </summary>
    public override string ToString() => FrequencyMHz.ToString("F1", CultureInfo.InvariantCulture).Replace('.', ',');
}
