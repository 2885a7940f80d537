namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Constants;

/// <summary>
/// These are composite format strings. The number of arguments passed must cover the highest
/// placeholder; for example, MesStateReadError needs four ({0} to {3}). Passing fewer makes
/// string.Format throw FormatException.
/// </summary>
internal class Messages
{
    /// <summary> Не удалось выполнить операцию в связи с тем, что реле недоступно </summary>
    public const string MesRelayAvailability = "Операцию {0} выполнить невозможно, реле недоступно";

    /// <summary> Объект недоступен </summary>
    public const string MesObjectUnavailable = "Объект {0} недоступен";

    /// <summary> Не удается прочитать состояние </summary>
    public const string MesStateReadError = "Состояние {0} {1} {2} не удается прочитать. {3}";

    /// <summary> Сообщение об ошибке опроса архивов </summary>
    public const string MesCapturesReadError = "При запросе объектов захвата произошла ошибка {0}";
    
    /// <summary> Сообщение об отмене команды </summary>
    public const string MeasOperationCancel = "Операция была отменена";

    /// <summary> Вложенный ответ отвечает ошибкой </summary>
    public const string MesDataSendFailedTryResend = "Отправка данных не удалась.Попытка {0}";

    /// <summary> Данные не пришли за время ответа </summary>
    public const string MesFailedToReceiveReply = "Не удалось получить ответ от устройства в указанное время";

    /// <summary> Ошибка чтения сообщения (пакета) </summary>
    public const string MesReadPackageDlmsError = "При чтении пакета возникла ошибка dlms {0}";

    /// <summary> Ошибка получения сообщения (пакета) </summary>
    public const string MesGetPackageForObjectError = "При получении пакета для {0} возникла ошибка";
    
    /// <summary> Ошибка вызова метода </summary>
    public const string MesMethodError = "При выполнении метода {0} возникла ошибка {1}";
    
    /// <summary> Ошибка записи объекта СПОДЭС </summary>
    public const string MesWriteError = "При выполнении записи {0} возникла ошибка {1}";

    /// <summary> Не поддерживается объект СПОДЭС </summary>
    public const string MesUnsupportedObject = "Объект {0} не поддерживается";

    /// <summary> Ошибка получения показаний </summary>
    public const string MesMeasReadError = "При запросе измерений {0} возникла ошибка {1}";

    /// <summary> Ошибка получения событий </summary>
    public const string MesEventsReadError = "При запросе событий {0} возникла ошибка {1}";

    /// <summary> Не корректное значение для записи в устройство</summary>
    public const string MesWriteValueInvalid = "Значение для записи в устройство не коррекно {0}";

    /// <summary> Получено неизвестное значение</summary>
    public const string MesUnknownValueReceived = "Получено неизвестное значение {0}";

    /// <summary> Операция была отменена </summary>
    public const string MesCancel = "Операция была отменена";
}
