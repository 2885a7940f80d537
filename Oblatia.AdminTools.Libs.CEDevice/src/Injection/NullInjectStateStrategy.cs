/*
 * Supplies a single shared IInjectStateStrategy whose Inject accepts any state and value and does
 * nothing.
 */
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.Libs.CEDevice.Injection
{
    public sealed class NullInjectStateStrategy : IInjectStateStrategy
    {
        private static NullInjectStateStrategy _instance;
        /// <summary>
        /// Created on first read of Instance; later reads return that same object.
        /// </summary>
        public static IInjectStateStrategy Instance => _instance ?? (_instance = new NullInjectStateStrategy());

        private NullInjectStateStrategy()
        {
        }

        public void Inject(StateDescriptor state, string value)
        {
            // null object - do nothing
        }
    }
}
