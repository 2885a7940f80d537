namespace Oblatia.Cloud.Primitives.Exchange
{
    /// <summary>
    /// Словарь проблемных модулей
    /// </summary>
    /// <param name="MeasuringModuleStateInfo">Ключ – символьное наименование модуля, значение – инфа по проблеме</param>
    /// <param name="NetworkSinchronizationState">Состояние подключения пилотного сигнала ко всем трем фазам</param>
    public record HighVoltageDeviceStateDTO(Dictionary<MeasuringModule, MeasuringModuleStateDescription> MeasuringModuleStateInfo, NetworkSinchronization NetworkSinchronizationState);
}
