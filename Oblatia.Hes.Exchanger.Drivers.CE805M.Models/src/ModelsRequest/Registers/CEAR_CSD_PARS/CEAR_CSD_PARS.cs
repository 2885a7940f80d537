using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_CSD_PARS
{

    /// <summary>
    /// Регистр чтения параметров для работы с CSD (GSM) модемом установленном в УСПД
    /// </summary>
    public class CEAR_CSD_PARS : RegisterAbstract
    {
        private CsdParameterCode ParameterId { get; set; }
        /// <summary>
        /// Read request for register 101. The parameter code byte selects which CSD option is
        /// returned.
        /// </summary>
        public CEAR_CSD_PARS(CsdParameterCode code)
        {
            RegisterId = 101;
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
}
