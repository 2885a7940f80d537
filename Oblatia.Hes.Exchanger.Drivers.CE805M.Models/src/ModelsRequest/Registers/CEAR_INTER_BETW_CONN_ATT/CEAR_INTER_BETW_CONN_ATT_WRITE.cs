using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_INTER_BETW_CONN_ATT;

/// <summary>
/// Регистр записи межсоединичных интервалов
/// </summary>
public class CEAR_INTER_BETW_CONN_ATT_WRITE : RegisterAbstract
{
    /// <summary>
    /// 0 — «Интервал межсоединений»,
    /// 1 — «Интервал между попытками ГР на создание соединения»
    /// 2 — «Интервал между попытками повторной доставки файла»
    /// 3 — «Интервал повторной попытки сдачи отчетов на КП »
    /// 4 — «Интервал ожидания ответа на запрос ГР от ПУ»
    /// 5 — «Интервал (в минутах) между попытками запроса состояния УСПД»
    /// 6 — «Интервал возобновления выполнения профиля задачи вызова»
    /// 7 — «Ограничение» — в минутах
    /// 8 — «Предел попыток открытия соединений»
    /// 9 — «Предел повторной доставки файлов»
    /// 10 – «Интервал возобновления выполнения не профильной задачи вызова»
    /// </summary>
    private byte RequestParameter { get; }

    /// <summary>
    /// The parameter selects which interval or limit to address, from 0 to 10 as listed on
    /// RequestParameter.
    /// </summary>
    public CEAR_INTER_BETW_CONN_ATT_WRITE(byte parameter)
    {
            RegisterId = 83;
            RequestParameter = parameter; 
    }
    /// <summary>
    /// Получить запрос в виде байтов
    /// </summary>
    /// <returns></returns>
    public override Memory<byte> ToBytes()
    {
        // Body is the register id followed by the parameter selector. No value is sent alongside
        // it.
        List<byte> result = [RegisterId, RequestParameter];
        return result.ToArray();
    }
}
