/*
 * Models one observable parameter: a symbol, an access level, display flags and an ordered
 * collection of ParameterValue items, with change notification generated by the MVVM toolkit for
 * the attributed fields. Setting State raises ParameterCheckChanged unless
 * StateStateChangedPrevent is set. Every assignment to ExecState stamps the current time and
 * raises ParameterExecStateChanged. Values travel as text through ParameterValueDefaultSerializer,
 * are copied between parameters by ApplyValuesFrom when editor kinds match, and are checked by
 * IsValid. Equality and hashing use Symbol, access level and the values in order.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Oblatia.AdminTools.DataModel
{
    [DebuggerDisplay("Parameter: {Symbol}:{DebugId}")]
    public partial class Parameter : ObservableObject, IEquatable<Parameter>
    {
        /// <summary>
        /// Shared by all instances and incremented atomically in the DebugId initializer, so each
        /// Parameter gets a distinct, increasing id for the debugger display, even when instances
        /// are created on several threads.
        /// </summary>
        private static long Counter;

        /// <summary>
        /// Key that associates HALF VISUAL widget to all parameters inside using common key
        /// </summary>
        public string RelationKey { get; set; }
        /// <summary>
        /// Property to show widget is HALF VISUAL widget, and handles input itself
        /// </summary>
        public bool HasOwnButton { get; set; }

        /// <summary>
        /// Provides HALF VISUAL widget handles user input itself
        /// </summary>
        public Object Owner { get; set; }

        //----------------------------------------
        internal long DebugId = Interlocked.Increment(ref Parameter.Counter);

        //----------------------------------------
        public string Symbol = "";

        /// <summary>
        /// Symbol and ParameterAccessLevel under their older names.
        /// </summary>
        public string TagSymbol
        {
            get => Symbol;
            set => Symbol = value;
        }

        public ParameterAccessLevel ParType
        {
            get => ParameterAccessLevel;
            set => ParameterAccessLevel = value;
        }

        /// <summary>
        /// The toolkit generates a public Caption property that raises PropertyChanged only when
        /// the value actually changes; the other fields marked this way work the same.
        /// </summary>
        [ObservableProperty]
        string _Caption = "";

        [ObservableProperty]
        bool _Visible = true;
        /// <summary>
        /// Possibility to input user values
        /// </summary>
        public bool Editable { get; set; } = true;


        [ObservableProperty]
        bool _isEnabled = true;

        public ParameterAccessLevel ParameterAccessLevel { get; set; } = ParameterAccessLevel.Read;

        [ObservableProperty]
        public ObservableCollection<Tag> _Tags = new();

        /// <summary>
        /// Order matters: the indexer, ApplyValuesFrom, Equals and GetHashCode all work position by
        /// position.
        /// </summary>
        [ObservableProperty]
        ObservableCollection<ParameterValue> _values = new();


        /// <summary>
        /// Assigning a different value through the generated State property calls OnStateChanged
        /// below.
        /// </summary>
        [ObservableProperty]
        ParameterState _state;

        public delegate void ParameterCheckChangedHandler(ParameterState value, Parameter par);

        /** Discussion
         * After changing the ExecutionState, widget coloring happens
         * After coloring, widget calls state checking with validation, that also calls state changed delegate.
         * To prevent recursion of validation, we use this prevent flag
         */
        public volatile bool StateStateChangedPrevent = false;

        public bool ImportantFl;
        DateTime? _execStateDateTime;
        public DateTime? ExecStateDateTime
        {
            get => _execStateDateTime;
            set
            {
                // Equal values return early, so no PropertyChanged is raised when nothing changed.
                if (_execStateDateTime == value) return;
                _execStateDateTime = value;
                OnPropertyChanged(nameof(ExecStateDateTime));
            }
        }

        ParameterExecutionState _ExecState;
        public ParameterExecutionState ExecState
        {
            get => _ExecState;
            set
            {
                // The timestamp is refreshed on every set, even when the same state is assigned
                // again.
                ExecStateDateTime = DateTime.Now;

                if (_ExecState != value)
                {
                    _ExecState = value;
                    OnPropertyChanged(nameof(ExecState));                  
                }
                // Raised outside the change check, so handlers see every assignment, repeats
                // included, together with the new timestamp.
                ParameterExecStateChanged?.Invoke(this, value, ExecStateDateTime);
            }
        }



        public delegate void ParameterExecStateChangedHandler(Parameter par, ParameterExecutionState execState, DateTime? parExecStateDateTime);

        public event ParameterExecStateChangedHandler ParameterExecStateChanged;

        public Parameter()
        {
        }

        public Group GroupObj { get; set; }

        public ParameterValue this[int idx]
        {
            get
            {
                return this.Values.GetValueSafe(idx, null);
            }
        }

        //----------------------------------------
        public virtual string SerializeValues()
        {
            try
            {
                // Any exception falls through to the empty string below.
                return ParameterValueDefaultSerializer.SerializeValues(this.Values);
            }
            catch (Exception ex)
            {

            }
            return "";
        }

        //----------------------------------------
        public virtual void DeserializeValues(string serializedValues)
        {
            try
            {
                // Exceptions are swallowed, so the caller gets no sign that parsing failed.
                ParameterValueDefaultSerializer.DeserializeValues(this.Values, serializedValues);
            }
            catch (Exception ex)
            {

            }
        }

        //----------------------------------------
        public virtual Parameter CreateCopy()
        {
            // ApplyDefaultParametersOnCopy is protected so overrides can create their own subtype
            // and fill it the same way.
            var copyP = new Parameter();
            this.ApplyDefaultParametersOnCopy(copyP);
            return copyP;
        }

        //----------------------------------------
        protected void ApplyDefaultParametersOnCopy(Parameter copyP)
        {
            // Only these settings are carried over; GroupObj and Owner are shared references,
            // while Tags, ExecState and event subscribers stay at the new instance's defaults.
            copyP.Symbol = this.Symbol;
            copyP.ParameterAccessLevel = this.ParameterAccessLevel;
            copyP.Editable = this.Editable;
            // This runs the copy's OnStateChanged, but the fresh copy has no subscribers yet.
            copyP.State = this.State;
            copyP.RelationKey = this.RelationKey;
            copyP.Visible = this.Visible;
            copyP.Caption = this.Caption;
            copyP.GroupObj = this.GroupObj;
            copyP.Owner = this.Owner;
            copyP.Values = this.Values;
            // The final Values is a new collection of new ParameterValue objects, each with its
            // own validator list (empty when the source has none), so changing the copy's values
            // leaves this parameter's untouched; Editor and ValueUpdated are still shared
            // references.
            copyP.Values = new ObservableCollection<ParameterValue>(this.Values.Select(x => new ParameterValue(x.Validators?.ToList() ?? new List<ParameterValue.ValidationDelegate>()) { Symbol = x.Symbol, Editable = x.Editable, Editor = x.Editor, Value = x.Value, ValueUpdated = x.ValueUpdated }));
        }

        //------------------
        public event ParameterCheckChangedHandler ParameterCheckChanged;

        partial void OnStateChanged(ParameterState value)
        {
            // State is already stored at this point; only the notification is suppressed, so
            // validation triggered by widget coloring does not re-raise it.
            if (StateStateChangedPrevent)
                return;

            ParameterCheckChanged?.Invoke(value, this);
        }

        public bool Equals(Parameter? other)
        {
            if (ReferenceEquals(this, other))
                return true;

            if (other is null) return false;
            if (Symbol != other.Symbol ||
                ParameterAccessLevel != other.ParameterAccessLevel)
                return false;

            if (Values.Count != other.Values.Count)
                return false;

            // сравниваем по порядку
            for (int i = 0; i < Values.Count; i++)
            {
                // Comparison is by position, so the same values in a different order make the
                // parameters unequal.
                if (Values[i] != other.Values[i])
                    return false;
            }

            return true;
        }

        public override bool Equals(object? obj) => Equals(obj as Parameter);
        /// <summary>
        /// Hashes the same fields Equals compares, so equal parameters hash alike; the result
        /// changes whenever Symbol, access level or Values change.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Symbol);
            hash.Add(ParameterAccessLevel);

            foreach (var v in Values)
                hash.Add(v);

            return hash.ToHashCode();
        }
        public static bool operator ==(Parameter? left, Parameter? right)
     => EqualityComparer<Parameter>.Default.Equals(left, right);
        public static bool operator !=(Parameter? left, Parameter? right)
            => !(left == right);

        public void ApplyValuesFrom(Parameter source, bool callUpdateDelegate = false)
        {
            // The == operator compares by content, so this also returns early when source merely
            // equals this parameter.
            if (source == this)
                return;

            // Iterates this parameter's Values, so extra values in source are ignored.
            for (int i = 0; i < this.Values.Count; i++)
            {

                var sourceValue = source.Values.GetValueSafe(i);
                // A value is copied only when both editor kind and value type match; if
                // sourceValue is null, both sides compare null only when this value has no Editor,
                // and its Value then becomes null.
                if (sourceValue?.Editor?.EditorsType == this.Values[i].Editor?.EditorsType &&
                 sourceValue?.Editor?.EditorValueType == this.Values[i].Editor?.EditorValueType)
                {
                    this.Values[i].Value = sourceValue?.Value;

                    // The update delegate runs only on request, once per copied value, with a new
                    // empty argument.
                    if (callUpdateDelegate == true)
                        this.Values[i].ValueUpdated?.Invoke(new ParameterValueUpdatedArg(), this.Values[i]);
                }
            }
        }

        public bool IsValid(out IEnumerable<ParameterValue> invalidValues)
        {
            // Each value validates its own Value; ToList evaluates once, so the count and the
            // returned list agree, and an empty Values counts as valid.
            var invalid = Values
                .Where(x => !x.IsValid(x.Value, out _))
                .ToList();

            bool isValid = invalid.Count == 0;
            invalidValues = invalid;
            return isValid;
        }
    }
}
