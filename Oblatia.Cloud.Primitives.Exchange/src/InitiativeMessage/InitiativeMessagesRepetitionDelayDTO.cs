namespace Oblatia.Cloud.Primitives.Exchange.InitiativeMessage
{
    /// <summary>
    /// Описывает интервал, в течении которого повторяется инициативное сообщение.
    /// </summary>
    /// <remarks>
    /// В течение этого интервала времени однотипное сообщение не повторяется.
    /// </remarks>
    public record InitiativeMessagesRepetitionDelayDTO
    (
        /// <summary>
        /// Максимальное время .
        /// </summary>
        ushort Max,

        /// <summary>
        /// Минимальное время
        /// </summary>
        ushort Min,

        /// <summary>
        /// Множитель
        /// </summary>
        ushort Exponenta
    );
}
