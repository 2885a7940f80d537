using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common
{
    /// <summary>
    /// Reads every selected quantity for every combination of the selected tags. The work is done by
    /// MeasurementReadingStrategy.PhysTypeTagsCombination.
    /// </summary>
    public class PhysTypeTagsCombinationStrategy : ReadingStrategy
    {
        public override Task Exchange(MeasurementPageData data, IDeviceSession session, CancellationToken cancellation)
        {
            return MeasurementReadingStrategy.PhysTypeTagsCombination.Exchange(data, session, cancellation);
        }
    }
}
