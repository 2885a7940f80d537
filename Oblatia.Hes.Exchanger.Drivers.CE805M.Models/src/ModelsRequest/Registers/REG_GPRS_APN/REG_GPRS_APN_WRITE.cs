/*
 * Serializes SimCardParameters into a write request for register 253. That is the same id the read
 * request uses. The request carries the slot byte, three 31-byte text fields (APN, user name,
 * password), an 8-byte PIN field and a use flag. SimCardParameters only holds these values, and
 * ToBytes reads all of them.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_CSD_SIMNUM_CFG;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_APN;

/// <summary>
/// Запись параметров соединения с GSM-оператором
/// </summary>
public class REG_GPRS_APN_WRITE : RegisterAbstract
{
    private SimCardParameters RequestParameter { get; }

    /// <summary>
    /// Конструктор
    /// </summary>
    public REG_GPRS_APN_WRITE(SimCardParameters simCardParameters)
    {
        RegisterId = 253;
        RequestParameter = simCardParameters;
    }

    public override Memory<byte> ToBytes()
    {
        byte simCardSlot = (byte)RequestParameter.SimSlot;
        // The APN, user name and password go through the helper with width 31 and the last
        // argument true. The PIN below uses width 8 with false.
        byte[] accessPointNameBytes = ToUspdTypeConverter.ToFixedAsciiZ(RequestParameter.AccessPointName, 31, true);
        byte[] usernameBytes = ToUspdTypeConverter.ToFixedAsciiZ(RequestParameter.Username, 31, true);
        byte[] passwordBytes = ToUspdTypeConverter.ToFixedAsciiZ(RequestParameter.Password, 31, true);
        byte[] pinCodeBytes = ToUspdTypeConverter.ToFixedAsciiZ(RequestParameter.PinCode, 8, false);
        // Convert.ToByte on a bool gives 1 for true and 0 for false.
        byte useSimCardByte = Convert.ToByte(RequestParameter.UseSimCard);

        // The list order is the wire layout: register id, slot, APN, user name, password, PIN,
        // then the use flag.
        List<byte> navBytes = 
        [
            RegisterId,
            simCardSlot,
        ];
        navBytes.AddRange(accessPointNameBytes);
        navBytes.AddRange(usernameBytes);
        navBytes.AddRange(passwordBytes);
        navBytes.AddRange(pinCodeBytes);
        navBytes.Add(useSimCardByte);

        return navBytes.ToArray();
    }
}

public class SimCardParameters
{
    public SimSlot SimSlot { get; set; }
    public string AccessPointName { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public string PinCode { get; set; }
    public bool UseSimCard { get; set; }
}
