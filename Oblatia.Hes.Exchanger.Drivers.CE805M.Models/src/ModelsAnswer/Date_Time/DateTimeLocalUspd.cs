/*
 * Holds a device-local time together with its time-zone, season and day-of-week codes, and renders
 * them as text through enum Description attributes. TimeZoneOffsetUspdExtension parses that same
 * description text to turn a zone code into a TimeSpan.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Date_Time
{
    using System.ComponentModel;

    public struct DateTimeLocalUspd
    {
        private DateTime timeLocal;
        public TimeZoneOffsetUspd TimeZone { get; }
        public SeasonUspd Season { get; }
        public DayOfWeekUspd DayOfWeak { get; }

        public DateTimeLocalUspd(int year, int month, int day, int hour, int minute, int second, byte timeZone, byte seasone, byte dayOfWeak)
        {
            // The year argument is an offset from 2000 that is added here. Invalid parts throw
            // ArgumentOutOfRangeException.
            timeLocal =  new DateTime(year + 2000, month, day, hour, minute, second, DateTimeKind.Unspecified);
            TimeZone = (TimeZoneOffsetUspd)timeZone;
            Season = (SeasonUspd)seasone;
            DayOfWeak = (DayOfWeekUspd)dayOfWeak;
        }

        public override string ToString()
        {
            return $"{timeLocal} {TimeZone.GetDescription()}  {Season.GetDescription()} {DayOfWeak.GetDescription()}";
        }
    }   

    public static class EnumExtension
    {
        public static string GetDescription(this Enum value)
        {
            var attribute = value.GetType()
                .GetField(value.ToString())?
                .GetCustomAttributes(typeof(DescriptionAttribute), false)
                .FirstOrDefault();

            // When the enum value has no named field, such as an undefined number, GetField
            // returns null and the plain ToString text is returned instead.
            return (attribute as DescriptionAttribute)?.Description ?? value.ToString();
        }        
    }

    public static class TimeZoneOffsetUspdExtension
    {
        public static TimeSpan GetTimeSpan(this TimeZoneOffsetUspd tz)
        {
            var desc = tz.GetDescription();

            // The exact "GMT" check comes first. After it, a description of the form GMT+03:00
            // parses to +3 hours and GMT-05:00 to -5 hours, and any other text gives zero.
            if (desc == "GMT") return TimeSpan.Zero;
            if (desc.Contains("GMT-")) return -TimeSpan.Parse(desc.Replace("GMT-", ""));
            if (desc.Contains("GMT+")) return TimeSpan.Parse(desc.Replace("GMT+", ""));

            return TimeSpan.Zero;
        }
    }    
}
