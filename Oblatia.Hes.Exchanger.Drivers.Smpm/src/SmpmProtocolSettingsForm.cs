/*
 * Builds a settings form with one unnamed group of two entries, wait time and resend count. Each
 * entry is bound to the setting under the same key and starts at that setting's default value.
 * After the group is added, UpdateForm hides every entry and then shows both, so both end up
 * visible and enabled.
 */
using System.Collections.Generic;
using System.Linq;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm
{
    internal class SmpmProtocolSettingsForm : SettingsForm
    {
        private SettingsGroup mainGroup;

        /// <summary>
        /// Settings must hold both keys, or the indexer throws KeyNotFoundException.
        /// </summary>
        public SmpmProtocolSettingsForm(IReadOnlyDictionary<string, Setting> Settings) : base()
        {
            mainGroup = new SettingsGroup()
            {
                Name = () => "",
                
                Decryptions = new()
                {
                  new SettingFormDecryption()
                  {
                      Symbol = "SMPM_WAIT_TIME",
                      Setting = Settings["SMPM_WAIT_TIME"],
                      Value = Settings["SMPM_WAIT_TIME"].DefaultValue
                  },
                  new SettingFormDecryption()
                  {
                      Symbol = "SMPM_RESEND_COUNT",
                      Setting = Settings["SMPM_RESEND_COUNT"],
                      Value = Settings["SMPM_RESEND_COUNT"].DefaultValue,
                  }
                }
            };
            
            Groups.Add(mainGroup);
            
            UpdateForm();
        }

        void UpdateForm()
        {
            // ToDictionary throws if two entries share a Symbol.
            var m = mainGroup.Decryptions.ToDictionary(x => x.Symbol, x => x);

            // Hiding every entry first means only the entries shown below stay visible and
            // enabled.
            foreach (var item in m.Values)
                Hide(item);
            
            var resendCount = m["SMPM_RESEND_COUNT"];
            Show(resendCount);
            
            var waitTime = m["SMPM_WAIT_TIME"];
            Show(waitTime);
        }
        void Show(SettingFormDecryption sf)
        {
            sf.IsVisible = true;
            sf.IsEnabled = true;
        }

        void Hide(SettingFormDecryption sf)
        {
            sf.IsEnabled = false;
            sf.IsVisible = false;
        }
    }
}
