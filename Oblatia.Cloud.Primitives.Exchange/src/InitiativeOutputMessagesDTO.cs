namespace Oblatia.Cloud.Primitives.Exchange
{
    /// <summary>
    /// Сообщения, которые должно вывести устройство в инициативном порядке
    /// </summary>
    /// <param name="Messages">Сообщения</param>
    public record InitiativeOutputMessagesDTO(InitiativeOutputCurrentState[] Messages);
}
