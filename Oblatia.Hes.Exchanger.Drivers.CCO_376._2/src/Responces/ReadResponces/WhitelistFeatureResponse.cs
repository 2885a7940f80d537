namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;

public class WhitelistFeatureResponse
{
    public bool IsEnabled { get; set; }

    /// <summary>
    /// Shows as "True" or "False".
    /// </summary>
    public override string ToString() => IsEnabled.ToString();
}
