/*
 * Builds this driver's settings form as one unnamed group holding resend count, answer timeout and
 * the hash-password flag. Each entry is bound to the Setting of the same key and starts at that
 * setting's default value. The constructor adds the group to the base form's Groups and then calls
 * UpdateForm, which hides every entry and shows all three again, so all three end up visible and
 * enabled. The dictionary passed in must contain all three keys, or the constructor throws
 * KeyNotFoundException.
 */
using Oblatia.Hes.Exchanger.Core;
using System.Collections.Generic;
using System.Linq;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21
{
    public sealed class Iec6205621SettingsForm : SettingsForm
    {
        SettingsGroup mainGroup;
        public Iec6205621SettingsForm(IReadOnlyDictionary<string, Setting> Settings) : base(null)
        {
            mainGroup = new SettingsGroup()
            {
                Name = () => "",
                Decryptions = [
                    new()
                    {
                        Symbol = "IEC_RESEND_COUNT",
                        Setting = Settings["IEC_RESEND_COUNT"],
                        Value = Settings["IEC_RESEND_COUNT"].DefaultValue
                    },
                    new()
                    {
                        Symbol = "IEC_TIMEOUT_ANSWER",
                        Setting = Settings["IEC_TIMEOUT_ANSWER"],
                        Value = Settings["IEC_TIMEOUT_ANSWER"].DefaultValue
                    },
                    new()
                    {
                        Symbol =  "IEC_USE_HASH_PASSWORD",
                        Setting = Settings["IEC_USE_HASH_PASSWORD"],
                        Value = Settings["IEC_USE_HASH_PASSWORD"].DefaultValue
                    }
                    ]
            };
            Groups.Add(mainGroup);






            UpdateForm();
        }

        private void UpdateForm()
        {
            // Remember! This form will operate ONLY with mainGroup
            // All settings will hide, but will show if needed
            var mainGroupDictionary = mainGroup.Decryptions.ToDictionary(x => x.Symbol, x => x);

            // Hiding everything first means an entry that is not shown again below stays hidden
            // and disabled.
            foreach (SettingFormDecryption item in mainGroupDictionary.Values)
                Hide(item);

            //IEC_RESEND_COUNT
            var resendCount = mainGroupDictionary["IEC_RESEND_COUNT"];
            Show(resendCount);

            //IEC_TIMEOUT_ANSWER
            var IEC_TIMEOUT_ANSWER = mainGroupDictionary["IEC_TIMEOUT_ANSWER"];
            Show(IEC_TIMEOUT_ANSWER);

            var useHash = mainGroupDictionary["IEC_USE_HASH_PASSWORD"];
            Show(useHash);






        }

        private void Show(SettingFormDecryption sf)
        {
            sf.IsVisible = true;
            sf.IsEnabled = true;
        }

        private void Hide(SettingFormDecryption sf)
        {
            sf.IsEnabled = false;
            sf.IsVisible = false;
        }

    }
}
