/*
 * Builds one editable arbitrator row for a device configuration grid: a caption looked up from a
 * localized key, and five value columns that all start empty. Subclasses supply only the
 * arbitrator key through the constructor. The column layout and every dropdown's labels are fixed
 * here. Each row starts readable and writable, visible and in its initial state, and carries a
 * shared relation key.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry
{
    /// <summary>
    /// Abstract, so only subclasses are created. Each subclass passes its own arbitrator key, which
    /// is stored and also used as the caption's localization key.
    /// </summary>
    public abstract class ArbitratorParameter : Parameter
    {
        /// <summary>
        /// Stored exactly as passed, null included; only the caption lookup below replaces null.
        /// </summary>
        public string Arbitr { get; }
        /// <summary>
        /// Sets the inherited properties itself instead of taking them as arguments, so every
        /// arbitrator row gets the same access level, visibility, start state and relation key.
        /// </summary>
        public ArbitratorParameter(ICEStringLocalizer localizer, string arbitr)
        {
            Arbitr = arbitr;
            ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
            Visible = true;
            State = ParameterState.Init;
            // Every instance gets this same relation key, whatever its arbitrator key is.
            RelationKey = "Arbitrator";

            // A null key is replaced by an empty string so the localizer indexer is never given
            // null. The Arbitr property above still holds null.
            Caption = localizer[arbitr ?? ""];

            // The five columns come in this order: two checkboxes, two dropdowns with the same
            // seventeen weight labels, and a read-only dropdown of three last-request labels. The
            // two weight lists are built separately. Each uses the keys ending in 0, then 1, 2, 4
            // and so on, doubling up to 32768. Reordering the entries changes the index at which
            // each column sits in Values.
            Values = new ObservableCollection<ParameterValue>
            {
                new ParameterValue()
                {
                    // Both checkbox columns are editable and start as null rather than false. The
                    // final last-request column is not editable, so only code can change its
                    // value.
                    Editor = Editor.CreateCheckbox(),
                    Editable = true,
                    Value = null
                },
                new ParameterValue()
                {
                    Editor = Editor.CreateCheckbox(),
                    Editable = true,
                    Value = null
                },
                new ParameterValue()
                {
                    Editable = true,
                    Editor = Editor.CreateCommonComboBox(new object[] {localizer["ARBITRATOR_WEIGHTS_0"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_1"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_2"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_4"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_8"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_16"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_32"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_64"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_128"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_256"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_512"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_1024"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_2048"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_4096"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_8192"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_16384"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_32768"]
                                                                                                }),
                    Value = null
                },
                new ParameterValue()
                {
                    Editable = true,
                    Editor = Editor.CreateCommonComboBox(new object[] {localizer["ARBITRATOR_WEIGHTS_0"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_1"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_2"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_4"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_8"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_16"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_32"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_64"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_128"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_256"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_512"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_1024"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_2048"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_4096"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_8192"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_16384"],
                                                                                                    localizer["ARBITRATOR_WEIGHTS_32768"]
                                                                                                }),
                    Value = null
                },
                new ParameterValue()
                {
                    Editable = false,
                    Editor = Editor.CreateCommonComboBox(new object[] {localizer["ARBITRATOR_LAST_REQUEST_Disconnect"],
                                                                                                   localizer["ARBITRATOR_LAST_REQUEST_Connect"],
                                                                                                   localizer["ARBITRATOR_LAST_REQUEST_None"]}),
                    Value = null
                },
            };
        }
    }
}
