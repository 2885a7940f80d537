/*
 * Contract for parsers that turn a message text and its phone number into a MessagingResult and
 * expose their model.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using Newtonsoft.Json;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers
{
    public interface IParser
    {
        MessagingResult ParseResponce(string message, string phoneNumber, bool refresh = false);
        ParserModelBase GetParserModel();
    }
}
