/*
 * Builds outcome objects for a message exchange. Each static factory sets Result to one Results
 * value and fills only the fields that outcome uses, so callers check Result before reading
 * Message, RecivedMessage or RecivedMessageByte. Text replies go in RecivedMessage and raw byte
 * replies in RecivedMessageByte, and no factory sets both lists.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil
{
    public class MessagingResult
    {
        public Results Result { get; set; }
        public string Message { get; set; }
        public List<string> RecivedMessage { get; set; }
        public List<byte[]> RecivedMessageByte { get; set; }

        /// <summary>
        /// The priority makes a call with a bare null argument pick this overload over the
        /// byte-list and string ones, giving a success whose RecivedMessage is null.
        /// </summary>
        [OverloadResolutionPriority(1)]
        public static MessagingResult Success(List<string> list = null)
        {
            return new MessagingResult { RecivedMessage = list, Result = Results.Success };
        }
        public static MessagingResult Success(List<byte[]> list)
        {
            return new MessagingResult { RecivedMessageByte = list, Result = Results.Success };
        }
        public static MessagingResult Success(string message )
        {
            // A single string reply is wrapped in a one-item list, so readers of RecivedMessage
            // never handle a plain string.
            return new MessagingResult { RecivedMessage = new List<string> { message }, Result = Results.Success };
        }
        public static MessagingResult Error(string message)
        {
            return new MessagingResult { Message = message, Result = Results.Falture };
        }
        public static MessagingResult Error(string message, List<string> list)
        {
            return new MessagingResult { Message = message,RecivedMessage = list , Result = Results.Falture };
        }
        public static MessagingResult WrongModule(string module)
        {
            // The module goes into Message, and RecivedMessage is an empty list rather than null.
            return new MessagingResult { Message = module, Result = Results.WrongModule, RecivedMessage = new List<string>() };
        }

        /// <summary>
        /// UserStop and NotEnd set only Result, leaving Message and both lists null.
        /// </summary>
        public static MessagingResult UserStop()
        {
            return new MessagingResult { Result = Results.UserStop };
        }
        public static MessagingResult NotEnd()
        {
            return new MessagingResult { Result = Results.ThisIsNotEnd };
        }
    }
}
