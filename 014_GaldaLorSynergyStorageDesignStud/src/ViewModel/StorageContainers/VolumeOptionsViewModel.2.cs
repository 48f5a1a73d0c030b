namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using Core.Interfaces;
    using Core.ModelSupport;
    using Core.ViewModelSupport;
    using StorageDesignStudio.UILibrary.Control;
    using StorageDesignStudio.UILibrary.Util;
    using StorageDesignStudio.ViewModelSupport.View;
    using Model.Things;
    using Model.Validation;
    using ViewModelSupport;
    using Core.Aspects;
    using Microsoft.Practices.EnterpriseLibrary.Validation;

    /// <summary>
    /// View model for editing the options of a volume.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class VolumeOptionsViewModel : IHaveOnPropertyChangedMethod, INotifyPropertyChanged, IHaveOnExtendedPropertyChangedMethod
    {
        /// <summary>
        /// Backing store for the Volume property.
        /// </summary>
        private Volume volume;

        #region ExportPolicy

        /// <summary>
        /// Backing store for the ExportPolicy property.
        /// </summary>
        private string exportPolicyString = null;

        #endregion ExportPolicy

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the VolumeOptionsViewModel class.
        /// </summary>
        /// <param name="volume">The instance of Volume which the View Model is visualizing.</param>
        public VolumeOptionsViewModel(Volume volume)
            : base()
        {
            // The aspect must exist before the Volume setter runs, because that setter raises a
            // notification through AutoNotifyPropertyChanged, which would still be null otherwise.
            this.InitializeAspect();
            this.Volume = volume;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the Volume object that is being edited.
        /// </summary>
        public Volume Volume
        {
            get
            {
                return this.volume;
            }

            private set
            {
                this.volume = value;
                this.OnPropertyChanged("Volume");
            }
        }

        /// <summary>
        /// Gets the available security styles.
        /// </summary>
        public IEnumerable<string> SecurityStyles
        {
            get
            {
                // The names come from the SecurityStyles enum in declaration order. A new array is
                // built on every read.
                return Enum.GetNames(typeof(SecurityStyles));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the volume is in C mode.
        /// </summary>
        public bool IsCMode
        {
            get
            {
                // This throws if Volume is null. IsInfinteVol instead returns false in that case.
                return this.Volume.IsCMode();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is infinte volume.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is infinte volume; otherwise, <c>false</c>.
        /// </value>
        public bool IsInfinteVol
        {
            get
            {
                // Returns true for InfiniteVolume and any type derived from it.
                return Volume is InfiniteVolume;
            }
        }

        /// <summary>
        /// Access to the Volume Options
        /// </summary>
        /// <param name="key">A string representing the key to lookup in the dictionary</param>
        /// <returns>The value of the dictionary key</returns>
        public object this[string key]
        {
            get
            {
                // Every read builds a new shim over Volume.Options, so nothing is cached here and
                // two reads of one key give distinct objects. Writes go through the shim into the
                // volume's option dictionary.
                switch (key)
                {
                    case "root":
                        // Only "root" passes this extra string to the bool shim. Other boolean
                        // options use the two-argument form.
                        return new OptionDictionaryBoolShim(this.Volume.Options, key, "\0REMOVE\0");

                    case "language":
                        // Each selection shim gets a default value and the list of allowed
                        // choices. For example, "language" falls back to "en_US" among
                        // VolumeConstants.Languages.
                        return new OptionDictionarySelectionShim(this.Volume.Options, key, "en_US", VolumeConstants.Languages);

                    case "read_realloc":
                        return new OptionDictionarySelectionShim(this.Volume.Options, key, "off", VolumeConstants.ReadReallocAndExtentValues);

                    case "extent":
                        return new OptionDictionarySelectionShim(this.Volume.Options, key, "off", VolumeConstants.ReadReallocAndExtentValues);

                    case "state":
                        return new OptionDictionarySelectionShim(this.Volume.Options, key, "offline", VolumeConstants.StateValues);

                    case "type":
                        return new OptionDictionarySelectionShim(this.Volume.Options, key, "RW", VolumeConstants.VolTypeValues);

                    default:
                        // Keys listed in BooleanOptions get a bool shim. Any other unmatched key
                        // leaves the switch and is treated as a plain string.
                        if (VolumeConstants.BooleanOptions.Contains(key))
                        {
                            return new OptionDictionaryBoolShim(this.Volume.Options, key);
                        }
                    break;
                }

                // This is the fallback for every key that no case above handles, so an unknown or
                // misspelled key still yields an editable string shim rather than an error.
                return new OptionDictionaryStringShim(this.Volume.Options, key);
            }
        }

        /// <summary>
        /// Gets or sets the selected export policy.
        /// </summary>
        public object SelectedExportPolicy
        {
            get
            {
                // Reading this property also sets ExportPolicy, so each read raises an
                // ExportPolicy notification. A volume with no policy is shown by the name
                // "default".
                this.ExportPolicy = Volume.ExportPolicy == null ? "default" : Volume.ExportPolicy.Name;
                return Volume.ExportPolicy;
            }

            set
            {
                // Choosing the default representative stores null on the volume, which the getter
                // then shows as "default". Any value that is not an ExportPolicy also ends up as
                // null because of the "as" cast.
                Volume.ExportPolicy = value is DefaultExportPolicyRepresentative ? null : value as ExportPolicy;
                this.OnPropertyChanged("SelectedExportPolicy");
            }
        }

        /// <summary>
        /// Gets or sets ExportPolicy
        /// </summary>
        public string ExportPolicy
        {
            get 
            {
                return this.exportPolicyString;
            }

            set
            {
                this.exportPolicyString = value;
                this.OnPropertyChanged("ExportPolicy");
            }
        }

        #endregion Properties

        #region PropertyChanged

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            remove
            {
                // Subscriptions are stored on the aspect, not on this class. Adding or removing a
                // handler before InitializeAspect has run would fail on the null field.
                AutoNotifyPropertyChanged.PropertyChanged -= value;
            }

            add
            {
                AutoNotifyPropertyChanged.PropertyChanged += value;
            }
        }

        /// <summary>
        /// Called when the property is changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            AutoNotifyPropertyChanged.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Called when the property is changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="originalValue">The original value.</param>
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
            this.AutoNotifyPropertyChanged.OnExtendedPropertyChanged(propertyName, originalValue);
        }
        
        /// <summary>
        /// Called when the property is changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="originalValue">The original value.</param>
        /// <param name="alternativeDescription">prepared property changed message.</param>
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription)
        {
            this.AutoNotifyPropertyChanged.OnExtendedPropertyChanged(propertyName, originalValue, alternativeDescription);
        }

        /// <summary>
        /// Occurs when a property changes.
        /// </summary>
        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            ((IHaveOnPropertyChangedMethod)this.AutoNotifyPropertyChanged).OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Occurs when a property changes.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            // The explicit interface event forwards to the public event, so both routes share the
            // aspect's handler list.
            add { this.PropertyChanged += value; }
            remove { this.PropertyChanged -= value; }
        }

        /// <summary>
        /// Occurs when a property changes.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="originalValue">The original value.</param>
        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
            ((IHaveOnExtendedPropertyChangedMethod)this.AutoNotifyPropertyChanged).OnExtendedPropertyChanged(propertyName, originalValue);
        }

        /// <summary>
        /// Occurs when a property changes.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="originalValue">The original value.</param>
        /// <param name="alternativeDescription">prepared property changed message.</param>
        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription)
        {
            ((IHaveOnExtendedPropertyChangedMethod)this.AutoNotifyPropertyChanged).OnExtendedPropertyChanged(propertyName, originalValue, alternativeDescription);
        }

        #endregion PropertyChanged

        #region Aspect Support

        /// <summary>
        /// Backing store to communicate to the aspect that we want notification on.
        /// </summary>
        [NonSerialized]
        private AutoNotifyPropertyChangedAttribute AutoNotifyPropertyChanged;

        /// <summary>
        /// Initializes the aspects.
        /// </summary>
        protected virtual void InitializeAspects()
        {
            // This calls the same setup as the constructor. Calling it again replaces the aspect
            // and drops existing subscribers.
            this.InitializeAspect();
        }

        /// <summary>
        /// Initializes the aspect.
        /// </summary>
        private void InitializeAspect()
        {
            // Each call creates a fresh aspect instance and replaces the field, so handlers
            // attached to an earlier instance no longer receive notifications.
            this.AutoNotifyPropertyChanged = (AutoNotifyPropertyChangedAttribute)new AutoNotifyPropertyChangedAttribute().CreateInstance(new PostSharp.Aspects.AdviceArgs(this));
            // The aspect's base callbacks are routed to this class's virtual methods before
            // RuntimeInitializeInstance, so overrides in derived classes are used.
            this.AutoNotifyPropertyChanged.BaseOnPropertyChanged = this.OnPropertyChanged;
            AutoNotifyPropertyChanged.BaseOnExtendedPropertyChanged = this.OnExtendedPropertyChanged;
            this.AutoNotifyPropertyChanged.RuntimeInitializeInstance();
        }

        #endregion Aspect Support
    }
}
