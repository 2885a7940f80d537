using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_CONN_TESTING_SERVER
{
    /// <summary>
    /// Регистр записи параметров тестового сервера связи и управления
    /// </summary>
    public class CEAR_CONN_TESTING_SERVER_WRITE : RegisterAbstract
    {
        /// <summary>
        ///  Строка, содержащая IP-адрес сервера или его сетевое символьное имя в формате ASCIZ.
        /// Данное поле может содержать прямое значение IP-адреса, либо указание имени хоста,для которого необходимо определить IP-адрес
        /// Длина строки, содержащей IP-адрес (включая нулевой символ) не превышает 32 байта
        /// </summary>
        private string RequestParameter { get; }
        public CEAR_CONN_TESTING_SERVER_WRITE(string parameter)
        {
            RegisterId = 84;
            RequestParameter = parameter;
        }

        /// <summary>
        /// Получить запрос в виде байтов
        /// </summary>
        /// <returns></returns>
        public override Memory<byte> ToBytes()
        {
            // The server address field is 32 bytes including the terminating zero. The final
            // argument differs from the key and domain writers, which pass true.
            List<byte> result = [RegisterId, ..ToUspdTypeConverter.ToFixedAsciiZ(RequestParameter, 32, false)];
            return result.ToArray();
        }
    }
}
