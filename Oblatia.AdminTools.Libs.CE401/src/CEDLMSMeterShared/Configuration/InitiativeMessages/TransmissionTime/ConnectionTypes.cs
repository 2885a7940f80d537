namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionTime
{
    /// <summary>
    /// Implicit ordinals: PublicClient is 0, Reader 1, Configurator 2 and Initiative 3. New members
    /// must go at the end to keep existing values.
    /// </summary>
    internal enum ConnectionTypes
    {
        /// <summary>
        /// Публичный
        /// </summary>
        PublicClient,
        /// <summary>
        /// Считывающий
        /// </summary>
        Reader,
        /// <summary>
        /// Конфигуратор
        /// </summary>
        Configurator,
        /// <summary>
        /// Инициативный
        /// </summary>
        Initiative
    }
}
