using System;
using System.Collections.Generic;
using System.Linq;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_GSM_GPRS_PARAMETERS;


/// <summary>
/// Write request for register 85. Each public constructor fixes the parameter code and encodes its
/// own value size.
/// </summary>
public class CEAR_GSM_GPRS_PARAMETERS_WRITE : RegisterAbstract
{
    private byte ParameterId { get; set; }
    private byte[] RequestParameter { get; }

    private CEAR_GSM_GPRS_PARAMETERS_WRITE(ParameterCode code)
    {
        RegisterId = 85;
        ParameterId = (byte)code;
    }


    /// <summary>
    /// Период запроса качества сигнала
    /// </summary>
    public CEAR_GSM_GPRS_PARAMETERS_WRITE(ushort parameter) : this(ParameterCode.SignalQualityRequestPeriod)
    {
        // The period is a 2-byte value in host byte order, low byte first on little-endian
        // hosts.
        RequestParameter = BitConverter.GetBytes(parameter);
    }

    /// <summary>
    /// Тип аутентификации при установлении GPRS соединения
    /// </summary>
    public CEAR_GSM_GPRS_PARAMETERS_WRITE(GPRSAuthType parameter) : this(ParameterCode.GPRSAuthType)
    {
        RequestParameter = [
            (byte)parameter];
    }


    /// <summary>
    /// Скорость обмена данными при СSD-соединении
    /// </summary>
    public CEAR_GSM_GPRS_PARAMETERS_WRITE(CsdExchangeSpeed parameter) : this(ParameterCode.CsdExchangeSpeed)
    {
        RequestParameter = [
            (byte)parameter];
    }

    /// <summary>
    /// Предпочтительный режим работы модема:
    /// </summary>
    public CEAR_GSM_GPRS_PARAMETERS_WRITE(PreferredMode parameter) : this(ParameterCode.PreferredMode)
    {
        RequestParameter = [
            (byte)parameter];
    }
    
    /// <summary>
    /// Получить запрос в виде байтов
    /// </summary>
    /// <returns></returns>
    public override Memory<byte> ToBytes()
    {
        // Body is the register id, the parameter code, and then 1 or 2 value bytes depending on
        // the constructor used.
        List<byte> result =
        [
            RegisterId, 
            ParameterId, 
            ..RequestParameter
        ];
        return result.ToArray();
    }
}
