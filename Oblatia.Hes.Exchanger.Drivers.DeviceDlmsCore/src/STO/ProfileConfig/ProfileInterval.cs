namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.ProfileConfig;

/// <summary>
/// Интервал интегрирования для профиля
/// </summary>
public enum ProfileInterval : uint
{
	/// <summary>
	/// 60 секунд
	/// </summary>
	Interval_60 = 60,

	/// <summary>
	/// 120 секунд
	/// </summary>
	Interval_120 = 120,

	/// <summary>
	/// 180 секунд
	/// </summary>
	Interval_180 = 180,

	/// <summary>
	/// 300 секунд
	/// </summary>
	Interval_300 = 300,

	/// <summary>
	/// 600 секунд
	/// </summary>
	Interval_600 = 600,

	/// <summary>
	/// 900 секунд
	/// </summary>
	Interval_900 = 900,

	/// <summary>
	/// 1200 секунд
	/// </summary>
	Interval_1200 = 1200,

	/// <summary>
	/// 1800 секунд
	/// </summary>
	Interval_1800 = 1800,

	/// <summary>
	/// 3600 секунд
	/// </summary>
	Interval_3600 = 3600
}
