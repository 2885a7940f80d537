using Oblatia.Hes.Exchanger.Core.Abstractions;


namespace Oblatia.Hes.Exchanger.Drivers.Iec;


/// <summary>
/// Holds the checked configuration built by IecProtocolFactory. The config is kept by reference,
/// and no copy is made.
/// </summary>
public sealed class IecProtocol : Protocol
{
    private readonly IecProtocolConfig _config;

    public IecProtocol(Runtime runtime, IecProtocolConfig config) : base(runtime) {
        _config = config;
    }
}

/// <summary>
/// All three values are already range-checked by the factory before an instance reaches
/// IecProtocol.
/// </summary>
public class IecProtocolConfig {
    /// <summary>
    /// Количество повторов выполнения команд при получении ошибки.
    /// </summary>
    public uint ResendCount {
        get;
        set;
    }


    /// <summary>
    /// Время ожидания ответа от устройства.
    /// </summary>
    public uint WaitTime {
        get;
        set;
    }


    /// <summary>
    /// Задержка между сообщениями при отправке.
    /// </summary>
    public uint MessageDelay {
        get;
        set;
    }
}
