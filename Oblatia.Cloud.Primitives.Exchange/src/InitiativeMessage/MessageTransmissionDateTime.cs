using System;
using Oblatia.Cloud.Primitives.Exchange.BillingPeriod;

namespace Oblatia.Cloud.Primitives.Exchange.InitiativeMessage
{
    /// <summary>
    /// Описывает дату и время инициативного сообщения.
    /// </summary>
    public record MessageTransmissionDateTime
    (
        /// <summary>
        /// Год.
        /// </summary>
        ushort Year,

        /// <summary>
        /// Месяц в году.
        /// </summary>
        BillingMonthOfYear MonthOfYear,

        /// <summary>
        /// День месяца.
        /// </summary>
        BillingDayOfMonth DayOfMonth,

        /// <summary>
        /// Время в сутках.
        /// </summary>
        TimeOnly BillingTime
    );
}
