using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Регистр CEAR_DLMS_PARAMETERS
/// </summary>
public class CEAR_DLMS_PARAMETERS : RegisterAbstract
{
    public CEAR_DLMS_PARAMETERS()
    {
        RegisterId = 0xD3;
    }

    public override Memory<byte> ToBytes()
    {
        return new List<byte> { RegisterId }.ToArray();
    }
}

/// <summary>
/// Регистр CEAR_DLMS_PARAMETERS_WRITE
/// </summary>
public class CEAR_DLMS_PARAMETERS_WRITE : RegisterAbstract
{
    private DlmsSettings RequestParameter { get; }

    public CEAR_DLMS_PARAMETERS_WRITE(DlmsSettings parameter)
    {
        RegisterId = 0xD3;
        RequestParameter = parameter;
    }

    /// <summary>
    /// Payload is 35 bytes: register id, policy, GMAC flag, then two 16-byte key fields.
    /// </summary>
    public override Memory<byte> ToBytes()
    {
        var raw = new List<byte>();
        raw.Add(RegisterId);
        // Уровень доступа DLMS
        raw.Add((byte)RequestParameter.SecurityPolicy);
        // Шифрация по протоколу GMAC
        raw.Add((byte)(RequestParameter.UseGmac == true ? 1 : 0));
        // Ключ шифрования аутентификации (AK)
        raw.AddRange(ToUspdTypeConverter.ToFixedAsciiZ(RequestParameter.AuthenticationKey, 16, false));
        // Ключ шифрования сообщений (EK)
        raw.AddRange(ToUspdTypeConverter.ToFixedAsciiZ(RequestParameter.EncryptionKey, 16, false));

        return raw.ToArray();
    }
}

public class DlmsSettings
{
    /// <summary>
    /// Уровень доступа DLMS
    /// </summary>
    public SecurityPolicy SecurityPolicy { get; set; }

    /// <summary>
    /// Шифрация по протоколу GMAC
    /// </summary>
    public bool UseGmac { get; set; }

    /// <summary>
    /// Ключ шифрования аутентификации (AK)
    /// </summary>
    public string? AuthenticationKey { get; set; }

    /// <summary>
    /// Ключ шифрования сообщений (EK)
    /// </summary>
    public string? EncryptionKey { get; set; }
}
