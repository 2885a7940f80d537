/*
 * An empty class with only a parameterless constructor.
 */
namespace Oblatia.AdminTools.Libs.CE207.Pages.State.RelayCurrentState
{
    public class RelayCurrentStatePageBase
    {
        public RelayCurrentStatePageBase()
        { }
    }
}
