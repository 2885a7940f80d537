namespace Oblatia.Hes.Exchanger.Drivers.DALNOVO
{
  /// <summary>
  /// Status codes reported by the driver; values 1 to 7 concern the driver and lower devices, 101
  /// and above concern configuration and login.
  /// </summary>
  public enum ErrorCode
  {
    ERR_NOERROR = 0, //Нет ошибок
    ERR_INTERNAL = 1, //Внутренняя ошибка драйвера
    ERR_INCORRECTPACKET = 2, //Некорректный пакет.
    ERR_TOOBIGPACKET = 3, //Слишком большой пакет
    ERR_DRIVERERROR = 4, //Драйвер ДАС вернул ошибку
    ERR_DACBUSY = 5, //Драйвер ДАС занят (ожидает ответ от нижестоящего устройства).
    ERR_DACNOTRESP = 6, //Драйвер ДАС не отвечает
    /// <summary>
    /// The comment here and on ERR_DRIVERERROR match the opposite resource strings.
    /// </summary>
    ERR_DACERROR = 7, //Драйвер не установлен
    ERR_CONFIGBUSY = 101, //Конфигурация занята
    ERR_DUPLICATED = 102, //Повторная операция, например повтор идентификатора сообщения
    ERR_INTEGRITY = 103, //Нарушение ссылочной целостности
    ERR_READONLY = 104, //Ошибка попытки записи атрибута, доступного только на чтение
    ERR_SYSADDRISCLIENT = 105, //Системный адрес указывает на тип и адрес клиента
    ERR_NOTAUTHORIZED = 106, //Пользователь не авторизирован
    ERR_BADUSER = 107, //Неверный пользователь или пароль
  }
}
