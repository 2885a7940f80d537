/*
 * Decodes one user record of at least 22 bytes. Byte 0 is the user number, byte 1 is cast to
 * UserType without a defined-value check, and bytes 2-21 are passed to TrimZeroStartEndString for
 * the name.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;

public class REG_USERS_ANSWER
{
    public byte UserNumber { get; set; } // Номер пользователя
    public UserType UserType { get; set; } // Тип пользователя
    public string UserName { get; set; } // Имя пользователя

    public REG_USERS_ANSWER(Memory<byte> bytes)
    {
        var buff = bytes.Span;
        UserNumber = buff[0];
        UserType = (UserType)buff[1];
        UserName = UspdTypeConverter.TrimZeroStartEndString(bytes.Slice(2, 20));
    }
}
