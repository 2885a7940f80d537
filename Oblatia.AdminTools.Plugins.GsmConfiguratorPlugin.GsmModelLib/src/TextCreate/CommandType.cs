namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.TextCreate
{
    /// <summary>
    /// Команды для конфигурирования GSM-модема
    /// </summary>
    public enum CommandType
    {
        /// <summary>
        /// ■ Запрос состояния GSM устройства
        /// </summary>
        /// <returns>
        /// Ответный текст: 7,89,7,33,0,0,33,0
        /// </returns>
        RequestState,

        /// <summary>
        /// ■ Чтение настроек:  только для GSM 900 МГц
        /// </summary>
        /// <returns>
        /// Ответный текст: 2,0   0,0
        /// </returns>
        ReadSettings,

        /// <summary>
        /// Запрос номера подсети UDP/TCP канала обмена данными в GSM сети:
        /// </summary>
        /// <returns>
        /// Ответный текст: 1
        /// </returns>
        RequestMcval,

        /// <summary>
        /// Запрос IMEI модема
        /// </summary>
        RequestImei,

        /// <summary>
        /// Запрос IMEI модема через AT
        /// </summary>
        RequestImeiAT,

        /// <summary>
        /// Запрос IP адреса модема
        /// </summary>
        RequestIP,

        /// <summary>
        /// Запрос IPv6 адреса модема
        /// </summary>
        /// <returns>
        /// Ответный текст: OK^DAGPS:   "33.9616","126.9523","9en1"^DAGPS:    "35.7129","-139.7971","9gm8"^DAGPS:    "35.3937","139.4459","9gmn"^DAGPS:    "29.3789","47.9553","9sjz"^DAGPS:    "43.6583","139.4459","ujjg"
        /// </returns>
        RequestIPv6,

        /// <summary>
        /// Запрос ICCID (Integrated Circuit Card Identifier) SIM-карты
        /// </summary>
        RequestICCID,

        /// <summary>
        /// Переключение режима работы антенн: внутренняя встроенная антенна, внешняя подключаемая по кабелю антенна SMA.
        /// ВНИМАНИЕ!!! Данная команда предусмотрена только для GSM 900 МГц
        /// </summary>
        /// <returns>
        /// Ответный текст: _  _  _  _  _
        /// </returns>
        ChangeAntennaToInner,

        /// <summary>
        /// Переключение режима работы антенн: внутренняя встроенная антенна, внешняя подключаемая по кабелю антенна SMA.
        /// ВНИМАНИЕ!!! Данная команда предусмотрена только для GSM 900 МГц
        /// </summary>
        /// <returns>
        /// Ответный текст: _  _  _  _  _
        /// </returns>
        ChangeAntennaToOuter

    }
}
