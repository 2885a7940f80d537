using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    /// <summary>
    /// Holds the reply to the server connection test command: an address string or a session state
    /// string.
    /// </summary>
    public class CEAR_CONN_TESTING_SERVER_ANSWER
    {
        /// <summary>
        /// (String[32]) Возвращает адрес, TCP порт и версию протокола соединения
        /// (IP-адрес “:” TCP-порт “:” версия_протокола), если 
        /// командой был запущен сеанс связи. 
        /// Если командой запрошен статус сеанса - возвращается 
        /// состояние сервера
        /// <br>($“Активный сеанс целевого сервера”, $“Активный сеанс основного сервера”, $“Пассивный сеанс основного сервера”, $“Активный сеанс резервного сервера”, $“Пассивный сеанс резервного сервера”, $“Не инициализирован”) </br>
        /// </summary>
        public string Answer { get; }

        public CEAR_CONN_TESTING_SERVER_ANSWER(Memory<byte> bytes)
        {
            var answ = bytes.Span;
            // The answer field is fixed at 32 bytes. Slice throws ArgumentOutOfRangeException if
            // fewer bytes arrive.
            Answer = UspdTypeConverter.GetStringUTF8(answ.Slice(0, 32));
        }
    }
}
