/*
 * Base type whose overridable hook for special exchange-protocol settings does nothing by default.
 */
using System.ComponentModel.Design;
using System.Reflection.Metadata;

namespace Oblatia.AdminTools.DataModel;

public abstract class AtNetExchangeProtocol : NetDirectoryLib
{
    public virtual void SpecialSettingsGet(ExchProtSpecialSettings specSettings)
    {
    }
}
