/*
 * Converts image-transfer attributes. Reading renders index 7 as JSON and every other index with
 * ToString. Writing builds a new GXDLMSImageTransfer on each call with only the one attribute
 * filled in, chosen by the index.
 */
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using Gurux.DLMS.Objects.Enums;
using System;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters
{
    public class ImageTransferConverter : IDlmsStateConverterReaderWriter
    {
        string IDlmsStateConverterReader.Parse(object input, int index, DataType dataType)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            string returnedValue;
            // The input is typed as object, so JsonSerializer serializes its runtime type's public
            // members. A structured value at index 7 therefore becomes JSON text instead of its
            // type name.
            if (index == 7) returnedValue = 
                    JsonSerializer.Serialize(input);
            else
                returnedValue = input.ToString();
            return returnedValue;
        }

        object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Runtime rintime)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            Gurux.DLMS.Objects.GXDLMSImageTransfer imageTransfer = new();
            switch (index)
            {
                case 2:
                    // UInt32.Parse and bool.Parse throw on text they cannot read instead of
                    // returning null, unlike the other converters here. Indices other than 2 and 5
                    // raise NotSupportedException.
                    imageTransfer.ImageBlockSize = UInt32.Parse(input.ToString());
                    break;
                case 5:
                    imageTransfer.ImageTransferEnabled = bool.Parse(input.ToString());
                    break;
                default: throw new NotSupportedException($"Index [{index}] not support");
            }
            return imageTransfer;
        }
    }
}
