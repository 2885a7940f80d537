using System;
using System.Collections.Generic;
using System.Linq;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_CSD_PARS
{

    /// <summary>
    /// Write request for register 101. Overloads are picked by argument type, so a ushort, bool,
    /// byte or enum value each map to a different parameter.
    /// </summary>
    public class CEAR_CSD_PARS_WRITE : RegisterAbstract
    {
        private byte ParameterId { get; set; }
        private byte[] RequestParameter { get; }

        private CEAR_CSD_PARS_WRITE(CsdParameterCode code)
        {
            RegisterId = 101;
            ParameterId = (byte)code;
        }
        

        /// <summary>
        /// Период перезагрузки
        /// </summary>
        public CEAR_CSD_PARS_WRITE(ushort parameter) : this(CsdParameterCode.RestartPeriod)
        {
            // The restart period is 2 bytes in host byte order. Every other CSD parameter is a single
            // byte.
            RequestParameter = BitConverter.GetBytes(parameter); 
        }

        /// <summary>
        /// Перезагружать при разъединении после сеанса
        /// </summary>
        public CEAR_CSD_PARS_WRITE(bool parameter) : this(CsdParameterCode.RestartOnDisconnect)
        {
            RequestParameter = [ (byte)(parameter ? 0x01: 0x00) ];
        }

        /// <summary>
        /// Таймаут неактивности для перезагрузки
        /// </summary>
        public CEAR_CSD_PARS_WRITE(byte parameter) : this(CsdParameterCode.InactivityRestartTimeout)
        {
            RequestParameter = [parameter];
        }

        /// <summary>
        /// Протокол обмена. 
        /// 0 ― протокол хеста по умолчанию 
        /// >0 ― различные протоколы передачи данных по CSD
        /// </summary>
        public CEAR_CSD_PARS_WRITE(CommunicationProtocol parameter) : this(CsdParameterCode.CommunicationProtocol)
        {
            RequestParameter = [ (byte)parameter ];
        }

        /// <summary>
        /// Получить запрос в виде байтов
        /// </summary>
        /// <returns></returns>
        public override Memory<byte> ToBytes()
        {
            List<byte> result =
            [
                RegisterId, 
                ParameterId, 
                ..RequestParameter
            ];
            return result.ToArray();
        }
    }
}
