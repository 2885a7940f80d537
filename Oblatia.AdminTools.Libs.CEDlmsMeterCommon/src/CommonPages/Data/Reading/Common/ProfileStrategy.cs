/*
 * Reads the profile averaging interval from the device, stores it as the page period value and
 * then reads without tariffs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common
{
    public class ProfileStrategy : ReadingStrategy
    {
        public override async Task Exchange(MeasurementPageData data, IDeviceSession session, CancellationToken cancellation)
        {
            var intervalStr = await session.ReadState("ST_PROFILE_AVERAGING_INTERVAL", cancellation);
            if (intervalStr?.StartsWith("Interval_", StringComparison.OrdinalIgnoreCase) == true)
            {
                intervalStr = intervalStr.Substring(9);
            }
            // After any Interval_ prefix is removed the number is divided by 60, so Interval_900
            // gives 15; unparsable text or a result under 1 falls back to 60.
            int interval = int.TryParse(intervalStr, out int val) ? val / 60 : 60;

            if (interval < 1) interval = 60;

            data.DateTimePeriodValue = interval;
            await Helper.ReadMeasurementWithoutTariffs(data, session, cancellation);
        }
    }
}
