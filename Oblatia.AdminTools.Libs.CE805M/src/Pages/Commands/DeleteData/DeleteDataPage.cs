/*
 * Builds a device page that sends an erase command for one chosen data category, either as a whole
 * or narrowed to a date interval and a list of meter indices. The constructor lays out a toolbar
 * with an action combo box, a removal-type combo box, two date selectors and a meter-list text
 * box, and wires two handlers that show or hide the narrowing fields as the selections change.
 * When the page runs a write exchange, Exchange maps the selected index to an EraseOption. It then
 * invokes either the plain command, or the interval command after parsing the meter list and
 * checking the dates. The combo item order, the EraseToEnum table and the switch in Exchange share
 * one index scheme.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Commands.DeleteData
{
    [AtNode("AT_LIB_NODE_COMMANDS/AT_LIB_NODE_DELETE_DATA_PAGE", TreeNodesType.Page)]
    [AtLibraryKey("AT_DELETE_DATA_PAGE")]
    public class DeleteDataPage : Page
    {
        /// <summary>
        /// Holds the two toolbar rows built in the constructor and is handed to CommonPageData as
        /// the page's toolbar.
        /// </summary>
        private CommonDataPageZone<IDrawableWidget> _toolbar;
        private ObservableCollection<Parameter> _tableDatas;
        private List<AtDataColumn> _columns;
        private ParameterValueWithCaption _textListMeters;
        private ParameterValueWithCaption _firstDateTimeSelectors;
        private ParameterValueWithCaption _lastDateTimeSelectors;
        private ParameterValueWithCaption _parameterCommand;
        private ParameterValueWithCaption _removeType;
        /// <summary>
        /// Both handler delegates are kept in fields so that Dispose can detach the same instances
        /// from ValueUpdated.
        /// </summary>
        private ParameterValueUpdatedDelegate _updatedMainComboBox;
        private ParameterValueUpdatedDelegate _updateRemoveTypeComboBox;
        private readonly Runtime _runtime;
        /// <summary>
        /// Indexed by the action combo box position, so its order must match both the caption list
        /// in the constructor and the switch in Exchange; reordering one without the others makes
        /// the visibility logic and the sent command disagree.
        /// </summary>
        private static readonly EraseOption[] EraseToEnum = new[]
        {
            EraseOption.DeleteTotalsEndMonth,
            EraseOption.DeleteTotalsEndDay,
            EraseOption.DeleteCurrentTotals,
            EraseOption.DeleteCommercialLoadProfile,
            EraseOption.DeleteCircuitParameters,
            EraseOption.DeleteTechnicalLoadProfile,
            EraseOption.DeleteMaximumPower,
            EraseOption.DeleteFreezeFrame,
            EraseOption.DeleteData,
            EraseOption.DeleteAllProfiles,
            EraseOption.DeleteOwnJournal,
            EraseOption.DeleteJournalConnectDevice,
            EraseOption.DeleteDataReplaceMeter,
            EraseOption.DeleteJournalEventMeters,
            EraseOption.DeleteDataPlugPlay
        };

        public DeleteDataPage(Runtime runtime) : base()
        {
            _runtime = runtime;
            _tableDatas = new ObservableCollection<Parameter>();
            _columns = new List<AtDataColumn>();
            _toolbar = new CommonDataPageZone<IDrawableWidget>();

            var stackPanelMain = new AtStackPanel() { Orientation = PanelOrientation.Horizontal };
            var stackPanelCombo = new AtStackPanel() { Orientation = PanelOrientation.Horizontal };

            // Index 0 is the selective mode, which reveals the interval fields, and index 1 is the
            // complete mode; the default of 1 starts the page in complete mode.
            _removeType = new ParameterValueWithCaption
            {
                Caption = Main.GetString("SelectTypeRemoval"),
                Editor = Editor.CreateCommonComboBox(Main.GetString("Selective"), Main.GetString("Complete")),
                Visible = false,
                Value = Convert.ToInt32(1)
            };

            _textListMeters = new ParameterValueWithCaption
            {
                Caption = Main.GetString("MetersList"),
                Editor = Editor.CreateCommonTextEditor(),
                Visible = false
            };

            _firstDateTimeSelectors = new ParameterValueWithCaption
            {
                Caption = Main.GetString("StartDateTimeInterval"),
                Editor = Editor.CreateCommonDateTimeSelector(),
                Visible = false,
                Value = Helpers.Parsers.Parsers.DefaultDateTime
            };

            _lastDateTimeSelectors = new ParameterValueWithCaption
            {
                Caption = Main.GetString("EndDateTimeInterval"),
                Editor = Editor.CreateCommonDateTimeSelector(),
                Visible = false,
                Value = Helpers.Parsers.Parsers.DefaultDateTime
            };

            object[] valuesOptionArray = new object[]
            {
                Main.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseMonthlyTotals"),
                Main.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseDailyTotals"),
                Main.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseCurrentTotals"),
                Main.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseCommercialLoadProfile"),
                Main.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseCircuitParameters"),
                Main.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseTechnicalLoadProfile"),
                Main.GetString("MaximumPower"),
                Main.GetString("FreezeFrame"),
                Main.GetString("DeleteAllData"),
                Main.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseAllProfiles"),
                Main.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseOwnUSPDLog"),
                Main.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseConnectedDeviceLogs"),
                Main.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseMeterReplacementData"),
                Main.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_EraseMeterLogs"),
                Main.GetString("EPV_CEA_OLP_ERASE_DATA_DATATYPE_ErasePlugAndPlayLog")
            };

            // The default index 8 maps to DeleteData, a category with no narrowing fields, so the
            // page opens with only this combo box visible.
            _parameterCommand = new ParameterValueWithCaption
            {
                Caption = Main.GetString("SelectActionType"),
                Editor = Editor.CreateCommonComboBox(valuesOptionArray),
                Visible = true,
                Value = Convert.ToInt32(8),
                Orientation = PanelOrientation.Vertical,
            };

            // Every change of the action type re-evaluates visibility of all narrowing fields,
            // including the current removal type.
            _updatedMainComboBox = (r, v) =>
            {
                SwitchComboBoxMain(v, _removeType, _firstDateTimeSelectors, _lastDateTimeSelectors, _textListMeters);
            };
            _parameterCommand.ValueUpdated += _updatedMainComboBox;

            // A change of removal type only toggles the interval fields; the removal-type box
            // itself stays as the action handler left it.
            _updateRemoveTypeComboBox = (r, v) =>
            {
                SwitchComboRemoveType(v, _firstDateTimeSelectors, _lastDateTimeSelectors, _textListMeters);
            };
            _removeType.ValueUpdated += _updateRemoveTypeComboBox;

            stackPanelCombo.Children.Add(_parameterCommand);
            _parameterCommand.SetProperty<Margin, Space>(new Space(5, 0, 0, 0));

            stackPanelMain.Children.Add(_removeType);
            _removeType.SetProperty<Margin, Space>(new Space(0, 0, 20, 0));
            stackPanelMain.Children.Add(_firstDateTimeSelectors);
            _firstDateTimeSelectors.SetProperty<Margin, Space>(new Space(5, 0, 20, 0));
            stackPanelMain.Children.Add(_lastDateTimeSelectors);
            _lastDateTimeSelectors.SetProperty<Margin, Space>(new Space(15, 0, 20, 0));
            stackPanelMain.Children.Add(_textListMeters);
            _textListMeters.SetProperty<Margin, Space>(new Space(15, 0, 0, 0));
            stackPanelMain.SetProperty<Margin, Space>(new Space(5, 25, 0, 0));

            _toolbar.Values.Add(stackPanelCombo);
            _toolbar.Values.Add(stackPanelMain);

            Commands = new ObservableCollection<AtCommand>
            {
                new ExecuteCommand()
            };

            // Only the Write action type is offered, which is the only type Exchange acts on.
            Data = new CommonPageData(_toolbar, _columns, _tableDatas, new[] { DeviceActionType.Write });
        }

        /// <summary>
        /// The unsigned cast makes negative indices fail the length check as well, so any value
        /// outside the table leaves visibility untouched. The eight categories in the first group
        /// support selective removal: the removal-type box is shown and the interval fields follow
        /// its current value. For example, switching to index 3, commercial load profile, while
        /// removal type is 0 shows all four fields. The seven whole-store categories hide
        /// everything.
        /// </summary>
        private static void SwitchComboBoxMain(ParameterValue v,
                                    ParameterValueWithCaption removeType,
                                    ParameterValueWithCaption textListMeters,
                                    ParameterValueWithCaption firstDateTimeSelectors,
                                    ParameterValueWithCaption lastDateTimeSelectors)
        {
            int selectedValue = Convert.ToInt32(v.Value);

            if ((uint)selectedValue < EraseToEnum.Length)
            {
                switch (EraseToEnum[selectedValue])
                {
                    case EraseOption.DeleteCommercialLoadProfile:
                    case EraseOption.DeleteTechnicalLoadProfile:
                    case EraseOption.DeleteCircuitParameters:
                    case EraseOption.DeleteMaximumPower:
                    case EraseOption.DeleteFreezeFrame:
                    case EraseOption.DeleteCurrentTotals:
                    case EraseOption.DeleteTotalsEndMonth:
                    case EraseOption.DeleteTotalsEndDay:
                        removeType.Visible = true;

                        if (Convert.ToInt16(removeType.Value) == 0)
                        {
                            firstDateTimeSelectors.Visible = true;
                            lastDateTimeSelectors.Visible = true;
                            textListMeters.Visible = true;
                        }
                        else
                        {
                            firstDateTimeSelectors.Visible = false;
                            lastDateTimeSelectors.Visible = false;
                            textListMeters.Visible = false;
                        }
                        break;

                    case EraseOption.DeleteData:
                    case EraseOption.DeleteAllProfiles:
                    case EraseOption.DeleteDataPlugPlay:
                    case EraseOption.DeleteOwnJournal:
                    case EraseOption.DeleteJournalConnectDevice:
                    case EraseOption.DeleteDataReplaceMeter:
                    case EraseOption.DeleteJournalEventMeters:
                        removeType.Visible = false;
                        firstDateTimeSelectors.Visible = false;
                        lastDateTimeSelectors.Visible = false;
                        textListMeters.Visible = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Called only from the removal-type handler; values other than 0 and 1 leave the fields as
        /// they were.
        /// </summary>
        private static void SwitchComboRemoveType(ParameterValue v,
                                    ParameterValueWithCaption textListMeters,
                                    ParameterValueWithCaption firstDateTimeSelectors,
                                    ParameterValueWithCaption lastDateTimeSelectors)
        {
            int value = Convert.ToInt32(v.Value);

            if (value == 0)
            {
                firstDateTimeSelectors.Visible = true;
                lastDateTimeSelectors.Visible = true;
                textListMeters.Visible = true;
            }
            else if (value == 1)
            {
                firstDateTimeSelectors.Visible = false;
                lastDateTimeSelectors.Visible = false;
                textListMeters.Visible = false;
            }
        }

        /// <summary>
        /// Turns the meter list text into the word list the interval command takes. Entries are
        /// split on ';' or ',' and a single number N becomes index N-1. A range A-B becomes two
        /// words: A-1 with the high bit 0x8000 set, then B-1. For example "3-5, 10" yields 0x8002
        /// (32770), 4 and 9. Blank text yields an empty array, and a null value is an error.
        /// </summary>
        private ushort[] ParseIndexMeters(object input)
        {
            if (input == null)
            {
                throw new ArgumentException(Main.GetString("Error_InputMetersEmpty"));
            }

            var inputString = input.ToString();

            if (Regex.IsMatch(inputString, @"^[0-9]\-,\s]+$"))
            {

                throw new ArgumentException(Main.GetString("Error_InputMeters"));
            }

            if (string.IsNullOrWhiteSpace(inputString))
            {
                return Array.Empty<ushort>();
            }

            var result = new List<ushort>();

            // Empty pieces such as those from "1,,2" or a trailing comma are dropped rather than
            // rejected.
            var ranges = inputString.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var range in ranges)
            {
                var trimmedRange = range.Trim();

                if (trimmedRange.Contains('-'))
                {
                    // Empty parts are removed, so "5-" or "-5" leaves one part and fails the count
                    // check below.
                    var rangeParts = trimmedRange.Split('-', StringSplitOptions.RemoveEmptyEntries);

                    if (rangeParts.Length != 2)
                    {
                        throw new ArgumentException($"{Main.GetString("Error_IntervalDate")} {trimmedRange}");
                    }

                    if (!ushort.TryParse(rangeParts[0].Trim(), out _))
                    {
                        throw new ArgumentException($"{Main.GetString("Error_InvalidStartInterval")} {rangeParts[0]}");
                    }

                    if (!ushort.TryParse(rangeParts[1].Trim(), out _))
                    {
                        throw new ArgumentException($"{Main.GetString("Error_InvalidEndDate")} {rangeParts[1]}");
                    }

                    // Both bounds were already checked as ushort above, so these parses do not
                    // throw; subtracting one converts 1-based meter numbers to 0-based indices.
                    int startNumber = int.Parse(rangeParts[0].Trim()) - 1;
                    int endNumber = int.Parse(rangeParts[1].Trim()) - 1;

                    // After the shift both bounds must fall in 0..3999, so the accepted meter
                    // numbers are 1..4000.
                    if (startNumber < 0 || startNumber > 3999 || endNumber < 0 || endNumber > 3999)
                    {
                        throw new ArgumentException($"{Main.GetString("Error_IntervalDate")} {trimmedRange}");
                    }
                    if (startNumber > endNumber)
                    {
                        throw new ArgumentException($"{Main.GetString("Error_StartDateMoreEndDate")} {trimmedRange}");
                    }

                    // The high bit marks the first word of a pair as a range start; 3999 fits in
                    // the low 15 bits, so the flag never collides with an index.
                    ushort intervalFlag = 0x8000;
                    var startWithFlag = (ushort)(startNumber | intervalFlag);
                    result.Add(startWithFlag);

                    result.Add((ushort)endNumber);
                }
                else
                {
                    // Unlike the range branch, a non-numeric or out-of-ushort entry here throws
                    // the parse exception itself, which Exchange then wraps with the erase-command
                    // error text.
                    var number = ushort.Parse(trimmedRange);

                    if (number <= 0 || number > 4000)
                    {
                        throw new ArgumentException($"{Main.GetString("Error_IntervalDate")}");
                    }


                    var index = (ushort)(number - 1);
                    result.Add(index);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Throws for non-DateTime values, for equal dates and for dates outside the supported
        /// window. It returns false only when start is later than end, which Exchange turns into
        /// its own invalid-date error.
        /// </summary>
        private bool DateIntervalValidator(object start, object end)
        {
            DateTime supportedStart, supportedEnd;

            if (start is DateTime)
            {
                supportedStart = (DateTime)start;
            }
            else
            {
                throw new ArgumentException(Main.GetString("Error_InvalidStartInterval"));
            }

            if (end is DateTime)
            {
                supportedEnd = (DateTime)end;
            }
            else
            {
                throw new ArgumentException(Main.GetString("Error_InvalidEndDate"));
            }

            if (supportedStart == supportedEnd)
            {
                throw new ArgumentException(Main.GetString("Error_SameDates"));
            }

            var supportedStartDate = new DateTime(2001, 1, 1);
            // The upper bound is midnight at the start of 31 December 2063, so a later time on
            // that day is rejected.
            var supportedEndDate = new DateTime(2063, 12, 31);

            if (supportedStart < supportedStartDate || supportedStart > supportedEndDate)
            {
                throw new ArgumentException(Main.GetString("Error_StartDate"));
            }

            if (supportedEnd < supportedStartDate || supportedEnd > supportedEndDate)
            {
                throw new ArgumentException(Main.GetString("Error_EndDate"));
            }

            return supportedStart <= supportedEnd;
        }


        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var session = context.Session;

            // This mapping runs before the action-type check, so a command index outside 0..14
            // throws even when the exchange is not a write.
            var eraseValue = _parameterCommand.Value switch
            {
                0 => EraseOption.DeleteTotalsEndMonth,
                1 => EraseOption.DeleteTotalsEndDay,
                2 => EraseOption.DeleteCurrentTotals,
                3 => EraseOption.DeleteCommercialLoadProfile,
                4 => EraseOption.DeleteCircuitParameters,
                5 => EraseOption.DeleteTechnicalLoadProfile,
                6 => EraseOption.DeleteMaximumPower,
                7 => EraseOption.DeleteFreezeFrame,
                8 => EraseOption.DeleteData,
                9 => EraseOption.DeleteAllProfiles,
                10 => EraseOption.DeleteOwnJournal,
                11 => EraseOption.DeleteJournalConnectDevice,
                12 => EraseOption.DeleteDataReplaceMeter,
                13 => EraseOption.DeleteJournalEventMeters,
                14 => EraseOption.DeleteDataPlugPlay,
                _ => throw new Exception("error")
            };

            if (context.DeviceActionType == DeviceActionType.Write)
            {
                try
                {
                    int typeAction = Convert.ToInt16(_parameterCommand.Value);
                    int typeErase = Convert.ToInt16(_removeType.Value);
                    // Indices 8..14 are the whole-store categories, which always use the plain
                    // command. A removal type of 1 forces it for the other categories. The
                    // removal-type value is read even when its box is hidden, but for those
                    // indices it does not change the outcome.
                    if ((typeAction >= 8 && typeAction <= 14) || (typeErase == 1))
                    {
                        await session.Invoke("DeleteDataFormat1", eraseValue, cancellationToken);
                    }
                    else
                    {
                        // The meter list is parsed before the dates are checked, so a bad meter
                        // list is reported first.
                        var list = ParseIndexMeters(_textListMeters.Value);
                        if (!DateIntervalValidator(_firstDateTimeSelectors.Value, _lastDateTimeSelectors.Value))
                        {
                            throw new ArgumentException(Main.GetString("Error_InvalidDate")); ;
                        }

                        await session.Invoke("DeleteDataFormat2", eraseValue, _firstDateTimeSelectors.Value, _lastDateTimeSelectors.Value, list, cancellationToken);
                    }
                }
                catch (TimeoutException)
                {
                    // The message tells the user whether the channel was connected, meaning the
                    // device did not answer, or whether there was no connection at all.
                    throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Connected ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
                }
                catch (Exception deleteEx) when (deleteEx is not OperationCanceledException)
                {
                    throw new ArgumentException($"{Main.GetString("Error_EraseCommand")}: {deleteEx.Message}");
                }
            }
        }

        /// <summary>
        /// Detaches the two visibility handlers from the combo boxes they were attached to in the
        /// constructor.
        /// </summary>
        public void Dispose()
        {
            _parameterCommand.ValueUpdated -= _updatedMainComboBox;
            _removeType.ValueUpdated -= _updateRemoveTypeComboBox;
        }
    }
}
