using System;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_COLLECTED_LOGS
{
    /// <summary>
    /// Регистр записи списка сдаваемых отчетов
    /// </summary>
    public class CEAR_COLLECTED_LOGS_WRITE :  RegisterAbstract
    {
        /// <summary>
        /// Флаги активных отчетов
        /// </summary>
        public CollectedLogsFlags Flags { get; }

        /// <summary>
        /// Write request for register 24. The report flags are sent as a 4-byte value.
        /// </summary>
        public CEAR_COLLECTED_LOGS_WRITE(CollectedLogsFlags flags)
        {
            RegisterId = 24;
            Flags = flags;
        }

        /// <summary>
        /// Получить запрос в виде байтов
        /// </summary>
        /// <returns></returns>
        public override Memory<byte> ToBytes()
        {
            // The flags are cast to uint and written in host byte order, so the body is always 5
            // bytes.
            byte[] result = [RegisterId, ..BitConverter.GetBytes((uint)Flags)];
            return result;
        }

    }
}
