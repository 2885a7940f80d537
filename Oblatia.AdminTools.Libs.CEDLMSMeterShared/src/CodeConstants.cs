namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared
{
    /// <summary>
    /// Relation keys that tie parameters read together.
    /// </summary>
    internal static class CodeConstants
    {
        /// <summary>
        /// The mode, control state and contact state of one signal relay.
        /// </summary>
        public const string RelaySignalState = nameof(RelaySignalState);
    }
}
