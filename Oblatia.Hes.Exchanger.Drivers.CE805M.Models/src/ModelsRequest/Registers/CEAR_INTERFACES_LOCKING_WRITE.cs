/*
 * Builds the write request for register 0xCE from LockingParameters. The request is the register
 * id, the enable flag as 1 or 0, the maximum failed attempts byte, then the failed-attempts period
 * and the blocking interval as two bytes each, for seven bytes in total.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class CEAR_INTERFACES_LOCKING_WRITE : RegisterAbstract
{
    public CEAR_INTERFACES_LOCKING_WRITE(LockingParameters parameter)
    {
        RegisterId = 0xCE;
        RequestParameter = parameter;
    }

    private LockingParameters RequestParameter { get; }

	public override Memory<byte> ToBytes()
	{
	    byte isEnabled = RequestParameter.IsBlockingEnabled ? (byte)1 : (byte)0;
	    List<byte> data = [
	        RegisterId,
			isEnabled,
			RequestParameter.MaxFailedAttempts
		];
	
		// BitConverter writes each ushort in host byte order, so this order must match the wire
		// order expected for the two periods.
		data.AddRange(BitConverter.GetBytes(RequestParameter.FailedAttemptsPeriod));
		data.AddRange(BitConverter.GetBytes(RequestParameter.BlockingInterval));
		return data.ToArray();
	}
}

/// <summary>
/// These settings are serialized in the order enable flag, attempts, period, interval, not in
/// declaration order.
/// </summary>
public class LockingParameters
{
	public bool IsBlockingEnabled { get; set; }
	public byte MaxFailedAttempts { get; set; }
	public ushort FailedAttemptsPeriod { get; set; }
	public ushort BlockingInterval { get; set; }
}
