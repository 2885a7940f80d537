using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_DOMAIN_NAME;

/// <summary>
/// Регистр чтения доменного имени на УСПД
/// </summary>
public class CEAR_DOMAIN_NAME : RegisterAbstract
{
    /// <summary>
    /// Read request for register 254, the domain name. Its body is just the register id.
    /// </summary>
    public CEAR_DOMAIN_NAME()
    {
        RegisterId = 254;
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
