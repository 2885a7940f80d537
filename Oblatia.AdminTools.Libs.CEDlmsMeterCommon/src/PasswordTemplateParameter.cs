/*
 * Defines a password parameter with a single editable value that uses a password editor and starts
 * as an empty string. A length validator rejects a value whose length falls outside the bounds
 * given to the constructor, using the master-key error message.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using ParValue = Oblatia.AdminTools.DataModel.ParameterValue;
using ParTypes = Oblatia.AdminTools.DataModel.ParameterAccessLevel;
using ParStates = Oblatia.AdminTools.DataModel.ParameterState;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon
{
    public class PasswordTemplateParameter : Parameter
    {
        /// <summary>
        /// lMin and lMax are inclusive length bounds; both are always set here, so a null value is
        /// checked as length 0 and fails whenever lMin is above 0.
        /// </summary>
        public PasswordTemplateParameter(int lMin, int lMax)
        {
            Visible = true;
            ParType = ParTypes.ChooseAndView;
            State = ParStates.Displed;
            Values = new ObservableCollection<ParValue>
            {
                new ParValue(new List<ParValue.ValidationDelegate>(){LenghtLimitValidator(lMin,lMax, () => Resources.ERROR_MSG_MASTER_KEY ) })
                {
                    Editable = true,
                    Editor = Editor.CreateCommonPasswordEditor(),
                    Value = ""
                }
            };
        }
 
        /// <summary>
        /// A null bound makes its lifted comparison false, so that side goes unchecked. Example
        /// with min 8 and max 16: "abc" (length 3) fails, while 8 to 16 characters pass. A
        /// non-string value counts as empty.
        /// </summary>
        private static ParValue.ValidationDelegate LenghtLimitValidator(int? min,
            int? max, Func<string> errorMessageProvider)
        {
            return (object o, [NotNullWhen(false)] out string? err) =>
            {
                err = null;
                //значения min и max не заданы, проверки нет
                if (o == null && min is null && max is null)
                {
                    return true;
                }
                //значения min и max заданы или значение не null, проверка длины выполняется
                string str = string.Empty;
                if (o is string v)
                {
                    str = v;
                }
                if (str.Length > max || str.Length < min)
                {
                    // The message is fetched only when validation fails.
                    err = errorMessageProvider();
                }
                else return true;
                return false;
            };
        }
    }
}
