/*
 * Read-only combo parameter for one seal's state, with four items valued 0 to 3. Its raw reading
 * is a JSON seal-state record that holds both the case seal and the terminal cover seal.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.Seal;
using Oblatia.Hes.Exchanger.Core;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences
{
    public class SealCurrentStateParameterCommon: ComboBoxReadOnlyCommonParameter
    {
        public SealCurrentStateParameterCommon(ICEStringLocalizer localizer) 
            : base(new ParameterItem[]
            {
                new (string.Empty, "0", localizer["CASE_SEAL_NotDefined"]),
                new (string.Empty, "1", localizer["CASE_SEAL_Crimped"]),
                new (string.Empty, "2", localizer["CASE_SEAL_Hacked"]),
                new (string.Empty, "3", localizer["CASE_SEAL_SubsequentOpenings"])
            })
        { 
        }

        public override void SetValue(string val, bool setState = true)
        {
            if (val != null)
            {
                // Malformed JSON makes the serializer throw JsonException. A JSON null literal
                // gives null and falls through to the plain base call below.
                var sealStateDTO = JsonSerializer.Deserialize<SealsStateDTO>(val, (JsonSerializerOptions)null);
                if (sealStateDTO != null)
                {
                    // Symbol decides which seal is shown, as its byte value. A Symbol that matches
                    // neither branch returns without setting anything.
                    if (Symbol == "AT_CASE_OPEN_SEAL_CURRENT_STATE")
                    {
                        base.SetValue(((byte)sealStateDTO.CaseSeal).ToString(), setState); return;
                    }
                    else if (Symbol == "AT_TERMINL_COVER_OPEN_SEAL_CURRENT_STATE")
                    {
                        base.SetValue(((byte)sealStateDTO.TerminalCoverSeal).ToString(), setState);
                    }
                    return;
                }
            }
            base.SetValue(val, setState);
        }
    }
}
