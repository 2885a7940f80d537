/*
 * Builds a display caption for a profile configuration by splitting the value's name on
 * underscores and localizing each part.
 */
using Oblatia.Hes.Exchanger.Core;
using CSP = Oblatia.Cloud.Primitives.Exchange;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils {
    public class i18n {

        public static string GetLocalCaption(CSP::ProfileConfiguration val, ICEStringLocalizer _localizer) {
            string profileType = "";
            foreach (string word in val.ToString().Split('_')) {
                // Parts starting with "N" are kept as they are; every other part is looked up as
                // "PROFILE_CONFIGURATION_" plus the part.
                string wordLocalized = (word.StartsWith("N")) ? word : _localizer["PROFILE_CONFIGURATION_" + word];
                profileType += wordLocalized + " ";
            }

            // Names starting with Pi, Pe, Qi or Qe also get the "fromEnergy" text appended after
            // the trailing space.
            if (val.ToString().StartsWith("Pi") || val.ToString().StartsWith("Pe")
                    || val.ToString().StartsWith("Qi") || val.ToString().StartsWith("Qe")) {
                profileType += _localizer["PROFILE_CONFIGURATION_fromEnergy"];
            }

            return profileType;
        }
    }
}
