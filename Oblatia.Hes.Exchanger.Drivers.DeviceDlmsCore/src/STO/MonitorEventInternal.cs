using System;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO;

/// <summary>
/// Внутренние (не инициативные) события
/// </summary>
[Flags]
public enum MonitorEventInternal : byte
{
	/// <summary>
	/// Открытие крышки клеммника
	/// </summary>
	TerminalBlockCoverOpening = 1 << 0,

	/// <summary>
	/// Открытие корпуса прибора
	/// </summary>
	CaseCoverOpening = 1 << 1
}
