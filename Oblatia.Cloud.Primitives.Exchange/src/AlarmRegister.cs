namespace Oblatia.Cloud.Primitives.Exchange
{
    /// <summary>
    /// Группировки предупреждений
    /// </summary>
    /// <param name="Flags">Битовая маска группировки</param>
    /// <param name="Alarms">Предупреждения, содержащиеся в группе (порядок соответствует порядку битов в маске)</param>
    public record AlarmRegister(UInt32 Flags, IReadOnlyCollection<string> Alarms);
}
