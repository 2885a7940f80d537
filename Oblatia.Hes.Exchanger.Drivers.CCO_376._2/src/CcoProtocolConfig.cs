using Oblatia.Hes.Exchanger.Core;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2;
/// <summary>
/// Plain settings holder filled by the factory after validation; values are not rechecked here.
/// </summary>
public class CcoProtocolConfig
{
    // Макс. кол-во повторов отправки
    public uint ResendCount { get; set; }

    // Время ожидания ответа от устройства на команду.
    public TimeSpan WaitTime { get; set; }
    /// <summary>
    /// Время ожидания ответа от устройства на сообщения ForwardDataShortMessage , ForwardDataLongMessage 
    /// </summary>
    public TimeSpan ForwardDataWaitTime { get; set; }
}
