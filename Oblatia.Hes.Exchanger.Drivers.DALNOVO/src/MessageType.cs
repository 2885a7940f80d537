namespace Oblatia.Hes.Exchanger.Drivers.DALNOVO
{
  /// <summary>
  /// Command codes carried in a packet; ACK and NAK hold the ASCII control values 6 and 21.
  /// </summary>
  public enum MessageType
  {
    CMD_ACK = 6,
    CMD_NAK = 21, //Ошибка при выполнении 
    CMD_INFO = 33, //Получить информацию об устройстве
    CMD_LOGON = 34, //Авторизация в системе
    CMD_LOGOFF = 35, //Деавторизация в системе
    CMD_DAC_CONTROL = 36, //Управление конфигурацией ДАС
    CMD_DAC = 37, //Передача пакета ДАС
    CMD_RD_REG = 38, //Запрос регистров
    CMD_WR_REG = 39, //Запись регистров
    CMD_RD_STATE = 41, //Запрос состояния
    CMD_RD_JOURNAL = 42, //Запрос данных из журнала
    CMD_RD_POLL_COFIG = 44, //Запрос конфигурации драйвера
  }
}
