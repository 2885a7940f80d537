namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;

public class SlaveNodeCountResponse
{
    public ushort CurrentCount { get; set; }
    public ushort MaxCount { get; set; }

    /// <summary>
    /// Prints the current count and the max count on two lines, e.g. "12\n64".
    /// </summary>
    public override string ToString() => $"{CurrentCount}\n{MaxCount}";
}
