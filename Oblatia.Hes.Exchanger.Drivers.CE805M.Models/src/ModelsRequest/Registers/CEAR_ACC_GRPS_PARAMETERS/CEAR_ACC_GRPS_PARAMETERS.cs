using System;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_ACC_GRPS_PARAMETERS
{
    /// <summary>
    /// Регистр чтения групп учета
    /// </summary>
    public class CEAR_ACC_GRPS_PARAMETERS : RegisterAbstract
    {
        /// <summary>
        /// The read request for register 182 carries no body bytes.
        /// </summary>
        public CEAR_ACC_GRPS_PARAMETERS()
        {
            RegisterId = 182;
        }

        /// <summary>
        /// Получить запрос в виде байтов
        /// </summary>
        /// <returns></returns>
        public override Memory<byte> ToBytes()
        {
            return Array.Empty<byte>();
        }
    }
}
