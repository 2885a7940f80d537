/*
 * Declares the direct messaging contract: open, close, check whether open, and send a list of
 * messages, plus an event raised for each answered message. DirectMessaging implements it over a
 * serial interface.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.CommunicationMethods
{
    public abstract class DirectMessagingBase
    {
        #region Event

        public abstract event DirectMessaging.OnceSendMessage? OnOnceSendMessage;

        #endregion Event
        public abstract Task<MessagingResult> Close(CancellationToken token);
        public abstract bool IsOpen();
        public abstract Task<MessagingResult> Open(CancellationToken token);
        public abstract Task<MessagingResult> Send(List<string> sendMessage, int ModulePlatform, CancellationToken token, string phoneNumber);
    }
}
