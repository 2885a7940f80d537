/*
 * Reading strategy that returns the task of Helper.ReadMeasurementWithTariffs directly, without
 * awaiting it.
 */
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common
{
    public class WithTariffsStrategy : ReadingStrategy
    {
        public override Task Exchange(MeasurementPageData data, IDeviceSession session, CancellationToken cancellation)
        {
            return Helper.ReadMeasurementWithTariffs(data, session, cancellation);
        }
    }
}
