namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Constants;

/// <summary>
/// Перечисляемый тип для отображения состояния выхода дискретного выход (DIO - англ. "discrete input/output")
/// </summary>
public enum DioControlState
{
    /// <summary>
    /// Выход находится в состоянии размыкания, устройство отключено
    /// </summary>
    Disconnect,
    /// <summary>
    /// Выход находится в состоянии включен, устройство подключено (электроэнергия поступает)
    /// </summary>
    Connect,
    /// <summary>
    /// Выход находится в состоянии вкуллючения, переключается на "замкнуть" или "вернулся" через 
    /// заданное время устройство подключено (электроэнергия поступает)
    /// </summary>
    WaitForReconnect,
}
