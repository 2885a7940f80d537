namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    /// <summary>
    /// Bits of the legacy working-mode byte (header 34).
    /// </summary>
    [Flags]
    public enum GsmRBit : byte
    {
        ClientDALNOVO = 0x01,
        Server = 0x02,
        Client = 0x04,
        NIDD = 0x08
    }
}
