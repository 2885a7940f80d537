using System;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PASS_GR
{
    /// <summary>
    /// Регистр чтения пароля
    /// </summary>
    public class CEAR_MWDI_PASS_GR : RegisterAbstract
    {
        /// <summary>
        /// The read request for register 150 carries no body bytes.
        /// </summary>
        public CEAR_MWDI_PASS_GR()
        {
            RegisterId = 150;
        }

        /// <summary>
        /// Получить запрос в виде байтов
        /// </summary>
        /// <returns></returns>
        public override Memory<byte> ToBytes()
        {
            return  Array.Empty<byte>() ;
        }
        
    }
}
