namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Тип состояния/отображаемой информации об устройстве в одном из сценариев обменов данными.
/// </summary>
public enum AtNetDeviceExchangeStatus
{
    /// <summary>
    /// Zero value, so an uninitialized status reads as Default.
    /// </summary>
    Default = 0,
    Ok,
    RunExchange,
    Error
}
