using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_ENCRIPTION_KEY;

/// <summary>
///  Регистр чтения ASCII кода ключа доступа к шифрованной информации на УСПД
/// </summary>
public class CEAR_ENCRIPTION_KEY : RegisterAbstract
{
    /// <summary>
    /// Read request for register 103, the encryption key. Its body is just the register id.
    /// </summary>
    public CEAR_ENCRIPTION_KEY()
    {
        RegisterId = 103;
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
