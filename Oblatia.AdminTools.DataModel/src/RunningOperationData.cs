namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Progress of a running operation, in percent, with the name of the operation and its current step.
/// </summary>
public class RunningOperationData(byte progress = 0)
{
    public byte Progress { get; set; } = progress;
    public string? Name { get; set; }
    public string? CurrentAction { get; set; }
}
