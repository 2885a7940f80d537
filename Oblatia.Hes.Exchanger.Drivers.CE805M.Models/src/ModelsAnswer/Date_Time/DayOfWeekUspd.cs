/*
 * Byte-coded day of the week, with an English Description attribute on each member.
 */
using System.ComponentModel;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Date_Time
{
    public enum DayOfWeekUspd : byte
    {
        /// <summary>
        /// Numbering runs from Sunday as 0 to Saturday as 6, which is the same order as
        /// System.DayOfWeek.
        /// </summary>
        [Description("Sunday")]
        Sunday,
        [Description("Monday")]
        Monday,
        [Description("Tuesday")]
        Tuesday,
        [Description("Wednesday")]
        Wednesday,
        [Description("Thursday")]
        Thursday,
        [Description("Friday")]
        Friday,
        [Description("Saturday")]
        Saturday
    }
}
