/*
 * Turns text responses from a GSM device into a GsmCtrlParserModel; the only property it parses
 * out is Mode. ParseResponce collapses whitespace and records each distinct normalised message in
 * the model's IncomingMessages. It then splits the message into tokens and reads the mode from the
 * first token containing "MODE:". Refresh replays the messages kept per phone number in
 * _NumbAndMessages, and Update replays the model's own recorded messages. Clear swaps in a fresh
 * model and can optionally keep the per-number store so the model can be rebuilt from it.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers
{
    public class GsmCtrlParser : IParser
    {
        public GsmCtrlParserModel Model { get; set; } = new GsmCtrlParserModel();

        private const string _DirectKey = "Direct";
        /// <summary>
        /// Messages keyed by phone number, where the "Direct" key stands for messages with no
        /// number and is replayed with a null number; this class only reads and clears it.
        /// </summary>
        public Dictionary<string, List<string>> _NumbAndMessages = new();

        public void Clear(bool clearInboundMessages = true)
        {
            // A new model drops both IncomingMessages and Mode at once; passing false keeps
            // _NumbAndMessages so a following Refresh can rebuild the model from it.
            Model = new GsmCtrlParserModel();

            if (clearInboundMessages)
            {
                _NumbAndMessages.Clear();
            }
        }


        public GsmCtrlParserModel GetModel()
        {
            return Model;
        }

        public ParserModelBase GetParserModel()
        {
            return Model;
        }

        public void Refresh()
        {
            foreach (var deviceMessages in _NumbAndMessages)
            {
                foreach (var message in deviceMessages.Value)
                {
                    if (deviceMessages.Key == _DirectKey)
                    {
                        ParseResponce(message, null, true);
                    }
                    else
                    {
                        ParseResponce(message, deviceMessages.Key, true);
                    }
                }
            }
        }

        public MessagingResult ParseResponce(string message, string phoneNumber, bool refresh = false)
        {
            // A message containing both "OK" and "ERROR" is neither recorded nor parsed, yet still
            // reports success.
            if (message.Contains("OK") && message.Contains("ERROR"))
            {
                return MessagingResult.Success(null);
            }

            var mr = MessagingResult.Success(null);
            // Whitespace runs become single spaces before splitting, so tokens are mostly
            // space-delimited: "+MODE:2\r\nOK" becomes "+MODE:2 OK" and yields "+MODE:2" and "OK".
            // With a space after the colon the token is just "+MODE:", which the pattern below
            // cannot match, so Mode keeps its previous value.
            message = RemoveSpace(message);
            var parsed = message.Split(StateSplitSeparator, StringSplitOptions.RemoveEmptyEntries).ToList();
            var container = Model;
            // The duplicate check matters for Update, which enumerates this same list while
            // calling back in here; re-adding a replayed message would change the list during
            // enumeration.
            if (!container.IncomingMessages.Contains(message))
            {
                container.IncomingMessages.Add(message);
            }
            var modeName = parsed.FirstOrDefault(x => CheckMode(x));
            if (!string.IsNullOrEmpty(modeName))
            {
                ParseMode(ref container, modeName);
            }

            return mr;
        }

        public void Update()
        {
            foreach (var message in Model.IncomingMessages)
            {
                ParseResponce(message, null, false);
            }
        }

        private string RemoveSpace(string resp)
        {
            return Regex.Replace(resp, @"\s+", " ").Trim();
        }



        #region Wrok with state.
        private bool CheckMode(string message)
        {
            bool result = true;

            if (!message.Contains("MODE:"))
            {
                result = false;
            }

            return result;
        }

        private void ParseMode(ref GsmCtrlParserModel container, string text)
        {
            // Lazily captures the rest of the token after the colon, so "+MODE:2" gives "2". The
            // match is not anchored at the start, so "x+MODE:2" also matches. "MODE:2" without the
            // plus passes CheckMode but fails here and leaves Mode unchanged.
            const string pattern = @"\+MODE:(.+?)$";
            var match = Regex.Match(text, pattern);

            if (match.Success)
            {
                container.Mode = match.Groups[1].Value;
            }
        }

        private string[] StateSplitSeparator = new[] { "\r\n", " ", "  ", "\n\n", "\n\r", "\r\r" };

        #endregion
    }
}
