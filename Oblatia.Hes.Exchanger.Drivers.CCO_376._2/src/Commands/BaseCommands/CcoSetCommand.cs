/*
 * Parses the reply to any set command as either a confirm or a deny, so subclasses only supply the
 * request side; ParseResponse is sealed to keep this shared.
 */
using System;
using System.Numerics;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Constants;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Frames;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands
{
    /// <summary>
    /// Base class for set commands mentioned in specification
    /// </summary>
    public abstract class CcoSetCommand : CcoCommand
    {
        /// <summary>
        /// Confirm responce common parsing
        /// </summary>
        public sealed override object ParseResponse(byte[] response)
        {
            if (response == null) throw new ArgumentNullException(nameof(response));

            if (response.Length < 9) throw new ArgumentException(LocalizationHelper.Get("Error_DeviceResponse"));

            // Reads Fn from the fixed offsets 7 and 8, the layout of a reply with a 6-byte R
            // field, AFN at offset 6 and no address field.
            byte respFnPart = response[7];
            byte respBlockPart = response[8];

            int respFn = respBlockPart * 8 + BitOperations.TrailingZeroCount(respFnPart) + 1;

            switch (respFn)
            {
                case ProtocolConstants.FN_CONFIRM:
                    // For a confirm, the wait time is a 16-bit value at offset 13, read with
                    // BitConverter in host byte order.
                    ushort waitTime = BitConverter.ToUInt16(response, 13);
                    return new ConfirmResponse { WaitTimeSeconds = waitTime };

                case ProtocolConstants.FN_DENY:
                    // For a deny, the status byte sits right after the two Fn bytes.
                    byte errorStatus = response[9];
                    return new DenyResponse { ErrorStatus = (ErrorStatus)errorStatus };

                default:
                    // Any other Fn is reported with its number appended to the message.
                    throw new InvalidOperationException(LocalizationHelper.Get("Error_ResponseFn") + $" {respFn}");
            }
        }
    }
}
