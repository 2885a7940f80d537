namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;

public class ReRegistrationTimeoutResponse
{
    public byte ApplicationTimeoutHours { get; set; }
    public ushort HeartbeatTimeoutMinutes { get; set; }
    public ushort HeartbeatBroadcastPeriodMinutes { get; set; }

    /// <summary>
    /// Newline-separated in the order they are written: application timeout, heartbeat timeout, broadcast period.
    /// </summary>
    public override string ToString() => $"{ApplicationTimeoutHours}\n{HeartbeatTimeoutMinutes}\n{HeartbeatBroadcastPeriodMinutes}";
}
