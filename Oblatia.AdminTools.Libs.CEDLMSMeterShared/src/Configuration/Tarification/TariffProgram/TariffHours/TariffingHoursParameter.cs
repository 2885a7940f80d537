/*
 * Builds a visible, editable tariff-hours parameter whose value is three positional fields: a
 * combo box of three localized calculation-mode labels, then two integer hour fields. All three
 * start with a null value. The base receives null, and the name given by the subclass decides
 * whether the parameter gets a relation key.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffProgram.TariffHours
{
    public class TariffingHoursParameter : CommonOperationParameter
    {
        /// <summary>
        /// Для получения данных из конфигурации счетчика
        /// </summary>
        public string Name { get; }

        public TariffingHoursParameter(ICEStringLocalizer localizer, string name) :
            base(null)
        {
            Name = name;
        
            Visible = true;
            State = ParameterState.Normal;
            ParameterAccessLevel = ParameterAccessLevel.Both;
            Editable = true;
            // The test is a case-sensitive substring match. For example, "MorningMaxHours" and
            // "EveningMaxHours" match, but "BigLoadsHours" does not and gets no relation key here.
            // A null name throws at this call.
            if ((name.Contains("MaxHours")))
            {
                RelationKey = "MAX_HOURS";
            }
            // Consumers find these values by position, not by tag. The first hour field accepts
            // 0–23 and the second 1–23, so only the first can hold 0.
            Values = new ObservableCollection<ParameterValue> {
                new ParameterValue
                {
                    Editable = true,
                    Editor = Editor.CreateCommonComboBox(localizer["AT_CALCULATION_MAX_Disable"],
                                                         localizer["AT_CALCULATION_MAX_AroundClock"],
                                                         localizer["AT_CALCULATION_MAX_OnInterval"]),
                    Value = null!
                },
                new ParameterValue()
                {
                    Editable = true,
                    Editor = Editor.CreateCommonNumberEditorIntValue(0, 23),
                    Value = null!
                },
                new ParameterValue()
                {
                    Editable = true,
                    Editor = Editor.CreateCommonNumberEditorIntValue(1, 23),
                    Value = null!
                }
            };
        }
    }
}
