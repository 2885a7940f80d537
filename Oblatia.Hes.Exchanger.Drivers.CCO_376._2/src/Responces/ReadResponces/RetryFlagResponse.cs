namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;

public class RetryFlagResponse
{
    public bool IsRetryEnabled { get; set; }

    /// <summary>
    /// Shows as "True" or "False".
    /// </summary>
    public override string ToString() => IsRetryEnabled.ToString();
}
