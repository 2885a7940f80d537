using System;
using System.Collections.Generic;
using System.Linq;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_DOMAIN_NAME;

public class CEAR_DOMAIN_NAME_WRITE : RegisterAbstract

{
    /// <summary>
    /// Доменное имя. Строка с нулевым окончанием длиной не более 51 к символа.
    ///</summary>
    private string RequestParameter { get; }
    public CEAR_DOMAIN_NAME_WRITE(string parameter)
    {
        RegisterId = 254;
        RequestParameter = parameter;
    }
    /// <summary>
    /// Получить запрос в виде байтов
    /// </summary>
    /// <returns></returns>
    public override Memory<byte> ToBytes()
    {
        // The domain name field is 51 bytes wide. Changing this size would shift the device's
        // parse of the field.
        List<byte> result = [RegisterId, ..ToUspdTypeConverter.ToFixedAsciiZ(RequestParameter, 51, true)];
        return result.ToArray();
    }
}
