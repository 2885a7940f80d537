using System.Text.Json;

namespace Oblatia.Cloud.Primitives.Exchange.TariffSchedule
{
	/// <summary>
	/// Расписание по обоим фазам активной и реактивной энергий.
	/// </summary>
	public record TariffScheduleFullDTO(TariffsScheduleDTO Active, TariffsScheduleDTO Passive)
	{
	}
}
