/*
 * Runs a firmware image transfer on a DLMS meter, using states and methods looked up by symbolic
 * name in the device map. CheckVersion decides whether an upgrade may start.
 * ImageTransferInitialization then resumes from the device's first untransferred block, or starts
 * a fresh transfer and returns zero. Blocks are cut from the firmware bytes and sent one by one,
 * and ReadNotTransferredBlocks finds the gaps from the device's status string. ImageTransferApply
 * verifies and then activates, polling the transfer status each time with a newly started session.
 */
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Cloud.Primitives.Flasher;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DeviceCommon;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using Gurux.DLMS.Objects.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm
    {
        /// <summary>
        /// Resolves the name through the map and invokes the method with the object's logical name,
        /// index, class and data type. An unknown name throws NotSupportedException instead of
        /// returning false.
        /// </summary>
        public async Task<bool> Method(string methodName, object args, CancellationToken token = default)
        {
            if (!_mapPocess.GetDlmsBySymbolObject(methodName, out var symbolObject))
                throw new NotSupportedException($"Method {methodName} not supported");

            var objectLink = symbolObject.DlmsObjectInfo;
            return await _dlms.DlmsMethod(objectLink.LogicalName, objectLink.Index, objectLink.ObjectClass, args, objectLink.DataType);
        }

        /// <summary>
        /// Reads six states one after another as strings and converts them. The activate info must
        /// be a JSON array, and the status text must parse as an ImageTransferStatus name or
        /// number, or Enum.Parse throws.
        /// </summary>
        public async Task<GXDLMSImageTransfer> ReadImageTransfer(CancellationToken token)
        {
            var blockSize = await ReadState("ST_IT_BLOCK_SIZE", token);
            var blockStatus = await ReadState("ST_IT_TRANSFERRED_BLOCK_STATUS", token);
            var firstNotTransferredBlock = await ReadState("ST_IT_FIRST_NOT_TRANSFERRED_BLOCK_NUMBER", token);
            var isTransferEnabled = await ReadState("ST_IT_TRANSFER_ENABLED", token);
            var transferStatus = await ReadState("ST_IT_TRANSFER_STATUS", token);
            var activateInfo = await ReadState("ST_IT_ACTIVATE_INFO", token);

            return new GXDLMSImageTransfer
            {
                ImageBlockSize = Convert.ToUInt32(blockSize),
                ImageTransferredBlocksStatus = blockStatus,
                ImageFirstNotTransferredBlockNumber = Convert.ToInt64(firstNotTransferredBlock),
                ImageTransferEnabled = Convert.ToBoolean(isTransferEnabled),
                ImageTransferStatus = Enum.Parse<ImageTransferStatus>(transferStatus),
                ImageActivateInfo = JsonSerializer.Deserialize<GXDLMSImageActivateInfo[]>(activateInfo)
            };

        }

        /// <summary>
        /// Compares every section except the last two, so 1.2.3.4.5.6 equals 1.2.3.4.9.9.
        /// SplitVersion ensures at least five sections, so each slice keeps at least three.
        /// </summary>
        public virtual bool IsEqualVersion(string left, string right)
        {
            var leftSections = SplitVersion(left);
            var rightSections = SplitVersion(right);

            return leftSections[..^2].SequenceEqual(rightSections[..^2]);
        }

        protected static string[] SplitVersion(string version)
        {
            // Empty sections are dropped, so "1..2.3.4.5" still counts as five sections.
            var versionComponents = version.Split('.', StringSplitOptions.RemoveEmptyEntries);

            // Requiring five sections also makes the indexes 0 to 3 used in CheckVersion valid.
            if (versionComponents.Length < 5)
                throw new ArgumentException("Invalid version");

            return versionComponents;
        }

        /// <summary>
        /// The checks run in order. Sections 2 and 3 must match, or the result is
        /// DeviceVersionError. Equal versions, ignoring the last two sections, give
        /// SameVersionError. If AllowedFromVersion is set, its sections 0 and 1 must match the
        /// device's. Example: device 1.0.7.2.0.0 and firmware 1.1.7.2.0.0 match in sections 2 and 3
        /// and differ in section 1, so with no AllowedFromVersion the result is NoneError. The
        /// result is computed synchronously and wrapped in a completed task.
        /// </summary>
        public virtual Task<ErrorType> CheckVersion(string deviceVersion, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default)
        {
            var leftSections = SplitVersion(deviceVersion);
            var rightSections = SplitVersion(firmwareContainer.FirmwareVersion);

            if (rightSections[2] != leftSections[2] || rightSections[3] != leftSections[3])
                return Task.FromResult(ErrorType.DeviceVersionError);

            if (IsEqualVersion(deviceVersion, firmwareContainer.FirmwareVersion))
                return Task.FromResult(ErrorType.SameVersionError);

            if (firmwareContainer.AllowedFromVersion != null)
            {
                var allowedFromVersionSection = SplitVersion(firmwareContainer.AllowedFromVersion);
                if (allowedFromVersionSection[0] != leftSections[0] || allowedFromVersionSection[1] != leftSections[1])
                    return Task.FromResult(ErrorType.DeviceVersionError);
            }

            return Task.FromResult(ErrorType.NoneError);
        }

        public virtual async Task<bool> ImageTransferInitiate(byte[] identifier, long imageSize, CancellationToken token = default)
        {
            // Hand-encodes the initiate argument as a DLMS structure of two items: an octet string
            // identifier and a uint32 image size.
            GXByteBuffer buff = new GXByteBuffer();
            buff.SetUInt8((byte)DataType.Structure);
            buff.SetUInt8(2);
            buff.SetUInt8((byte)DataType.OctetString);
            // The length is written as one byte, so the identifier must be at most 255 bytes long.
            buff.SetUInt8((byte)identifier.Length);
            buff.Set(identifier);
            buff.SetUInt8((byte)DataType.UInt32);
            // The size is cast to uint, so it must fit in 32 bits.
            buff.SetUInt32((uint)imageSize);

            return await Method("METHOD_IT_TRANSFER_INITIATE", buff.Array(), token);
        }

        public virtual async Task ImageTransferClearDevice(string deviceVersion, CancellationToken cancellationToken = default)
        {
            // Keeps only sections 2 and 3 of the device version and zeroes the rest. For example,
            // 1.4.7.2.0.0 becomes 0.0.7.2.0.0, which is then initiated with size 0. The version
            // needs at least four sections, or indexing throws.
            var versionComponents = deviceVersion.Split('.', StringSplitOptions.RemoveEmptyEntries);
            var newVersion = $"0.0.{versionComponents[2]}.{versionComponents[3]}.0.0";
            byte[] identifier = Encoding.ASCII.GetBytes(newVersion);
            await ImageTransferInitiate(identifier, 0, cancellationToken);
        }

        public virtual async Task<uint> ImageTransferInitialization(uint blockSize, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default)
        {
            // bool.Parse throws unless the state reads True or False. A disabled transfer stops
            // here, before anything is written.
            var transferEnabled = bool.Parse(await ReadState("ST_IT_TRANSFER_ENABLED", cancellationToken));
            if (!transferEnabled)
                throw new NotSupportedException("Image transfer not allowed");

            var transferStatusRaw = await ReadState("ST_IT_TRANSFER_STATUS", cancellationToken);
            var transferStatus = Enum.Parse<ImageTransferStatus>(transferStatusRaw);

            var actualBlockSize = uint.Parse(await ReadState("ST_IT_BLOCK_SIZE", cancellationToken));
            // The block size is written only when the device's value differs from the requested
            // one.
            if (actualBlockSize != blockSize)
                await WriteState("ST_IT_BLOCK_SIZE", blockSize, cancellationToken);

            // Here the activate info is read as a decoded DLMS object, not as the JSON text used
            // in ReadImageTransfer and ActivateImage.
            GXDLMSImageActivateInfo[] activateInfo = (GXDLMSImageActivateInfo[])await ReadStateDlms("ST_IT_ACTIVATE_INFO", cancellationToken);
            // The identifier is the firmware version with ".0.0" appended. For example, firmware
            // "1.2.3.4.5" gives "1.2.3.4.5.0.0".
            var deviceVersion = $"{firmwareContainer.FirmwareVersion}.0.0";
            byte[] identifier = Encoding.ASCII.GetBytes(deviceVersion);
            int firmwareSize = firmwareContainer.FirmwareBytesMemory.Length;
            // A resume needs an entry with the same identifier bytes and exactly the firmware's
            // byte length.
            var exist = activateInfo.Any(a => a.Identification.SequenceEqual(identifier) && a.Size == firmwareSize);

            if (exist)
            {
                _runtime.LogInfo("Activate info: " + string.Join('|', activateInfo.Select(a => $"{Encoding.ASCII.GetString(a.Identification)} : {a.Size}")));
                var firstNotTransferredBlock = uint.Parse(await ReadState("ST_IT_FIRST_NOT_TRANSFERRED_BLOCK_NUMBER", cancellationToken));

                _runtime.LogInfo($"First unsend block: {firstNotTransferredBlock}");

                // Only the initiated and verification-successful statuses allow a resume. Any
                // other status falls through to a fresh initiate.
                switch (transferStatus)
                {
                    case ImageTransferStatus.ImageTransferInitiated:
                    case ImageTransferStatus.ImageVerificationSuccessful:
                        return firstNotTransferredBlock;
                }
            }

            // Reached when nothing matches or the status forbids a resume. Returning 0 tells the
            // caller to send from the first block.
            await ImageTransferInitiate(identifier, firmwareSize, cancellationToken);

            return 0;
        }

        /// <summary>
        /// Returns an empty set when the device's first untransferred number is already at least
        /// blockCount. Otherwise the index of each '0' character in the status string counts as
        /// missing. For example, "1101" with blockCount 4 gives {2}. A null, empty or whitespace
        /// status throws.
        /// </summary>
        public virtual async Task<ISet<uint>> ReadNotTransferredBlocks(long blockCount, CancellationToken cancellationToken = default)
        {
            var missedBlocks = new HashSet<uint>();

            var firstNotTransferredRaw = await ReadState("ST_IT_FIRST_NOT_TRANSFERRED_BLOCK_NUMBER", cancellationToken);
            var firstNotTransferred = uint.Parse(firstNotTransferredRaw);
            if (firstNotTransferred < blockCount)
            {
                var missingBlocksState = await ReadState("ST_IT_TRANSFERRED_BLOCK_STATUS", cancellationToken);
                ArgumentException.ThrowIfNullOrWhiteSpace(missingBlocksState, nameof(missingBlocksState));

                for (var i = 0; i < missingBlocksState.Length; i++)
                {
                    if (missingBlocksState[i] == '0')
                        missedBlocks.Add((uint)i);
                }

                // A status string shorter than the image cannot cover the tail. Every uncovered
                // block is added here. For example, with blockCount 10
                // and length 8, blocks 8 and 9 are both added.
                for (var i = missingBlocksState.Length; i < blockCount; i++)
                    missedBlocks.Add((uint)i);
            }

            _runtime.LogInfo($"Missed block count: {missedBlocks.Count}");
            return missedBlocks;
        }

        /// <summary>
        /// Block n covers bytes from n*blockSize up to the next boundary, clipped to the end of the
        /// image. For example, with a 1000-byte image and block size 256, block 3 is bytes 768 to
        /// 999, which is 232 bytes. The offsets are multiplied as uint and then cast to int, so
        /// they must stay within int range.
        /// </summary>
        private static ReadOnlyMemory<byte> GetBlock(FirmwareContainer firmware, uint blockSize, uint blockNum)
        {
            var blockStart = (int)(blockNum * blockSize);
            var blockEnd = (int)(blockStart + blockSize);

            if (blockEnd > firmware.FirmwareBytesMemory.Length)
                blockEnd = firmware.FirmwareBytesMemory.Length;

            return firmware.FirmwareBytesMemory.Slice(blockStart, blockEnd - blockStart);
        }

        public virtual async Task<uint> ImageTransferSendBlock(uint blockNum, uint blockSize, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default)
        {
            var block = GetBlock(firmwareContainer, blockSize, blockNum);
            _runtime.LogDebug($"BLOCK_SIZE: {block.Length}");

            // The argument is a two-item structure of the block number and a copy of the block's
            // bytes. The Method result is not checked, and the given block number is returned.
            var data = new GXStructure
            {
                blockNum,
                block.ToArray()
            };

            await Method("METHOD_IT_BLOCK_TRANSFER", data, cancellationToken);

            return blockNum;
        }

        public async Task<bool> ImageTransferVerifyImage(CancellationToken cancellationToken = default)
            => await Method("METHOD_IT_IMAGE_VERIFY", 0, cancellationToken);

        public virtual async Task<ImageTransferStatus> ImageTransferReadActivationStatus(CancellationToken token = default)
            => Enum.Parse<ImageTransferStatus>(await ReadState("ST_IT_TRANSFER_STATUS", token));

        public async Task<bool> ImageTransferActivateImage(CancellationToken cancellationToken = default)
            => await Method("METHOD_IT_IMAGE_ACTIVATE", 0, cancellationToken);

        /// <summary>
        /// Triggers verification, then polls the status, waiting DELAY_BETWEEN_APPLY_CHECK before
        /// each read. The loop ends on success or failure, or after 11 reads, since the limit check
        /// sees counter values 0 to 11.
        /// </summary>
        public virtual async Task<bool> VerifyImage(CancellationToken cancellationToken = default)
        {
            _runtime.LogInfo($"Verify image");

            await ImageTransferVerifyImage(cancellationToken);

            var status = ImageTransferStatus.ImageTransferNotInitiated;
            int counter = 0;
            do
            {
                if (counter > 10)
                {
                    _runtime.LogError("The limit of verification attempts has been exceeded");
                    break;
                }

                counter++;

                _runtime.LogInfo($"Wait for verification [{ImageTransferConstants.DELAY_BETWEEN_APPLY_CHECK}]");
                await Task.Delay(ImageTransferConstants.DELAY_BETWEEN_APPLY_CHECK, cancellationToken);


                _runtime.LogInfo($"Verification status request [{counter}]");
                // Any error except cancellation is swallowed and the previous status is kept, so a
                // failed read only uses up one attempt.
                try
                {
                    await StartSession(cancellationToken);
                    status = await ImageTransferReadActivationStatus(cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch { }

                _runtime.LogInfo($"Verification status is --  [{status}]");
            } while (status is not ImageTransferStatus.ImageVerificationSuccessful and not ImageTransferStatus.ImageVerificationFailed);

            // Reached either on a final status or when the limit is hit. Every status other than
            // success returns false.
            if (status != ImageTransferStatus.ImageVerificationSuccessful)
            {
                _runtime.LogError("Image not verified!");
                return false;
            }

            _runtime.LogError("Image verified");
            return true;
        }

        /// <summary>
        /// Polls like VerifyImage, but for the activation statuses. An empty activate info list
        /// returns false without sending the command, and JSON that reads as null throws.
        /// </summary>
        public virtual async Task<bool> ActivateImage(CancellationToken token = default)
        {
            _runtime.LogInfo($"Activation image");

            var activateInfoRaw = await ReadState("ST_IT_ACTIVATE_INFO", token);
            var activateInfo = JsonSerializer.Deserialize<GXDLMSImageActivateInfo[]>(activateInfoRaw);
            ArgumentNullException.ThrowIfNull(activateInfo, "activateInfo");
            
            if (activateInfo.Length < 1)
            {
                _runtime.LogWarning("Nothing to activate");
                return false;
            }

            _runtime.LogInfo($"Sending activation command");
            await ImageTransferActivateImage(token);

            var status = ImageTransferStatus.ImageTransferNotInitiated;
            int counter = 0;
            do
            {
                if (counter > 10)
                {
                    _runtime.LogError("The limit of activation attempts has been exceeded");
                    break;
                }

                counter++;

                _runtime.LogInfo($"Wait for activation [{ImageTransferConstants.DELAY_BETWEEN_APPLY_CHECK}]");
                await Task.Delay(ImageTransferConstants.DELAY_BETWEEN_APPLY_CHECK, token);

                _runtime.LogInfo($"Activation status request [{counter}]");
                try
                {
                    await StartSession(token);
                    status = await ImageTransferReadActivationStatus(token);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch { }

                _runtime.LogInfo($"Activation status is --  [{status}]");
            } while (status is not ImageTransferStatus.ImageActivationFailed and not ImageTransferStatus.ImageActivationSuccessful);

            if (status != ImageTransferStatus.ImageActivationSuccessful)
            {
                _runtime.LogError("Image not activated!");
                return false;
            }

            _runtime.LogError("Image activated");
            return true;
        }

        /// <summary>
        /// Activation runs only after verification succeeds, and a failed verification returns
        /// false at once.
        /// </summary>
        public virtual async Task<bool> ImageTransferApply(CancellationToken token = default)
        {
            var result = await VerifyImage(token);
            if (!result)
                return false;

            return await ActivateImage(token);
        }

    }
}
