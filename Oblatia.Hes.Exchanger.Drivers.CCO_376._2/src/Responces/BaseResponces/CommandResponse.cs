namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.BaseResponces;

/// <summary>
/// A command's parsed reply: Data is what the command's ParseResponse returned; a deny is no
/// success and its text is the Error.
/// </summary>
public class CommandResponse
{
    public bool IsSuccess { get; set; }

    public string? Error { get; set; }

    public object? Data { get; set; }
}
