/*
 * Byte-coded season with Description attributes. Winter is 0 and Summer is 1.
 */
using System.ComponentModel;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Date_Time
{
    public enum SeasonUspd : byte
    {
        [Description("Winter")]
        Winter,
        [Description("Summer")]
        Summer
    }
}
