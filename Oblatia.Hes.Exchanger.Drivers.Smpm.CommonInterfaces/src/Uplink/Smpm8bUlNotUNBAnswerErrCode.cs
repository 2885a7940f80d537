namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink
{
    /// <summary>
    /// Order and values must match the codes the device sends back.
    /// </summary>
    public enum Smpm8bUlNotUNBAnswerErrCode
    {
        SmpmStatusOk    = 0,                // Подтверждение, нет ошибок.
        SmpmStatusErr   = 1,                // Ошибка.
        SmpmBufIsFill   = 2,                // Очередь ДЛ-сообщений уже заполнена.
        SmpmWrongId     = 3,                // Неверный идентификатор ДЛ-сообщений.
        SmpmWrondSett   = 4,                // Неверный код параметра.
        SmpmNoAccess    = 5,                // Функция запрещена.
        ERR_COM_UL_NOT_UNB_GENERAL = SmpmStatusErr,
        ERR_COM_UL_NOT_UNB_BUF_OVERFLOW = SmpmBufIsFill,
        ERR_COM_UL_NOT_UNB_UNKNOWN_CMD = SmpmWrongId,
    }
}
