using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;

public class RouteRunningStatusResponse
{
    public RunningStatus RunningStatus { get; set; }
    public ushort MaxSlaveNodes { get; set; }
    public WorkingStatus WorkingStatus { get; set; }

    /// <summary>
    /// Newline-separated: running status name, node count, working status name.
    /// </summary>
    public override string ToString() => $"{RunningStatus}\n{MaxSlaveNodes}\n{WorkingStatus}";
}
