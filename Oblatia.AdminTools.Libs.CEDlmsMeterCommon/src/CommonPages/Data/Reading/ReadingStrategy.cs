/*
 * Base for page reading strategies: each fills the page data from a device session asynchronously.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

public abstract class ReadingStrategy
{
    public abstract Task Exchange(MeasurementPageData data, IDeviceSession session, CancellationToken cancellation);
}
