using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.DataModel.Common.UILib;

public interface IDeviceSession : IRuntimeLogScope, IDeviceDataReader, IDeviceDataWriter, IDeviceCommandInvoker
{
    /// <summary>
    /// Identifies the session apart from its Channel, which BindChannel can replace.
    /// </summary>
    Guid Id { get; }

    /// <summary>
    /// Возвращает время совершения последнего обращения к устройству.
    /// Используется механизмом для закрытия/открытия порта в случае неактивности сессии.
    /// </summary>
    long LastActivityTimestamp { get; }

    /// <summary>
    /// Seconds of inactivity, counted from LastActivityTimestamp, before the inactivity mechanism
    /// acts. The connection can be closed to free the COM port.
    /// </summary>
    int SecondsToIdle { get; set; }

    int SecondsToDisconnect { get; set; }

    DeviceSessionStatus Status { get; }

    IAtNetCommChannel Channel { get; }

    /// <summary>
    /// Open accepts a cancellation token, but Close takes none.
    /// </summary>
    Task Open(CancellationToken cancellation = default);
    Task Close();
    Task RefreshSession(CancellationToken cancellation);
    Task OpenSoft(CancellationToken cancellation);
    Task CloseSoft(CancellationToken cancellation);
    Task CloseSoftAndSetOffline(CancellationToken cancellation = default);

    void BindChannel(IAtNetCommChannel commChannel);

    /// <summary>
    /// The handler receives the session itself, so one handler can serve many sessions.
    /// </summary>
    void SetSessionStatusChangedCallback(Action<IDeviceSession> handler);
    Task<string> TryDetectMap(CancellationToken cancellation = default);
    /// <summary>
    /// Обновляет время последнего обращения к устройству при выполнении операции.
    /// </summary>
    void UpdateLastActivity();

    /// <summary>
    /// Вызывает обновление времени последнего обращения до старта выполнения продолжительной операции (команды),
    /// делает сессию нечувствительной к срабатаниям механизма простоя.
    /// </summary>
    void SuspendDisconnectionCheck();

    /// <summary>
    /// Восстанавливает чувствительность сессии к срабатаниям механизма простоя.
    /// </summary>
    void RestoreDisconnectionCheck();

    /// <summary>
    /// Устанавливает обработчик конфигурации устройства.
    /// </summary>
    void SetConfigHandler(Action<DeviceConfiguration> config);

    /// <summary>
    /// Время последней операции с устройством.
    /// </summary>
    DateTime LastOperationTimestamp { get; }
    /// <summary>
    /// Installs scoped runtime into session. 
    /// </summary>
    void InstallRuntime(AdminToolsScopedRuntime runtime);
}
