/*
 * Translates between the configurator's view-model parameters and the GsmModel configuration tree
 * in both directions. In one direction it writes edited values, enable flags, balance templates
 * and send flags into the model. Parameters are located either by a numeric Header or by a string
 * CtrlHeader, and some methods descend into child groups. In the other direction it builds
 * combo-box items and bit checkboxes from model values for a given locale. It also converts the
 * working mode between bit flags and display strings. All methods are stateless extension methods
 * that act directly on the objects passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    public static class GSMAdapterExtensions
    {
        /// <summary>
        /// Writes the parameter's value into the model at the slot addressed by its numeric Header
        /// and Index; a null parameter leaves the model unchanged.
        /// </summary>
        public static void UpdateModel(this GsmModel gsmModel, ModulParameter parameter)
        {
            if (parameter == null) return;
            var oldValue = gsmModel.GetValue(parameter.Header, parameter.Index);
            gsmModel.SetValue(parameter.Header, parameter.Index, parameter.Value);
        }

        /// <summary>
        /// Same as UpdateModel, but addresses the slot by the string CtrlHeader instead of the
        /// numeric Header.
        /// </summary>
        public static void UpdateModelCtrl(this GsmModel gsmModel, ModulParameter parameter)
        {
            if (parameter == null) return;
            var oldValue = gsmModel.GetValueCtrl(parameter.CtrlHeader, parameter.Index);
            gsmModel.SetValueCtrl(parameter.CtrlHeader, parameter.Index, parameter.Value);
        }

        /// <summary>
        /// Stores a checkbox state as a byte flag.
        /// </summary>
        public static void UpdateModelEnableFlag(this GsmModel gsmModel, ModulParameter parameter)
        {
            if (parameter == null) return;
            // Only a boxed bool is accepted, so a string such as "true" leaves the model
            // unchanged.
            if (parameter.Value.GetType() != typeof(bool)) return;
            // true is stored as 1 and false as 255, not 0.
            var value = Convert.ToBoolean(parameter.Value) ? (byte)1 : (byte)255;
            var oldValue = gsmModel.GetValue(parameter.Header, parameter.Index);
            gsmModel.SetValue(parameter.Header, parameter.Index, value);
        }

        /// <summary>
        /// Writes the plus and minus balance templates as strings into one value of the model. Both
        /// parameters must be non-null. The value is located through posParameter's Header and
        /// Index alone, and negParameter only supplies the minus text.
        /// </summary>
        public static void UpdateModelBalanceTemlate(this GsmModel gsmModel, ModulParameter posParameter, ModulParameter negParameter)
        {
            if (posParameter == null || negParameter == null) return;
            var group = gsmModel.GroupParameters.FirstOrDefault(g =>
                g.GroupParam.Any(p => p.Header == posParameter.Header))?.GroupParam;
            var param = group?.FirstOrDefault(x => x.Header == posParameter.Header);
            if (param == null) return;
            // Index is matched against ShowIndex, not the list position. The as cast yields null
            // for any other value type, which ends the update without changes.
            var gsmValue = param.GsmValues.FirstOrDefault(x => x.ShowIndex == posParameter.Index)
                as GsmValueBalanceTemplate;
            if (gsmValue == null) return;
            gsmValue.TemplatePlusValue = Convert.ToString(posParameter.Value);
            gsmValue.TemplateMinusValue = Convert.ToString(negParameter.Value);
        }

        /// <summary>
        /// Returns the first bit entry whose ValuableIndex equals index, or null when there is
        /// none.
        /// </summary>
        public static BitValue GetByValIndex(this GsmValueBitField field, int index)
        {
            if (field.BitValues.FirstOrDefault(x => x.ValuableIndex == index) is { } bitValue)
                return bitValue;
            return null;
        }
        /// <summary>
        /// Tests a zero-based bit. For example, 0b0000_0101 with index 2 gives true, and with index
        /// 1 gives false.
        /// </summary>
        public static bool GetBitValue(this byte byteValue, int index) => (byteValue & (1 << index)) != 0;

        public static string GetWorkingModeString(this byte workingModeByte)
        {
            // Priority order matters: a byte with several mode bits set reports the first match,
            // so ClientDALNOVO wins over Server, Client and NIDD.
            if ((workingModeByte & ((int)GsmRBit.ClientDALNOVO)) != 0)
                return "ClientDALNOVO";
            if ((workingModeByte & ((int)GsmRBit.Server)) != 0)
                return "Server";
            if ((workingModeByte & ((int)GsmRBit.Client)) != 0)
                return "Client";
            if ((workingModeByte & ((int)GsmRBit.NIDD)) != 0)
                return "NIDD";
            return "";
        }

        /// <summary>
        /// Unlike the byte overload, zero maps to "SMS" and Client is tested before ClientDALNOVO, so
        /// a value with both bits reads as "Client".
        /// </summary>
        public static string GetWorkingModeString(this ushort workingModeByte)
        {
            if (workingModeByte == 0x00)
                return "SMS";
            if ((workingModeByte & ((int)GsmRBit.Client)) != 0)
                return "Client";
            if ((workingModeByte & ((int)GsmRBit.ClientDALNOVO)) != 0)
                return "ClientDALNOVO";
            if ((workingModeByte & ((int)GsmRBit.Server)) != 0)
                return "Server";
            if ((workingModeByte & ((int)GsmRBit.NIDD)) != 0)
                return "NIDD";
            return "";
        }

        /// <summary>
        /// Maps a working-mode display string back to its flag byte. A non-string value or an
        /// unknown name gives 0.
        /// </summary>
        public static byte GetWorkingModeBytes(this ModulParameter workingMode)
        {
            switch (workingMode.Value as string)
            {
                case "ClientDALNOVO":
                    return (byte)GsmRBit.ClientDALNOVO;
                case "Server":
                    return (byte)GsmRBit.Server;
                case "Client":
                    // "Client" sets both the Client and ClientDALNOVO bits; read back through the
                    // byte overload this yields "ClientDALNOVO", through the ushort overload
                    // "Client".
                    return (byte)(GsmRBit.Client | GsmRBit.ClientDALNOVO);
                case "NIDD":
                    return (byte)GsmRBit.NIDD;
            }
            return 0;
        }

        /// <summary>
        /// Builds one combo item per fixed value, keyed by the value converted to byte. The locale
        /// must be a key in every item's Name, and each value must fit in 0–255.
        /// </summary>
        public static List<ComboBoxItem> GetComboBoxItemsByte(this GsmValueFixed modelValue, string locale)
        {
            var itemsList = new List<ComboBoxItem>();
            foreach (var modelItem in modelValue.FixedValues)
            {
                var item = new ComboBoxItem() { Key = Convert.ToByte(modelItem.Value), Name = modelItem.Name[locale] };
                itemsList.Add(item);
            }
            return itemsList;
        }

        /// <summary>
        /// Same as GetComboBoxItemsByte but with Int32 keys, so values above 255 are allowed.
        /// </summary>
        public static List<ComboBoxItem> GetComboBoxItemsInt(this GsmValueFixed modelValue, string locale)
        {
            var itemsList = new List<ComboBoxItem>();
            foreach (var modelItem in modelValue.FixedValues)
            {
                var item = new ComboBoxItem() { Key = Convert.ToInt32(modelItem.Value), Name = modelItem.Name[locale] };
                itemsList.Add(item);
            }
            return itemsList;
        }

        /// <summary>
        /// Builds a checkbox view model for each bit of the field, reading the checked state from
        /// the field's current byte. The field must be a GsmValueUInt8 for the cast to succeed.
        /// </summary>
        public static List<BitValueVM> GetVMBitValues(this GsmValueBitField modelValue, string locale)
        {
            var itemList = new List<BitValueVM>();
            foreach (var bitValue in modelValue.BitValues)
            {
                var item = new BitValueVM
                {
                    DisplayName = bitValue.Name[locale],
                    Value = Convert.ToByte(1 << (bitValue.ValuableIndex - 1)),
                    IsChecked = GetBitValue(Convert.ToByte(((GsmValueUInt8)modelValue).Value), bitValue.ValuableIndex - 1)
                };
                itemList.Add(item);
            }

            return itemList;
        }

        /// <summary>
        /// Chooses the addressing scheme by checking only the first parameter of the first group: a
        /// CtrlHeader there selects the CtrlHeader search for the whole model. The model therefore
        /// needs at least one group with one parameter.
        /// </summary>
        public static void SetSendHeader(this GsmModel gsmModel, ModulParameter parameter)
        {
            if (gsmModel.GroupParameters[0].GroupParam[0].CtrlHeader != null)
                SetSendHeaderCtrl(gsmModel, parameter);
            else
                SetSendHeaderLegacy(gsmModel, parameter);
        }

        /// <summary>
        /// Sets the send flag on the first parameter whose numeric Header matches, searching only
        /// the top-level groups.
        /// </summary>
        public static void SetSendHeaderLegacy(this GsmModel gsmModel, ModulParameter parameter)
        {
            if (parameter == null) return;

            var listParam = gsmModel.GroupParameters.FirstOrDefault(g =>
                g.GroupParam.Any(p => p.Header == parameter.Header))?.GroupParam;

            if (listParam == null) return;

            // This cannot be null, because the group was picked for containing a parameter with
            // this Header.
            var param = listParam.FirstOrDefault(x => x.Header == parameter.Header);

            param.Send = parameter.IsToSend;
        }

        /// <summary>
        /// Sets the send flag on the first parameter whose CtrlHeader matches. A group without
        /// children is searched in its own parameters. A group with children is searched only
        /// through those children, and its own GroupParam list is skipped.
        /// </summary>
        public static void SetSendHeaderCtrl(this GsmModel gsmModel, ModulParameter parameter)
        {
            if (parameter == null) return;

            foreach (var group in gsmModel.GroupParameters)
            {
                if (group.ChildsGroup == null)
                {
                    var param = group.GroupParam.FirstOrDefault(x => x.CtrlHeader == parameter.CtrlHeader);

                    if (param == null) continue; //Групповой flag

                    param.Send = parameter.IsToSend;
                    return;
                }
                else
                {
                    foreach (var childGroup in group.ChildsGroup)
                    {
                        var childParam = childGroup.GroupParam.FirstOrDefault(x => x.CtrlHeader == parameter.CtrlHeader);

                        if (childParam != null)
                        {
                            childParam.Send = parameter.IsToSend;
                            return;
                        }
                    };
                    // Without a match among the child groups, the search moves on to the
                    // next group.
                    continue;
                }
            }
        }

        /// <summary>
        /// Same search as the overload above, but the flag comes from isSend instead of
        /// parameter.IsToSend.
        /// </summary>
        public static void SetSendHeaderCtrl(this GsmModel gsmModel, ModulParameter parameter, bool isSend)
        {
            if (parameter == null) return;

            foreach (var group in gsmModel.GroupParameters)
            {
                if (group.ChildsGroup == null)
                {
                    var param = group.GroupParam.FirstOrDefault(x => x.CtrlHeader == parameter.CtrlHeader);

                    if (param == null) continue; //Групповой flag

                    param.Send = isSend;
                    return;
                }
                else
                {
                    foreach (var childGroup in group.ChildsGroup)
                    {
                        var childParam = childGroup.GroupParam.FirstOrDefault(x => x.CtrlHeader == parameter.CtrlHeader);

                        if (childParam != null)
                        {
                            childParam.Send = isSend;
                            return;
                        }
                    };
                    // As in the overload without isSend: without a match among the child groups,
                    // the search moves on to the next group.
                    continue;
                }
            }
        }

        /// <summary>
        /// Header 0 is treated as "no header" and ignored. Otherwise this sets the send flag on the
        /// first top-level parameter with that Header.
        /// </summary>
        public static void SetSendHeader(this GsmModel gsmModel, byte header, bool isSend)
        {
            if (header == 0) return;

            var listParam = gsmModel.GroupParameters.FirstOrDefault(g =>
                g.GroupParam.Any(p => p.Header == header))?.GroupParam;

            if (listParam == null) return;

            var param = listParam.FirstOrDefault(x => x.Header == header);

            param.Send = isSend;

        }

        /// <summary>
        /// Unlike the ModulParameter overloads, this searches only the top-level GroupParam lists
        /// and never looks into child groups. A CtrlHeader that exists only in a child group is
        /// therefore left unchanged.
        /// </summary>
        public static void SetSendHeaderCtrl(this GsmModel gsmModel, string header, bool isSend)
        {
            if (header == null) return;

            var listParam = gsmModel.GroupParameters.FirstOrDefault(g =>
                g.GroupParam.Any(p => p.CtrlHeader == header))?.GroupParam;

            if (listParam == null) return;

            var param = listParam.FirstOrDefault(x => x.CtrlHeader == header);

            param.Send = isSend;

        }
    }
}
