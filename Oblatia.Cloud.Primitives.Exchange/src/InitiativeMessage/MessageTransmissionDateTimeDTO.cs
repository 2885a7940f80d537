namespace Oblatia.Cloud.Primitives.Exchange.InitiativeMessage
{
    /// <summary>
    /// Дата и время с которой даётся разрешение на передачу инициативных сообщений.
    /// </summary>
    public record MessageTransmissionDateTimeDTO
    (
        /// <summary>
        /// Дата и время начала интервала.
        /// </summary>
        MessageTransmissionDateTime Start,

        /// <summary>
        /// Дата и время окончания интервала.
        /// </summary>
        MessageTransmissionDateTime End
    );
}
