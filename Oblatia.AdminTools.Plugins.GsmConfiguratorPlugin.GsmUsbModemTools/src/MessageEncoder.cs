/*
 * Turns decoded SMS messages into readable text built from localized resource labels. The list
 * overload makes one string per message from its index, storage and status, followed by PDU
 * details. The builder overload appends only one message's details to a caller's builder.
 * StatusToString supplies the status label, and GetMessageDetaile picks a layout by PDU type.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.GsmCommunication;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.PduConverter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.MainCommunicationMethods
{
    /// <summary>
    /// Класс, отвечающий за кодирование SMS-сообщений.
    /// </summary>
    public static class MessageEncoder
    {
        /// <summary>
        /// Separator written at the end of each known PDU's details and again after each message in
        /// the builder overload.
        /// </summary>
        private const string SMS_TEXT_LINE = "-------------------------------------------------------------------";
        /// <summary>
        /// Maps a status to its resource label. Any unlisted value falls to the default branch,
        /// which appends the enum value's own name in parentheses so it stays identifiable.
        /// </summary>
        private static string StatusToString(PhoneMessageStatus status)
        {
            string res;
            switch (status)
            {

                case PhoneMessageStatus.All:
                    res = Resources.Everything;
                    break;
                case PhoneMessageStatus.ReceivedRead:
                    res = Resources.Read;
                    break;
                case PhoneMessageStatus.ReceivedUnread:
                    res = Resources.Unread;
                    break;
                case PhoneMessageStatus.StoredSent:
                    res = Resources.SentBy;
                    break;
                case PhoneMessageStatus.StoredUnsent:
                    res = Resources.NotSent;
                    break;
                default:
                    res = Resources.Undefined + " (" + status.ToString() + ")";
                    break;
            }
            return res;
        }

        /// <summary>
        /// Returns one string per message, each holding index, storage and status lines and then
        /// the PDU details. An empty array yields an empty list, and a null array throws when
        /// Length is read.
        /// </summary>
        public static List<string> MessagesToText(DecodedShortMessage[] messages)
        {
            var res = new List<string>();
            var str = new StringBuilder();
            str.AppendLine($"{Resources.LngMessageCount}: {messages.Length}");
            str.AppendLine(SMS_TEXT_LINE);
            foreach (var message in messages)
            {
                str.Clear();
                str.AppendLine($"{Resources.Lng_IndexFormat}: {message.Index}");
                str.AppendLine($"{Resources.Lng_SavedInFormat}: {message.Storage}");
                str.AppendLine($"{Resources.Lng_MessageStatusFormat}: {StatusToString(message.Status)}");
                str.Append(GetMessageDetaile(message.Data));
                res.Add(str.ToString());
            }
            return res;
        }

        /// <summary>
        /// Appends one message's PDU details and then a separator to the caller's builder, with no
        /// index, storage or status lines. The ref parameter is never reassigned, so the caller's
        /// own builder is the one extended.
        /// </summary>
        public static void MessagesToText(DecodedShortMessage message, ref StringBuilder str)
        {
            str.Append(GetMessageDetaile(message.Data));
            str.AppendLine(SMS_TEXT_LINE);
        }

        /// <summary>
        /// Возвращает текстовое представление SMS-сообщения указанного типа.
        /// </summary>
        private static string GetMessageDetaile(SmsPdu pdu)
        {
            // Tests the PDU type in turn: submitted, delivered, then status report. Any other type
            // gets one line with its runtime type name. A null PDU fails every type test and
            // throws at GetType.
            var str = new StringBuilder();
            if (pdu is SmsSubmitPdu)
            {
                var p = ((SmsSubmitPdu)pdu);

                str.AppendLine(Resources.Lng_OutgoingMessage);
                str.AppendLine($"{Resources.Lng_Recipient}: {p.DestinationAddress}");
                str.AppendLine($"{Resources.Lng_MessageText}:");
                var sRes = new StringBuilder();
                // Outgoing user data is shown as raw uppercase hex, two digits per byte, not as
                // decoded text: bytes 0x48 and 0x69 print as 4869.
                foreach (var b in p.UserData)
                {
                    sRes.Append(b.ToString("X2"));
                }
                str.AppendLine(sRes.ToString());
                str.AppendLine(SMS_TEXT_LINE);

            }
            else if (pdu is SmsDeliverPdu)
            {
                var p = ((SmsDeliverPdu)pdu);

                str.AppendLine(Resources.Lng_Incoming);
                str.AppendLine($"{Resources.Lng_Sender}: {p.OriginatingAddress}");
                str.AppendLine($"{Resources.Lng_DepartureDate}: {p.SCTimestamp}");
                str.AppendLine(Resources.Lng_MessageText);
                // Incoming messages show the already decoded text instead of hex.
                str.AppendLine(p.UserDataText);
                str.AppendLine(SMS_TEXT_LINE);

            }
            else if (pdu is SmsStatusReportPdu)
            {
                var p = ((SmsStatusReportPdu)pdu);

                str.AppendLine(Resources.Lng_StatusMain);
                str.AppendLine($"{Resources.Lng_Recipient}: {p.RecipientAddress}");
                str.AppendLine($"{Resources.Lng_Status}: {p.Status}");
                str.AppendLine($"{Resources.Lng_Timestamp}: {p.DischargeTime}");
                str.AppendLine($"{Resources.Lng_MessageRef}: {p.MessageReference}");
                str.AppendLine(SMS_TEXT_LINE);
            }
            else
            {
                str.AppendLine($"{Resources.Lng_UnknownMessageType}: {pdu.GetType()}");
            }

            return str.ToString();
        }
    }
}
