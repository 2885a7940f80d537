/*
 * Models one editable table row as a Parameter with seventeen text cells, one per private field.
 * The constructor creates each cell through CreateDefaultPars and then appends it to the inherited
 * Values collection. Each string property reads or writes the Value of its own field's cell.
 * Callers fill a row by setting properties after construction; no other method changes the cells.
 */
using Oblatia.AdminTools.DataModel;
using System;
using System.Collections.Generic;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.State.ResultsOfExchangeMDI
{
    /// <summary>
    /// One editable row of exchange results with a connected device; each property maps to one
    /// cell.
    /// </summary>
    public class ResultsExchangeSciParameter : Parameter
    {
        /// <summary>
        /// Each field is assigned once in the constructor and never replaced, so a property always
        /// reaches the object that the constructor placed at that field's position in Values.
        /// </summary>
        private ParameterValue _name;
        private ParameterValue _serialNumber;
        private ParameterValue _address;
        private ParameterValue _state;
        private ParameterValue _dateTime;
        private ParameterValue _timeDivergence;
        private ParameterValue _inModem;
        private ParameterValue _lastAnswer;
        private ParameterValue _incorrectAnswer;
        private ParameterValue _operation;
        private ParameterValue _failure;
        private ParameterValue _exchangeEfficiency;
        private ParameterValue _speedEfficiency;
        private ParameterValue _currentStatus;
        private ParameterValue _communicationQuality;
        private ParameterValue _retranslators;
        private ParameterValue _stability;

        /// <summary>
        /// A new row has every cell present, editable and visible with no value, so it can be shown
        /// at once and filled later through the properties.
        /// </summary>
        public ResultsExchangeSciParameter()
        {
            // A random GUID keeps the symbol unique, so several rows of this type can sit in one
            // group without clashing.
            Symbol = $"ResultsExchangeSciParameter_{Guid.NewGuid()}";
            // Each call gives a separate cell, and no symbol is set on any cell here, so code
            // outside this class can tell the cells apart only by their position in Values.
            _name = CreateDefaultPars();
            _serialNumber = CreateDefaultPars();
            _address = CreateDefaultPars();
            _state = CreateDefaultPars();
            _dateTime = CreateDefaultPars();
            _timeDivergence = CreateDefaultPars();
            _inModem = CreateDefaultPars();
            _lastAnswer = CreateDefaultPars();
            _incorrectAnswer = CreateDefaultPars();
            _operation = CreateDefaultPars();
            _failure = CreateDefaultPars();
            _exchangeEfficiency = CreateDefaultPars();
            _speedEfficiency = CreateDefaultPars();
            _currentStatus = CreateDefaultPars();
            _communicationQuality = CreateDefaultPars();
            _retranslators = CreateDefaultPars();
            _stability = CreateDefaultPars();

            // Add order sets the column order of the row and must match the group's value
            // captions; reordering these lines moves data under the wrong headings.
            Values.Add(_name);
            Values.Add(_serialNumber);
            Values.Add(_address);
            Values.Add(_state);
            Values.Add(_dateTime);
            Values.Add(_timeDivergence);
            Values.Add(_inModem);
            Values.Add(_lastAnswer);
            Values.Add(_incorrectAnswer);
            Values.Add(_operation);
            Values.Add(_failure);
            Values.Add(_exchangeEfficiency);
            Values.Add(_speedEfficiency);
            Values.Add(_currentStatus);
            Values.Add(_communicationQuality);
            Values.Add(_retranslators);
            // Stability is the seventeenth and last column. A new column needs four matching
            // changes: a field, a CreateDefaultPars call, an Add at the caption position, and a
            // property.
            Values.Add(_stability);
        }

        public string Name
        {
            // Getters return null when the cell holds something other than a string, such as a
            // value set directly on the ParameterValue.
            get => _name.Value as string;
            // The setter stores the string unchanged, so an empty string stays empty and null
            // clears the cell.
            set => _name.Value = value;
        }

        public string SerialNumber
        {
            get => _serialNumber.Value as string;
            set => _serialNumber.Value = value;
        }

        public string Address
        {
            get => _address.Value as string;
            set => _address.Value = value;
        }

        public string State
        {
            get => _state.Value as string;
            set => _state.Value = value;
        }

        /// <summary>
        /// Inside this class the name DateTime means this string property, not System.DateTime, so
        /// any use of the type here must be written as System.DateTime.
        /// </summary>
        public string DateTime
        {
            get => _dateTime.Value as string;
            set => _dateTime.Value = value;
        }

        /// <summary>
        /// Like every other column, the divergence is kept as preformatted text, so callers must
        /// format numbers before assigning and parse them back themselves.
        /// </summary>
        public string TimeDivergence
        {
            get => _timeDivergence.Value as string;
            set => _timeDivergence.Value = value;
        }

        public string InModem
        {
            get => _inModem.Value as string;
            set => _inModem.Value = value;
        }

        public string LastAnswer
        {
            get => _lastAnswer.Value as string;
            set => _lastAnswer.Value = value;
        }

        public string IncorrectAnswer
        {
            get => _incorrectAnswer.Value as string;
            set => _incorrectAnswer.Value = value;
        }

        public string Operation
        {
            get => _operation.Value as string;
            set => _operation.Value = value;
        }

        public string Failure
        {
            get => _failure.Value as string;
            set => _failure.Value = value;
        }

        public string ExchangeEfficiency
        {
            get => _exchangeEfficiency.Value as string;
            set => _exchangeEfficiency.Value = value;
        }

        public string SpeedEfficiency
        {
            get => _speedEfficiency.Value as string;
            set => _speedEfficiency.Value = value;
        }

        public string CurrentStatus
        {
            get => _currentStatus.Value as string;
            set => _currentStatus.Value = value;
        }
        
        public string CommunicationQuality
        {
            get => _communicationQuality.Value as string;
            set => _communicationQuality.Value = value;
        }
        
        public string Retranslators
        {
            get => _retranslators.Value as string;
            set => _retranslators.Value = value;
        }
        
        public string Stability
        {
            get => _stability.Value as string;
            set => _stability.Value = value;
        }
        
        /// <summary>
        /// Each call builds a new value with its own text editor, so no editor instance is shared
        /// between cells or rows; there are no validators.
        /// </summary>
        static ParameterValue CreateDefaultPars()
        {
            // The cast selects the constructor overload that takes a list of validation delegates,
            // and passes no list to it.
            return new((List<ParameterValue.ValidationDelegate>)null)
            {
                Editable = true,
                Editor = Editor.CreateCommonTextEditor(),
                Visible = true
            };
        }
    }
}
