using System;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_COLLECTED_LOGS;

/// <summary>
/// Регистр чтения списка сдаваемых отчетов
/// </summary>
public class CEAR_COLLECTED_LOGS : RegisterAbstract
{
    /// <summary>
    ///  1 - Активный отчет
    /// 11 - Пассивные отчеты
    /// </summary>
    public byte Vpo { get; set; }

    /// <summary>
    /// The default of 11 requests the passive report list, and 1 requests the active one.
    /// </summary>
    public CEAR_COLLECTED_LOGS(byte vpo = 11)
    {
        RegisterId = 24;
        Vpo = vpo;
    }

    /// <summary>
    /// Получить запрос в виде байтов
    /// </summary>
    /// <returns></returns>
    public override Memory<byte> ToBytes() => new byte[] { RegisterId, Vpo };
}
