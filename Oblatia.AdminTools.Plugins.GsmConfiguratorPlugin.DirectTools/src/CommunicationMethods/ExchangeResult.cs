/*
 * Carries the outcome of one serial exchange: a success flag, error text, a single read byte and
 * the gathered text.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.CommunicationMethods;

public class ExchangeResult
{
    public bool Result { get; set; }
    public byte ReadedByte { get; set; }
    public string Error { get; set; } = "";
    public string GetString { get; set; } = "";
    public string Baud { get; set; } = "";
    public string CeType { get; set; } = "";
}
