// ReSharper disable once CheckNamespace
namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Constants
{
    /// <summary>
    /// Russian message templates for the driver's relay, read, write, method, event and
    /// cancellation errors, kept as composite format strings whose numbered placeholders the caller
    /// must fill, for example with string.Format.
    /// </summary>
    internal class Messages
    {
        public const string MesRelayAvailability = "Операцию {0} выполнить невозможно, реле недоступно";

        public const string MesObjectUnavailable = "Объект {0} недоступен";

        /// <summary>
        /// Uses four placeholders, so formatting it with fewer than four arguments throws a
        /// FormatException.
        /// </summary>
        public const string MesStateReadError = "Состояние {0} {1} {2} не удается прочитать. {3}";

        public const string MesCapturesReadError = "При запросе объектов захвата произошла ошибка {0}";

        /// <summary>
        /// Same text as MesCancel, so a reader cannot tell which of the two constants produced the
        /// message.
        /// </summary>
        public const string MeasOperationCancel = "Операция была отменена";

        /// <summary>
        /// {0} follows the word for attempt, so it takes the attempt number.
        /// </summary>
        public const string MesDataSendFailedTryResend = "Отправка данных не удалась.Попытка {0}";

        public const string MesFailedToReceiveReply = "Не удалось получить ответ от устройства в указанное время";

        public const string MesReadPackageDlmsError = "При чтении пакета возникла ошибка dlms {0}";

        public const string MesGetPackageForObjectError = "При получении пакета для {0} возникла ошибка";

        /// <summary>
        /// Takes two arguments: the method first, then the error.
        /// </summary>
        public const string MesMethodError = "При выполнении метода {0} возникла ошибка {1}";

        public const string MesWriteError = "При выполнении записи {0} возникла ошибка {1}";        
        
        public const string MesUnsupportedObject = "Объект {0} не поддерживается";

        public const string MesMeasReadError = "При запросе измерений {0} возникла ошибка {1}";

        public const string MesEventsReadError = "При запросе событий {0} возникла ошибка {1}";

        /// <summary>
        /// {0} takes the value rejected for writing.
        /// </summary>
        public const string MesWriteValueInvalid = "Значение для записи в устройство не коррекно {0}";
        
        public const string MesUnknownValueReceived = "Получено неизвестное значение {0}";

        public const string MesCancel = "Операция была отменена";
    }
}
