using System;
using System.Collections.Generic;
using System.Linq;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_GSM_GPRS_PARAMETERS;

/// <summary>
/// Регистр чтения параметров для работы с GSM/GPRS-модемом,  установленным в УСПД
/// </summary>
public class CEAR_GSM_GPRS_PARAMETERS: RegisterAbstract
{
    private ParameterCode ParameterId { get; set; }
    /// <summary>
    /// Read request for register 85. The parameter code byte selects which modem option is
    /// returned.
    /// </summary>
    public CEAR_GSM_GPRS_PARAMETERS(ParameterCode code)
    {
        RegisterId = 85;
        ParameterId = code;
    }

    /// <summary>
    /// Получить запрос в виде байтов
    /// </summary>
    /// <returns></returns>
    public override Memory<byte> ToBytes()
    {
        List<byte> result = [RegisterId, (byte)ParameterId];
        return result.ToArray();
    }
    
}
