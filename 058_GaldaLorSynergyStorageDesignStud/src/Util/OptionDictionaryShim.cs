using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// Abstract base class for view models that save and restore
    /// values to a model's option dictionary. The subclass must implement
    /// <see cref="ConvertFromStringInOptionDictionary"/> which reads from the backing
    /// string value (and may then produce a <typeparamref name="T">value of the 
    /// desired type</typeparamref>, as well as <see cref="ConvertToStringInOptionDictionary"/>,
    /// which takes this type and implements a corresponding write of the string
    /// to the option dictionary.
    /// 
    /// The shim is connected to the three way binding: front end view, to this abstract base class,
    /// to the option dictionary. The view controls <see cref="Value"/>, and what happens
    /// after that is determined by class derived from <see cref="OptionDictionaryShim{T}"/>. </summary>
    public abstract class OptionDictionaryShim<T> : IWeakEventListener, INotifyPropertyChanged
    {
        private readonly OptionDictionary dict;
        private readonly string key;

        /// <summary>
        /// Called by <see cref="Value"/> to convert the string stored in the option dictionary
        /// to a value of type <typeparamref name="T"/>.
        /// </summary>
        protected abstract T ConvertFromStringInOptionDictionary(string value);

        /// <summary>
        /// Called by <see cref="Value"/> to convert a value of type <typeparamref name="T"/>
        /// to the string stored in the option dictionary.
        /// </summary>
        protected abstract string ConvertToStringInOptionDictionary(T value);

        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dict">Where we live in the model.</param>
        /// <param name="key">The key bu which we know ourselves.</param>
        public OptionDictionaryShim(OptionDictionary dict, string key)
        {
            this.dict = dict;
            this.key = key;

            CollectionChangedEventManager.AddListener(dict, this);
        }

        protected string StringValue
        {
            // A missing key reads as this sentinel string, which the shims then map to a default.
            get { return dict.ContainsKey(key) ? dict[key] : "\0REMOVE\0"; }
            set
            {
                // Writing the sentinel removes the key; writing it for a missing key stores
                // nothing and returns.
                if (value == "\0REMOVE\0")
                    { if (dict.ContainsKey(key)) dict.Remove(key); }
                else
                    dict[key] = value;
            }
        }

        public Action<T> UserChangedValueCallback { get; set; }

        /// <summary>
        /// The value of the option. You will be able to bind a front end three way
        /// binding to this property.
        /// </summary>
        public virtual T Value
        {
            get
            {
                return ConvertFromStringInOptionDictionary(StringValue);
            }
            set
            {
                StringValue = ConvertToStringInOptionDictionary(value);
                // The callback runs only on writes through Value, not on changes that arrive from
                // the dictionary.
                if (UserChangedValueCallback != null) UserChangedValueCallback.Invoke(value);
            }
        }

        #region IWeakEventListener members

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            var args = e as NotifyCollectionChangedEventArgs;
            // A reset may change any key, so it always raises a change.
            if (args.Action == NotifyCollectionChangedAction.Reset || 
                OptionDictionaryCollectionChangeAffectsOurKey(args))
                HandleChangeToOurKey();
            return true;
        }

        #endregion

        /// <summary>
        /// Called when we detect that our key has changed.
        /// </summary>
        protected virtual void HandleChangeToOurKey()
        {
            OnPropertyChanged("Value");
        }

        /// <summary>
        /// Raise <see cref="PropertyChanged" /> with an event arg (<paramref name="propertyName"/>).
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Determine whether a given collection change event will have changed our value.
        /// Checks all key value pairs in any collection items for the given key.
        /// </summary>
        /// <param name="args">The <see cref="NotifyCollectionChangedEventArgs"/> that the
        /// option dictionary sent to us in its <see cref="INotifyCollectionChanged.CollectionChanged"/>
        /// event.
        /// </param>
        /// <returns>Whether the change will effect the key it is shimming for.</returns>
        private bool OptionDictionaryCollectionChangeAffectsOurKey(NotifyCollectionChangedEventArgs args)
        {
            var lists = new[] { args.OldItems, args.NewItems };
            return lists.Where(list => list != null)
                .SelectMany(list => list.OfType<KeyValuePair<string, string>>())
                .Where(pair => pair.Key == this.key)
                .Any();
        }
    }

    /// <summary>
    /// Boolean shim, where "off" means <c>false</c> and "on" means <c>true</c>.
    /// 
    /// For any other value of the string (consult <see cref="OptionDictionaryShim{T}.StringValue"/>,
    /// we use "on" == <c>true</c>.
    /// </summary>
    public class OptionDictionaryBoolShim : OptionDictionaryShim<bool>
    {
        private readonly string onValue;
        private readonly string offValue;
        /// <summary>
        /// The sentinel is in the set, so a missing key reads as false.
        /// </summary>
        private static readonly HashSet<string> offValues = new HashSet<string> { "off", "false", "\0REMOVE\0".ToLower() };

        public OptionDictionaryBoolShim(OptionDictionary dict, string key, string offValue, string onValue)
            : base(dict, key)
        {
            this.offValue = offValue;
            this.onValue = onValue;
        }

        public OptionDictionaryBoolShim(OptionDictionary dict, string key)
            : this(dict, key, "off", "on")
        {}

        protected override bool ConvertFromStringInOptionDictionary(string value)
        {
            var not_null = value ?? "\0 TREAT AS TRUE \0";
            // Comparison is case-insensitive for the fixed set, and exact for the custom off
            // value.
            return value != offValue && !offValues.Contains(not_null.ToLower());
        }

        protected override string ConvertToStringInOptionDictionary(bool value)
        {
            return value ? onValue : offValue;
        }
    }

    /// <summary>Implements an option dictionary shim in which a selection from an enumeration of
    /// potential strings is represented</summary>
    public class OptionDictionarySelectionShim : OptionDictionaryShim<string>
    {        
        private readonly List<string> values;
        private readonly string defaultValue;

        public IEnumerable<string> Values
        {
            get { return values; }
        }

        public OptionDictionarySelectionShim(OptionDictionary dict, string key, 
            string defaultValue, IEnumerable<string> values)
            : base(dict, key)
        {
            this.values = new List<string>(values);
            this.defaultValue = defaultValue;
        }

        public OptionDictionarySelectionShim(OptionDictionary dict, string key)
            : this(dict, key, null, Enumerable.Empty<string>())
        {}

        protected override string ConvertFromStringInOptionDictionary(string value)
        {
            // A missing key reads as the default, which is null for the short constructor.
            return value == "\0REMOVE\0" ? defaultValue : value;
        }

        protected override string ConvertToStringInOptionDictionary(string value)
        {
            return value;
        }
    }

    /// <summary>Implements an option dictionary shim holding a size or capacity
    /// together with its unit</summary>
    public class OptionDictionarySizeAndCapacityShim : OptionDictionaryShim<long>
    {
        private static readonly System.Text.RegularExpressions.Regex sizeAndCapacity;
        private static readonly IEnumerable<string> unitOptions; 

        public OptionDictionarySizeAndCapacityShim(OptionDictionary dict, string key)
            : base (dict, key)
        {}

        static OptionDictionarySizeAndCapacityShim()
        {
            // For example "20 GB" matches with value 20 and unit "G"; a value with no unit letter
            // does not match and reads as 0.
            sizeAndCapacity = new System.Text.RegularExpressions.Regex("^(?<value>[0-9]+)\\s?(?<unit>[kmgtKMGT])(B)?$");
            string optionsAsString = "TiB|GiB|MiB|KiB";
            unitOptions = optionsAsString.Split('|');
        }

        /// <summary>Options available as backing units.</summary>
        public static IEnumerable<string> UnitOptions { get { return unitOptions; } } 

        /// <summary>
        /// The suffix "g" gives "GiB", the only option starting with that letter.
        /// </summary>
        public static string DefaultUnit { get { return GetUnitBySuffix("g"); } }
        public string Unit { 
            get
            {
                var match = sizeAndCapacity.Match(StringValue);
                if (match.Success)
                {
                    return GetUnitBySuffix(match.Groups["unit"].Value);
                }
                return DefaultUnit;
            }
            set { StringValue = ConstructBackingValue(Value, value); }
        }

        private static string GetUnitBySuffix(string suffix)
        {
            // Single requires exactly one option starting with the suffix; each regex unit letter
            // k, m, g or t matches one.
            return UnitOptions.Single(u => u.ToLower().StartsWith(suffix.ToLower()));
        }

        protected override long ConvertFromStringInOptionDictionary(string value)
        {
            var match = sizeAndCapacity.Match(value);
            if (match.Success)
	        {
                // long.Parse throws for digit strings beyond the long range.
                return long.Parse(match.Groups["value"].Value);
	        }
            return 0;
        }

        protected override string ConvertToStringInOptionDictionary(long value)
        {
            // Unit is read from the current string, so a value write keeps the stored unit, or GiB
            // when none matches.
            return ConstructBackingValue(value, Unit);
        }

        /// <summary>Postcondition: <c>result != null</c></summary>
        private static string ConstructBackingValue(long capacity, string unit)
        {
            // Only the first letter of the unit is stored in lower case; for example 500 and "TiB"
            // give "500t".
            return string.Format("{0}{1}", capacity, unit.ToLower()[0]);
        }

        protected override void HandleChangeToOurKey()
        {
            // A change to the key can change the unit as well as the value, so both are raised.
            OnPropertyChanged("Unit");
            base.HandleChangeToOurKey();
        }
    }
    
    /// <summary>Implements an option dictionary shim holding a plain string,
    /// with an optional default for a missing entry</summary>
    public class OptionDictionaryStringShim : OptionDictionaryShim<string>
    {
        #region Constructors & Destructor

        public OptionDictionaryStringShim(OptionDictionary dict, string key, string defaultValue = null)
            : base (dict, key)
        {
            this.defaultValue = defaultValue;
        }

        #endregion

        #region Protected Overrides

        protected override string ConvertFromStringInOptionDictionary(string value)
        {
            // With no default, a missing key returns the sentinel string itself.
            return (defaultValue != null && value == "\0REMOVE\0") ? defaultValue : value;
        }

        protected override string ConvertToStringInOptionDictionary(string value)
        {
            return value;
        }
        #endregion
        #region Private Members

        private readonly string defaultValue;

        #endregion

    }
}
