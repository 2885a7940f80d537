/*
 * Turns a collection of GroupWrapperBase objects into a Page. The constructor exposes each
 * wrapper's Group as Groups and points every parameter back at its owning group. Exchange
 * delegates only to wrappers whose group holds at least one Edited parameter and awaits them one
 * after another in collection order.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using System.Collections.ObjectModel;
using System.Linq;

namespace Oblatia.AdminTools.Libs.CE805M.Helpers
{
    public class DecoratorVersionPage : Page
    {
        private ObservableCollection<GroupWrapperBase> _groupWrapper;

        public DecoratorVersionPage(ObservableCollection<GroupWrapperBase> groups)
        {
            _groupWrapper = groups;
            Groups = new ObservableCollection<Group>(_groupWrapper.Select(gw => gw.group));
            Groups.SelectMany(g => g.Parameters, (g, p) => new { g, p }).ToList().ForEach(x => x.p.GroupObj = x.g);
        }

        public override async System.Threading.Tasks.Task Exchange(PageExchangeContext context, System.Threading.CancellationToken ct)
        {
            // Where is lazy, so each group's Edited check runs as the loop reaches that wrapper.
            var listGroupWrappers = _groupWrapper.Where(gw => gw.group.Parameters.Any(p => p.State == ParameterState.Edited));
            foreach (var group in listGroupWrappers)
            {
                await group.Exchange(context, ct);
            }
        }
    }
}
