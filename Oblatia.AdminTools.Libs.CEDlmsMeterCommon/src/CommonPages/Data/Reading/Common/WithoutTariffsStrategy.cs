/*
 * Reading strategy that returns the task of Helper.ReadMeasurementWithoutTariffs directly, without
 * awaiting it.
 */
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common
{
    public class WithoutTariffsStrategy : ReadingStrategy
    {
        public override Task Exchange(MeasurementPageData data, IDeviceSession session, CancellationToken cancellation)
        {
            return Helper.ReadMeasurementWithoutTariffs(data, session, cancellation);
        }
    }
}
