using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_ENCRIPTION_KEY;

/// <summary>
/// Регистр записи ASCII кода ключа доступа к шифрованной информации на УСПД
/// </summary>
public class CEAR_ENCRIPTION_KEY_WRITE : RegisterAbstract
{
    /// <summary>
    ///  Ключ доступа. Строка с нулевым окончанием длиной не более 16 символов
    /// </summary>
    private string RequestParameter { get; }

    public CEAR_ENCRIPTION_KEY_WRITE(string parameter)
    {
            RegisterId = 103;
            RequestParameter = parameter;
    }
    /// <summary>
    /// Получить запрос в виде байтов
    /// </summary>
    /// <returns></returns>
    public override Memory<byte> ToBytes()
    {
        // The key goes in a fixed 17-byte ASCII field: at most 16 characters plus the terminating
        // zero, as the property comment states.
        List<byte> result = [RegisterId, ..ToUspdTypeConverter.ToFixedAsciiZ(RequestParameter, 17, true)];
        return result.ToArray();
    }
}
