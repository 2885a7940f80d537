namespace Oblatia.Cloud.Primitives.Exchange
{
    /// <summary>
    /// Настройки учета электроэнергии устройства
    /// </summary>
    /// <param name="EnergyDirection">Число подключаемых польз-ми к устройству напр-й учета электроэнергии</param>
    /// <param name="UsingTransformationKoefficients">Учет коэффициентов трансформации устройства</param>
    public record EnergyAccountingSettingsDTO(EnergySettingsDirectionNumber EnergyDirection, Boolean UsingTransformationKoefficients);
}
