/*
 * Models one configurable task as a Parameter whose Values list holds eleven ParameterValue cells,
 * built by CreateParValueHelper and kept in fixed private fields. The typed properties read and
 * write those cells, converting the stored object to the property type. The option arrays for
 * combo and list boxes are built from enum members, with each member's display text fetched
 * through Main.GetString. CreateCopy copies every cell, then rebinds the fields by position, so
 * the order of Values.Add in the constructor and the indexes in CreateCopy must stay the same.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.AdminTools.Libs.CE805M.Helpers;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.TaskParametersPage
{
    public class TaskParameters : Parameter
    {
        public TaskParameters()
        {
            // Each constructed instance gets a new GUID, so no two instances share a Symbol.
            Symbol = $"TaskParameter_{Guid.NewGuid()}";
            Editable = true;
            ParameterAccessLevel = ParameterAccessLevel.ReadAndWrite;

            _name = CreateParValueHelper.CreateDefaultPars();
            // The option arrays used here are field initializers, and those run before the
            // constructor body, so they are already filled.
            _taskType = CreateParValueHelper.CreateComboBoxPars(TaskTypesList);
            _priority = CreateParValueHelper.CreateDefaultEditableIntPars(0, 19);
            _quantities = CreateParValueHelper.CreateDefaultListBox(QuantitiesList);
            _collectionDepth = CreateParValueHelper.CreateDefaultEditableIntPars(0, 65535);
            _readingTheRelayStatuse = CreateParValueHelper.CreateCheckBoxPars();
            _timeUnits = CreateParValueHelper.CreateComboBoxPars(TimeUnitsList);
            _numberOfUnits = CreateParValueHelper.CreateDefaultEditableIntPars(0, 63);
            _startDelay = CreateParValueHelper.CreateDefaultEditableIntPars(0, 63);
            _executionLimit = CreateParValueHelper.CreateDefaultEditableIntPars(0, 63);
            _accountingGroups = CreateParValueHelper.CreateDefaultListBox(AccountingGroupsList);

            // The order of these adds fixes the indexes CreateCopy uses: 0 is the name, 1 the task
            // type, and so on up to 10 for the accounting groups.
            Values.Add(_name);
            Values.Add(_taskType);
            Values.Add(_priority);
            Values.Add(_quantities);
            Values.Add(_collectionDepth);
            Values.Add(_readingTheRelayStatuse);
            Values.Add(_timeUnits);
            Values.Add(_numberOfUnits);
            Values.Add(_startDelay);
            Values.Add(_executionLimit);
            Values.Add(_accountingGroups);
        }

        private ParameterValue _name;
        private ParameterValue _taskType;
        private ParameterValue _priority;
        private ParameterValue _quantities;
        private ParameterValue _collectionDepth;
        private ParameterValue _readingTheRelayStatuse;
        private ParameterValue _timeUnits;
        private ParameterValue _numberOfUnits;
        private ParameterValue _startDelay;
        private ParameterValue _executionLimit;
        private ParameterValue _accountingGroups;

        /// <summary>
        /// Each entry's text comes from the key prefix plus the member name, in the enum's value
        /// order, so a combo index matches the enum member at that position.
        /// </summary>
        private string[] TaskTypesList = Enum.GetValues(typeof(TaskTypesListEnum)).Cast<TaskTypesListEnum>().Select(e => Main.GetString($"TaskTypes_{e.ToString()}")).ToArray();
        private string[] QuantitiesList = Enum.GetValues(typeof(QuantitiesListEnum)).Cast<QuantitiesListEnum>().Select(e => Main.GetString($"Quantities_{e.ToString()}")).ToArray();
        private string[] TimeUnitsList = Enum.GetValues(typeof(TimeUnitsListEnum)).Cast<TimeUnitsListEnum>().Select(e => Main.GetString($"TimeUnits_{e.ToString()}")).ToArray();
        private string[] AccountingGroupsList = Enum.GetValues(typeof(AccountingGroupsListEnum)).Cast<AccountingGroupsListEnum>().Select(e => Main.GetString($"AccountingGroups_{e.ToString()}")).ToArray();

        /// <summary>
        /// Convert.ToInt32 on a null object returns 0, so this getter gives 0 instead of null when
        /// no value is stored.
        /// </summary>
        public ushort? Name { get => (ushort)Convert.ToInt32(_name.Value); set => _name.Value = (object)value; }
        /// <summary>
        /// Like Name, TaskType and TimeUnits return 0 rather than null for an empty cell, since
        /// they skip the null check.
        /// </summary>
        public int? TaskType { get => Convert.ToInt32(_taskType.Value); set => _taskType.Value = (object)value; }
        /// <summary>
        /// The null check lets an empty cell come back as null. CollectionDepth, NumberOfUnits,
        /// StartDelay and ExecutionLimit follow the same pattern.
        /// </summary>
        public int? Priority { get => _priority.Value is object ? Convert.ToInt32(_priority.Value) : null; set => _priority.Value = (object)value; }
        /// <summary>
        /// `as` yields null when the stored value is not an object array, for example when it is
        /// null.
        /// </summary>
        public object[] Quantities { get => _quantities.Value as object[]; set => _quantities.Value = (object)value; }
        public int? CollectionDepth { get => _collectionDepth.Value is object ? Convert.ToInt32(_collectionDepth.Value) : null; set => _collectionDepth.Value = (object)value; }
        /// <summary>
        /// Any value that is not a boxed bool, null included, reads as false.
        /// </summary>
        public bool ReadingTheRelayStatuse { get => _readingTheRelayStatuse.Value is bool v1 ? v1 : false; set => _readingTheRelayStatuse.Value = (object)value; }
        public int? TimeUnits { get => Convert.ToInt32(_timeUnits.Value); set => _timeUnits.Value = (object)value; }
        public int? NumberOfUnits { get => _numberOfUnits.Value is not null ? Convert.ToInt32(_numberOfUnits.Value) : null; set => _numberOfUnits.Value = (object)value; }
        public int? StartDelay { get => _startDelay.Value is not null ? Convert.ToInt32(_startDelay.Value) : null; set => _startDelay.Value = (object)value; }
        public int? ExecutionLimit { get => _executionLimit.Value is not null ? Convert.ToInt32(_executionLimit.Value) : null; set => _executionLimit.Value = (object)value; }
        public object[] AccountingGroups { get => _accountingGroups.Value as object[]; set => _accountingGroups.Value = (object)value; }

        public override Parameter CreateCopy()
        {
            TaskParameters par = new TaskParameters();
            // The new instance's constructor has already built default cells. This replaces them
            // with copies of this instance's cells.
            par.Values = new ObservableCollection<ParameterValue>(Values.Select(x => x.CreateCopy()));
            // Without this rebinding, the copy's properties would still point at the discarded
            // default cells and not at the copied values.
            par._name = par.Values[0];
            par._taskType = par.Values[1];
            par._priority = par.Values[2];
            par._quantities = par.Values[3];
            par._collectionDepth = par.Values[4];
            par._readingTheRelayStatuse = par.Values[5];
            par._timeUnits = par.Values[6];
            par._numberOfUnits = par.Values[7];
            par._startDelay = par.Values[8];
            par._executionLimit = par.Values[9];
            par._accountingGroups = par.Values[10];
            ApplyDefaultParametersOnCopy(par);

            return par;
        }
    }
}
