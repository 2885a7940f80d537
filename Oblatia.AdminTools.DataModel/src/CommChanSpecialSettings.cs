/*
 * Holds one on/off option, Use7E1, among special communication-channel settings.
 */
namespace Oblatia.AdminTools.DataModel;

public class CommChanSpecialSettings
{
    public bool Use7E1 { get; set; }
}
