using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_INTER_BETW_CONN_ATT;
/// <summary>
/// Регистр чтения межсоединичных интервалов
/// </summary>
public class CEAR_INTER_BETW_CONN_ATT : RegisterAbstract
{
    /// <summary>
    /// Read request for register 83. Its body is just the register id.
    /// </summary>
    public CEAR_INTER_BETW_CONN_ATT()
    {
        RegisterId = 83;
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
