/*
 * Models register 0x28, which carries two meter time-sync flags. The read request is the register
 * id alone, and the write request adds one byte built from MeterTimeSyncParameters.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Регистр CEAR_DIMS_RTC_SYNC_PARS
/// </summary>
public class CEAR_DIMS_RTC_SYNC_PARS : RegisterAbstract
{
    public CEAR_DIMS_RTC_SYNC_PARS()
    {
        RegisterId = 0x28;
    }

    public override Memory<byte> ToBytes()
    {
        return new List<byte> { RegisterId }.ToArray();
    }
}


/// <summary>
/// Регистр CEAR_DIMS_RTC_SYNC_PARS_WRITE
/// </summary>
public class CEAR_DIMS_RTC_SYNC_PARS_WRITE : RegisterAbstract
{
    private MeterTimeSyncParameters RequestParameter { get; }

    public CEAR_DIMS_RTC_SYNC_PARS_WRITE(MeterTimeSyncParameters parameter)
    {
        RegisterId = 0x28;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        // LowRtcBattery sets bit 1 and NoNtpSync sets bit 0, so both true give 3 and LowRtcBattery
        // alone gives 2. A null parameter throws NullReferenceException here, not in the
        // constructor.
        var value = (byte)((RequestParameter.LowRtcBattery ? 2 : 0) | (RequestParameter.NoNtpSync == true ? 1 : 0));

        return new List<byte> { RegisterId, value }.ToArray();
    }
}

/// <summary>
/// Plain holder for the two flags that the write request reads.
/// </summary>
public class MeterTimeSyncParameters
{
    public bool NoNtpSync { set; get; }
    public bool LowRtcBattery { set; get; }
}
