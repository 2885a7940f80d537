/*
 * Base for parameters that show two float columns, each filled from its own HES state symbol. The
 * constructor marks the parameter visible, readable and writable, and already holding a value. It
 * resolves tags for both symbols and creates two empty numeric cells.
 * TwoColumnCommonParametersGroup later reads the two public symbol fields and writes the results
 * into Values[0] and Values[1].
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;
using System.ComponentModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.NetworkQualityParameters
{
    public abstract class TwoColumnCommonParameter : CommonParameter
    {
        /// <summary>
        /// The symbol read into Values[0] by TwoColumnCommonParametersGroup.Handle. Its partner is
        /// read into Values[1].
        /// </summary>
        public readonly string FirstParameterHesSymbol;
        public readonly string SecondParameterHesSymbol;

        public TwoColumnCommonParameter(ICEStringLocalizer localizer, string firstColumnSymbol, string secondColumnSymbol) : base(null, null)
        {
            Visible = true;
            State = ParameterState.HasValue;
            ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
            Editable = true;
            // Both symbols are resolved in a single call, in column order, without the device
            // version symbol used by the single-value parameters.
            Tags = [.. CommonMethods.GetTagObis([firstColumnSymbol, secondColumnSymbol])];

            FirstParameterHesSymbol = firstColumnSymbol;
            SecondParameterHesSymbol = secondColumnSymbol;

            // Exactly two cells are created, and they start as null floats. Handle indexes [0] and
            // [1] directly, so this count must stay at two.
            Values =
            [
                new() {Value = (float?)null, Editor = Editor.CreateCommonNumberEditorDoubleValue()},
                new() {Value = (float?)null, Editor = Editor.CreateCommonNumberEditorDoubleValue()}
            ];

        }
    }
}
