using System.Collections.Generic;

namespace Oblatia.Cloud.Primitives.Exchange.TariffSchedule
{
	/// <summary>
	/// Список, в котором перечислены тарифы и время начала их действия.
	/// </summary>
	public record TariffsDaysProfile(int DayId, IEnumerable<TariffsTimeOfUse> TariffsTimeOfUses)
	{
	}
}
