using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_CONN_TESTING_SERVER;

/// <summary>
/// Регистр параметров тестового сервера связи и управления
/// </summary>
public class CEAR_CONN_TESTING_SERVER : RegisterAbstract
{
    /// <summary>
    /// Read request for register 84. Its body is just the register id.
    /// </summary>
    public CEAR_CONN_TESTING_SERVER()
    {
        RegisterId = 84;
    }

    /// <summary>
    /// Получить запрос в виде байтов
    /// </summary>
    /// <returns></returns>
    public override Memory<byte> ToBytes()
    {
        List<byte> result = [RegisterId];
        return result.ToArray();
    }
    
}
