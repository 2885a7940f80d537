using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CMD_R_DIG_LOG_FORMAT_3 : CommandAbstract
{
    #region Properties

    /// <summary>
    /// Индекс прибора.
    /// </summary>
    private ushort IndexDevice { get; }

    /// <summary>
    /// Левая граница интервала времени выборки событий.
    /// </summary>
    private DateTime LeftBoundaryTimeInterval { get; }
    
    /// <summary>
    /// Порядковый номер первого события в интервале, с которого начинается выборка.
    /// </summary>
    private ushort Index { get; }

    /// <summary>
    /// Правая граница интервала времени выборки событий.
    /// </summary>
    private DateTime RightBoundaryTimeInterval { get; }

    /// <summary>
    /// Максимальное количество событий в ответе.
    /// </summary>
    private byte MaxNumbersLogsInAnswer { get; }

    /// <summary>
    /// Требуемая версия ответа.
    /// </summary>
    private byte VersionIndex { get; }

    #endregion
    
    public CMD_R_DIG_LOG_FORMAT_3(ushort indexDevice, DateTime dateFrom, ushort inx, DateTime dateTo, byte maxSize, byte versInx)
	{
		// Command id 13 selects this event-log read. The answer is parsed by
		// CMD_R_DIG_LOG_FORMAT_3_ANSWER.
		Id = 13;
		IndexDevice = indexDevice;
		LeftBoundaryTimeInterval = dateFrom;
		Index = inx;
		RightBoundaryTimeInterval = dateTo;
		MaxNumbersLogsInAnswer = maxSize;
		VersionIndex = versInx;
	}

	/// <summary>
	/// The frame is 14 bytes: device (2), from (4), index (2), to (4), max count (1), version (1).
	/// The answer header repeats this layout at offsets 0..13.
	/// </summary>
	public override Memory<byte> ToBytes()
	{
		List<byte> data = [];

		// Multi-byte fields go in host byte order, while the answer is always read as
		// little-endian.
		data.AddRange(BitConverter.GetBytes(IndexDevice).ToArray());
		data.AddRange(ToUspdTypeConverter.GetDTP32Uint(LeftBoundaryTimeInterval));
		data.AddRange(BitConverter.GetBytes(Index).ToArray());
		data.AddRange(ToUspdTypeConverter.GetDTP32Uint(RightBoundaryTimeInterval));
		data.Add(MaxNumbersLogsInAnswer);
		data.Add(VersionIndex);
		return data.ToArray();
	}
}
