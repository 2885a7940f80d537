//https://stackoverflow.com/questions/2944672/concat-of-xtype-array-in-c-sharp/3241955#3241955

using Oblatia.Hes.Exchanger.Core;
using Gurux.Common;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Media;

internal sealed class DlmsReceiver
{
    private readonly ByteBuffer _buffer = new();

    /// <summary>
    /// Buffers every chunk across calls; returns true only when a reply was completed and stored in
    /// parameters.Reply.
    /// </summary>
    public bool Receive<T>(ReceiveParameters<T> parameters, byte[] buffer)
    {
        ThrowIfReceiveParametersInvalid(parameters);
        byte[] eop = null;

        if (parameters.Eop != null)
        {
            if (parameters.Eop is Array data)
                eop = GXCommon.GetAsByteArray(data.GetValue(0));
            else
                eop = GXCommon.GetAsByteArray(parameters.Eop);
        }
        // At least this many bytes must be buffered before any frame is looked for; never less
        // than 1.
        int minLen = Math.Max(parameters.Count, eop != null ? eop.Length : 0);
        if (minLen <= 0) minLen = 1;

        //Append new received data to the buffers.
        _buffer.Add(buffer);

        if (_buffer.Lenght < minLen) return false;

        bool readFrame = true;
        byte[] shiftedBuffer = Array.Empty<byte>();

        //Return all the data we have.
        if (parameters.AllData)
        {
            shiftedBuffer = _buffer.ToArray();
            _buffer.Clear();
        }
        else if (eop == null)
        {
            //Return count bytes as described by ReceiveParameters.Count member.    
            if (parameters.Count <= _buffer.Lenght)
                _buffer.ShiftLeft(parameters.Count, out shiftedBuffer);
        }
        else
        {
            //Read to the end of stop char.
            int pos = _buffer.IndexOf(eop, parameters.Count);
            if (pos >= 0)
                _buffer.ShiftLeft(pos + 1, out shiftedBuffer);
        }

        readFrame = shiftedBuffer.Length > 0;
        //Convert byte array to original type array.
        if (readFrame)
        {
            // Appends to any reply already held so a reply split over several calls is joined;
            // Reply is read as byte[] whatever T is.
            var result = ConcatArrays(parameters.Reply as byte[], shiftedBuffer);


            parameters.Reply = (T)((object?)result);
            // Count is reset so the next call does not wait for the previous length.
            parameters.Count = 0;
            readFrame = true;
        }
        return readFrame;
    }

    /// <summary>
    /// Ensure there is something to read.
    /// </summary>
    private static void ThrowIfReceiveParametersInvalid<T>(ReceiveParameters<T> args)
    {
        // Without Count, Eop or AllData there is no rule for where a reply ends.
        if (args.Eop == null && args.Count == 0 && !args.AllData)
            throw new ArgumentException("Either Count or Eop must be set.");
    }

    private static T[] ConcatArrays<T>(T[] arr1, T[] arr2)
    => (arr1, arr2) switch
    {
        (null, not null) => arr2.ToArray(),
        (not null, null) => arr1.ToArray(),
        (null, null) => Array.Empty<T>(),
        (not null, not null) => MergeArrays(arr1, arr2)
    };

    private static T[] MergeArrays<T>(T[] arr1, T[] arr2)
    {
        var merged = new T[arr1.Length + arr2.Length]; // Initialise result array with length of both array
        arr1.CopyTo(merged, 0);                        // Copy first array to result array
        arr2.CopyTo(merged.AsMemory(arr1.Length));     //Copy second array to result array
        return merged;
    }
}
