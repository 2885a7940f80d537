namespace Oblatia.Cloud.Primitives.Exchange.Interfaces
{
    /// <summary>
    /// Описывает состояния прав на запись на определённом порте передачи данных.
    /// </summary>
    /// <seealso cref="Port"/>
    public record BlockWritingWithoutPressingDstpButtonForInterfaceDTO
    ( 
        /// <summary>
        /// Порт передачи данных.
        /// </summary>
        Port Port,

        /// <summary>
        /// Состояние прав: запрещено/разрешено.
        /// </summary>
        /// <remarks>
        /// Запись по соответствующему интерфейсу связи разрешена без нажатия кнопки "ДСТП" на лицевой части прибора учёта
        /// </remarks>
        /// <remarks>
        /// Запись по соответсвующему интерфейсу связи запрещена без нажатия кнопки "ДСТП" на лицевой части прибора учёта
        /// </remarks>
        bool Permission
    );
}
