/*
 * Status codes carried in a deny reply; the byte is cast straight to this enum, so values above
 * 0x0C pass through as undefined members.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums
{
    /// <summary>
    /// errors
    /// </summary>
    public enum ErrorStatus
    {
        CommunicationTimeout = 0x00,
        InvalidDataUnit = 0x01,
        WrongLength = 0x02,
        ChecksumError = 0x03,
        FnNotExist = 0x04,
        WrongFormat = 0x05,
        DuplicateMeterAddress = 0x06,
        MeterAddressNotExist = 0x07,
        MeterNotResponding = 0x08,
        CCOBusy = 0x09,        
        CCONotSupportCommand = 0x0a,
        SlaveNodeNotAnswer = 0x0b,
        SlaveNodeNotInNetwork = 0x0c,
    }
}
