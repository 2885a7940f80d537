namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.OnOff;
/// <summary>
/// This enum has no JsonConverter attribute, so it serializes as a number unless the serializer
/// options add a converter.
/// </summary>
public enum OnOffEventType : int
{
    On = 0,
    Off = 1,
    /// <summary>
    /// "In order to update the information about working time, off and on events should be generated once a day".
    /// 
    /// перевод по смыслу:
    /// "Чтобы обновлять информацию о времени работы, события включения и выключения должны генерироваться один раз в день".
    /// </summary>
    Update = 2
}
