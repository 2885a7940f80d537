namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    /// <summary>
    /// Команды для конфигурирования GSM-модема
    /// </summary>
    public enum Commands
    {
        /// <summary>
        /// ■ Запрос состояния GSM устройства
        /// </summary>
        /// <returns>
        /// Ответный JSON: AT^HCSQ?
        /// </returns>
        RequestState = 1,

        /// <summary>
        /// ■ Чтение настроек:  только для GSM 900 МГц
        /// </summary>
        /// <returns>
        /// Ответный JSON: AT^NWSCANMODE?;AT^NWSCANSEQ?
        /// </returns>
        ReadSetting = 5,

        /// <summary>
        /// Запрос номера подсети UDP/TCP канала обмена данными в GSM сети:
        /// </summary>
        /// <returns>
        /// Ответный JSON: AT^MOBCFG=“CLCKMC”?
        /// </returns>
        RequestMcval = 11,

        /// <summary>
        /// Запрос IMEI модема
        /// </summary>
        /// <returns>
        /// Ответный JSON: AT^CGSN или AT^HSUACT;AT^CGSN
        /// </returns>
        RequestImei = 9,

        /// <summary>
        /// Запрос IP адреса модема
        /// </summary>
        /// <returns>
        /// Ответный JSON: AT+CGCONTRDP=1
        /// </returns>
        RequestIP = 10,

        /// <summary>
        /// Запрос IPv6 адреса модема
        /// </summary>
        /// <returns>
        /// Ответный JSON: AT^DAGPS=33.9616,126.9523,0;AT^DAGPS=35.7129,-139.7971,0;AT^DAGPS=35.3937,139.4459,0;AT^DAGPS=29.3789,47.9553,0;AT^DAGPS=43.6583,139.4459,0
        /// </returns>
        RequestIPv6 = 12,

        /// <summary>
        /// Запрос ICCID (Integrated Circuit Card Identifier) SIM-карты
        /// </summary>
        /// <returns>
        /// Ответный JSON: AT^ICCID?
        /// </returns>
        RequestIccid = 6,

        /// <summary>
        /// Переключение режима работы антенн: внутренняя встроенная антенна, внешняя подключаемая по кабелю антенна SMA.
        /// ВНИМАНИЕ!!! Данная команда предусмотрена только для GSM 900 МГц
        /// </summary>
        /// <returns>
        /// Ответный JSON: AT^ANTSEL=0       AT^ANTSEL=1
        /// </returns>
        AntennaChange = 13
    }
}
