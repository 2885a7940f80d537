/*
 * Picks the reply parser from the first byte (0x0D, 0x0E or 0x0F), passes it the whole buffer
 * including that byte, and exposes its reading list. Any other first byte throws FormatException,
 * and an empty buffer fails on the index.
 */
using System;
using System.Collections.Generic;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ReadData;

public class CMD_CE_READ_ANSWER
{
    public List<ResultReadingData> Answer;

    public CMD_CE_READ_ANSWER(Memory<byte> bytes)
    {
        var buff = bytes.Span;
        var value = buff[0];

        FormatReadAnswerAbstract response = value switch
        {
            0x0D => new READ_FORMAT_10_ANSWER(bytes),
            0x0E => new READ_FORMAT_11_ANSWER(bytes),
            0x0F => new READ_FORMAT_12_ANSWER(bytes),
            _ => throw new FormatException($"Данные не корректны {bytes}")
        };

        Answer = response.ReadingResults;
    }
}
