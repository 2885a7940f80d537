/*
 * Defines the shared frame logic for CCO commands. Subclasses set AFN, Fn, direction and role in
 * their constructors and override the address, payload and parsing hooks. BuildCommand assembles
 * the bytes in a fixed order: the R field, an optional 12-byte address field, AFN, the two Fn
 * bytes and the payload. GetFnComponents encodes Fn as a bit mask plus a block index, and
 * ComputeRespFnAndCheckDeny reverses that on a reply, turning a deny frame into a DenyResponse
 * before subclass parsing goes on. SequenceNumber must be set before building, since the R field
 * copies it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Constants;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Interfaces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Frames;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands
{
    /// <summary>
    /// Base class for CCO commands
    /// </summary>
    public abstract class CcoCommand
    {
        /// <summary>
        /// Set by each concrete command's constructor and read by BuildCommand and CreateRField.
        /// </summary>
        public byte AFN { get; protected set; }
        public ushort Fn { get; protected set; }
        public TransmissionDirection Direction { get; protected set; }
        public StationRole StationRole { get; protected set; }
        public CommunicationWay CommunicationWay { get; protected set; }
        /// <summary>
        /// Publicly settable so the caller can assign a sequence number per exchange; CreateRField
        /// copies it into the R field.
        /// </summary>
        public byte SequenceNumber { get; set; }
        
        /// <summary>
        /// When true, BuildCommand calls BuildAddressField and requires exactly 12 bytes; it also
        /// makes a downlink R field raise the communication module identification flag.
        /// </summary>
        protected virtual bool RequiresAddressField => false;

        protected virtual byte[] BuildAddressField() => null;

        /// <summary>
        /// Null means no payload; BuildCommand treats it as an empty array.
        /// </summary>
        protected virtual byte[] BuildPayload() => null;

        /// <summary>
        /// Builds full command (starting from after the length)
        /// </summary>
        public byte[] BuildCommand()
        {
            var crField = CreateRField().ToBytes();
            byte[] addressField = null;
            if (RequiresAddressField)
            {
                addressField = BuildAddressField();
                // A null or wrongly sized address field stops the build rather than producing a
                // frame whose later offsets would be shifted.
                if (addressField == null || addressField.Length != 12)
                    throw new InvalidOperationException(LocalizationHelper.Get("Error_AddressField"));
            }
           
            var (fieldPart, blockPart) = GetFnComponents();
            var payload = BuildPayload() ?? Array.Empty<byte>();

            var controlField = new List<byte>(6 + (addressField?.Length ?? 0) + 3 + payload.Length);
            controlField.AddRange(crField);
            
            if (addressField != null)
                controlField.AddRange(addressField);

            // AFN and then the two Fn bytes follow any address field; ComputeRespFnAndCheckDeny
            // expects this same layout when it reads a reply.
            controlField.Add(AFN);
            controlField.Add(fieldPart);
            controlField.Add(blockPart);

            if (payload.Length != 0)
                controlField.AddRange(payload);

            return controlField.ToArray();
        }


        protected virtual IRField CreateRField()
        {
            if (Direction == TransmissionDirection.Downlink)
            {
                // The module identification flag is raised when an address field is sent or when
                // the station acts as slave.
                return new DownlinkRField
                {
                    CommunicationModuleIdentification = RequiresAddressField || StationRole == StationRole.Slave,
                    MessageSequenceNumber = SequenceNumber
                };
            }
            else
            {
                return new UplinkRField
                {
                    MessageSequenceNumber = SequenceNumber
                };
            }

        }

        public (byte FieldPart, byte BlockPart) GetFnComponents()
        {
            // Fn is limited to 1..2040 so the block index (Fn - 1) / 8 fits in a byte, at most
            // 254.
            if (Fn < 1 || Fn > 2040)
                throw new ArgumentException(LocalizationHelper.Get("Error_FunctionCode"));

            byte blockIndex = (byte)((Fn - 1) / 8);           // 0-based byte index
            int bitIndex = (Fn - 1) % 8;                  // Bit position within byte

            byte fieldMask = (byte)(1 << bitIndex);              // 1 shl bitIndex

            // Example: Fn 104 gives 103 / 8 = block 12 and 103 % 8 = bit 7, so the result is
            // (0x80, 12); Fn 1 gives (0x01, 0).
            return (fieldMask, blockIndex);
        }

        /// <summary>
        /// Common denying logic for all commands
        /// </summary>
        protected DenyResponse ComputeRespFnAndCheckDeny(byte[] response, out int respFn)
        {
            if (response == null) throw new ArgumentNullException(nameof(response));

            if (response.Length < 6) throw new ArgumentException(LocalizationHelper.Get("Error_DeviceResponse"));

            // Bit 2 of the first byte (the same value as COMM_MODULE_ID_MASK) signals a 12-byte
            // address field after the 6-byte R field, moving the AFN and Fn bytes from offset 6 to
            // offset 18.
            int crFieldLength = (response[0] & 0b00000100) != 0 ? 18 : 6;

            if (response.Length <= crFieldLength + 2) throw new ArgumentException(LocalizationHelper.Get("Error_DeviceResponse"));

            byte controlWord = response[crFieldLength];
            byte fnPart = response[crFieldLength + 1];
            byte block = response[crFieldLength + 2];

            // Inverse of GetFnComponents: block 12 with mask 0x80 gives 12 * 8 + 7 + 1 = 104; only
            // the lowest set bit of the mask counts.
            respFn = block * 8 + BitOperations.TrailingZeroCount(fnPart) + 1;

            // A deny is recognised only when the byte before the Fn bytes is zero and Fn equals
            // FN_DENY; the status byte directly follows the Fn bytes.
            if (controlWord == 0 && respFn == ProtocolConstants.FN_DENY)
            {
                int statusIndex = crFieldLength + 3;

                if (response.Length <= statusIndex) throw new ArgumentException(LocalizationHelper.Get("Error_DeviceResponse"));

                byte errorValue = response[statusIndex];

                return new DenyResponse { ErrorStatus = (ErrorStatus)errorValue };
            }

            // Null tells the caller the reply is not a deny and normal parsing may continue;
            // respFn is set in both cases.
            return null;
        }

        public abstract object ParseResponse(byte[] response);

    }
}
