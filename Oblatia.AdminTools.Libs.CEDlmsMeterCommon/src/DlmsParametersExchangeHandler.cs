/*
 * Wraps the base parameter exchange in a soft session: it opens the session, runs the base
 * exchange, and closes the session afterwards even when the exchange throws.
 */
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon;

internal class DlmsParametersExchangeHandler(IDeviceSession session, CEDeviceConfiguration configuration,
    DeviceActionType deviceActionType, IEnumerable<Parameter> parameters)
    : ParametersExchangeHandler(session, configuration, deviceActionType, parameters)
{
    private IDeviceSession _session = session;

    public override async Task<ActionResult> Exchange(CancellationToken cancellationToken)
    {
        var forceShoutDown = false;
        try
        {
            await _session.OpenSoft(cancellationToken).ConfigureAwait(true);
            forceShoutDown = (_session.Status == DeviceSessionStatus.None);
            return await base.Exchange(cancellationToken);
        }
        finally
        {
            // The close runs when the session is still active, or when it was already None right
            // after opening. Passing CancellationToken.None lets the close go ahead even if the
            // caller's token was cancelled.
            if (_session.Status != DeviceSessionStatus.None || forceShoutDown)
            {
                await _session.CloseSoft(CancellationToken.None);
            }
        }
    }
}
