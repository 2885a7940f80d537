/*
 * Converts between a one-byte month count and a year and month pair, both measured from
 * BaseMonths. Each setter refreshes the other form, so the three fields stay consistent.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class YearMonth
    {
        private int _year;
        private int _month;
        private byte _monthsnumber;

        public YearMonth(byte data)
        {
            MonthsNumber = data;
        }

        public YearMonth(int year, int month)
        {
            Year = year;
            Month = month;
        }

        public byte MonthsNumber
        {
            get => _monthsnumber;
            set
            {
                _monthsnumber = value;
                // For example, a count of 0 gives Year 24093 / 12 = 2007 and Month 24093 % 12 = 9,
                // and a count of 3 gives 2008 and 0. Month therefore runs from 0 to 11.
                _year = (_monthsnumber + BaseMonths) / 12;
                _month = (_monthsnumber + BaseMonths) % 12;
            }
        }

        public int Year
        {
            get => _year;
            set
            {
                _year = value;
                // This uses whatever _month holds at the time. The two-argument constructor sets
                // Year first, with _month still 0, so the count is only right once Month's setter
                // has run.
                _monthsnumber = (byte)(_year * 12 + _month - BaseMonths);
            }
        }

        public int Month
        {
            get => _month;
            set
            {
                _month = value;
                // The byte cast keeps only the low 8 bits, so only offsets 0 to 255 from
                // BaseMonths round-trip. For example, new YearMonth(2008, 0) gives 24096 - 24093 =
                // 3.
                _monthsnumber = (byte)(_year * 12 + _month - BaseMonths);
            }
        }
        private static readonly int BaseMonths = 24093;
    }
}
