/*
 * Wraps another reading strategy, running optional async hooks before and after its exchange on
 * the same page data, session and token.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;

public class DecoratorStrategy : ReadingStrategy
{
    private readonly ReadingStrategy _decorated;
    private readonly ReadMeasurementDecoratorHandler? _onAfter;
    private readonly ReadMeasurementDecoratorHandler? _onBefore;

    /// <summary>
    /// Either hook may be left null; a null hook is skipped, leaving plain forwarding.
    /// </summary>
    public DecoratorStrategy(
        ReadingStrategy decorated,
        ReadMeasurementDecoratorHandler? onBefore = null,
        ReadMeasurementDecoratorHandler? onAfter = null)
    {
        _decorated = decorated;
        _onBefore = onBefore;
        _onAfter = onAfter;
    }


    public override async Task Exchange(MeasurementPageData data, IDeviceSession session,
        CancellationToken cancellation)
    {
        if (_onBefore != null)
            await _onBefore.Invoke(data, session, cancellation);
        // Starts only after the before hook finishes, so hook changes to the page data reach this
        // read.
        await _decorated.Exchange(data, session, cancellation);
        if (_onAfter != null)
            await _onAfter.Invoke(data, session, cancellation);
    }
}
