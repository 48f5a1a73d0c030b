/*
 * Exposes a volume's SnapLock settings as typed bool, int and string properties for binding; the
 * settings live in volume.SnapLockSettings, a dictionary of strings keyed by name. Each public
 * property hands off to a private Get/Set pair for one dictionary key, which parses the text on
 * read, calls ToString on write, and returns a fixed fallback when the key is absent. The
 * constructor subscribes weakly to the dictionary's collection changes, and each change raises a
 * property-changed notification with an empty name so bound views re-read every property. Several
 * computed getters also write to the dictionary, clearing periods and unit selections as a side
 * effect of being read.
 */
#pragma warning disable 1591

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    using System;
    
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.CommonMath;
    using StorageDesignStudio.UILibrary.Util;
    using System.Windows;
    using System.Collections.Specialized;
    using PostSharp;
    /// <summary>
    /// This is the view model for the Start Snaplock tab.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public partial class VolumeSnapLockViewModel : IWeakEventListener
    {
        /// <summary>
        /// The volume whose SnapLockSettings dictionary holds all of this view model's state; no
        /// values are cached here.
        /// </summary>
        private readonly Volume volume;

        public VolumeSnapLockViewModel(Volume volume)
        {
            this.volume = volume;
            // The weak event manager does not keep this listener alive through the dictionary, so
            // the view model can be collected while the volume lives on; changes arrive in
            // ReceiveWeakEvent.
            CollectionChangedEventManager.AddListener(volume.SnapLockSettings, this);

            // For a volume that is not IsTradVol, including one with no aggregate, a stored
            // compliance or enterprise choice is replaced by none here. Periods are zeroed only
            // when the parent aggregate's SnapLock is None; with a null aggregate that check is
            // false, so the periods are kept.
            if (!IsTradVol)
            {
                if (IsCompliance || IsEnterprise)
                {
                    IsNone = true;
                    IsCompliance = false;
                    IsEnterprise = false;
                    if (IsParentAggrSnapLockOptionNone)
                    {
                        DefaultPeriod = 0;
                        MaximumPeriod = 0;
                    }
                }
            }
        }

        #region Private Methods

        /// <summary>
        /// Names IsEnterpiseOrCompliance as derived from this property, because that getter reads
        /// IsNone.
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsEnterpiseOrCompliance")]
        public bool IsNone
        {
            get
            {
                return GetNone();
            }
            set
            {
                SetNone(value);
            }
        }

        private void SetNone(bool value)
        {
            volume.SnapLockSettings["none"] = value.ToString();
        }

        /// <summary>
        /// An absent key means no mode has been chosen, so none reads as true while enterprise and
        /// compliance read as false.
        /// </summary>
        private bool GetNone()
        {
            if (!volume.SnapLockSettings.ContainsKey("none"))
            {
                return true;
            }
            // Boolean.Parse reads back the "True"/"False" text that SetNone writes; any other
            // stored text throws FormatException.
            return Boolean.Parse(volume.SnapLockSettings["none"]);
        }

        [AlsoNotifyForDerivedProperties("IsEnterpiseOrCompliance")]
        public bool IsEnterprise
        {
            get
            {
                return GetEnterprise();
            }
            set
            {
                SetEnterprise(value);
            }
        }

        private void SetEnterprise(bool value)
        {
            volume.SnapLockSettings["enterprise"] = value.ToString();
        }

        private bool GetEnterprise()
        {
            if (!volume.SnapLockSettings.ContainsKey("enterprise"))
            {
                return false;
            }
            return Boolean.Parse(volume.SnapLockSettings["enterprise"]);
        }

        [AlsoNotifyForDerivedProperties("IsEnterpiseOrCompliance")]
        public bool IsCompliance
        {
            get
            {
                return GetCompliance();
            }
            set
            {
                SetCompliance(value);
            }
        }

        private bool GetCompliance()
        {
            if (!volume.SnapLockSettings.ContainsKey("compliance"))
            {
                return false;
            }
            return Boolean.Parse(volume.SnapLockSettings["compliance"]);
        }

        private void SetCompliance(bool value)
        {
            volume.SnapLockSettings["compliance"] = value.ToString();
        }


        /// <summary>
        /// Periods are stored as decimal text, and the unit they count comes from the matching
        /// period type key; a missing period key reads as 0.
        /// </summary>
        private void SetDefaultPeriod(int value)
        {
            volume.SnapLockSettings["default_period"] = value.ToString();
        }

        private int GetDefaultPeriod()
        {
            if (!volume.SnapLockSettings.ContainsKey("default_period"))
            {
                return 0;
            }
            // Int32.Parse throws on stored text that is not a whole number within the Int32 range.
            return Int32.Parse(volume.SnapLockSettings["default_period"]);
        }

        private void SetMaximumPeriod(int value)
        {
            volume.SnapLockSettings["max_period"] = value.ToString();
        }

        private int GetMaximumPeriod()
        {
            if (!volume.SnapLockSettings.ContainsKey("max_period"))
            {
                return 0;
            }
            return Int32.Parse(volume.SnapLockSettings["max_period"]);
        }

        /// <summary>
        /// A missing type key reads as the literal "none", the same value the clearing code writes
        /// back.
        /// </summary>
        private string GetDefaultPeriodType()
        {
            if (!volume.SnapLockSettings.ContainsKey("default_period_type"))
            {
                return "none";
            }
            
            return volume.SnapLockSettings["default_period_type"];
            
        }

        private void SetDefaultPeriodType(string value)
        {
            volume.SnapLockSettings["default_period_type"] = value;
        }

        private void SetMaximumPeriodType(string value)
        {
            volume.SnapLockSettings["max_period_type"] = value;
        }

        private string GetMaximumPeriodType()
        {
            if (!volume.SnapLockSettings.ContainsKey("max_period_type"))
            {
                return "none";
            }
            
            return volume.SnapLockSettings["max_period_type"];
            
        }



        private bool GetInfiniteDefaultPeriod()
        {
            if (!volume.SnapLockSettings.ContainsKey("infinite_default"))
            {
                return false;
            }
            return Boolean.Parse(volume.SnapLockSettings["infinite_default"]);

        }

        private void SetInfiniteDefaultPeriod(bool value)
        {
            volume.SnapLockSettings["infinite_default"] = value.ToString();
            // IsNotInfiniteDefaultPeriod has no setter and is computed from this key, so its
            // change is raised by hand; Post.Cast reaches the OnPropertyChanged method that the
            // notification aspect adds to the class.
            Post.Cast<VolumeSnapLockViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsNotInfiniteDefaultPeriod");
        }

        private bool GetInfiniteMaximumPeriod()
        {
            if (!volume.SnapLockSettings.ContainsKey("infinite_max"))
            {
                return false;
            }
            return Boolean.Parse(volume.SnapLockSettings["infinite_max"]);

        }

        private void SetInfiniteMaximumPeriod(bool value)
        {
            volume.SnapLockSettings["infinite_max"] = value.ToString();
            // Same manual notification, for the maximum-period counterpart.
            Post.Cast<VolumeSnapLockViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsNotInfiniteMaximumPeriod");
        }

        #endregion

        #region Public Definitions

        /// <summary>
        /// Reading this property can rewrite the settings: when no SnapLock mode is in effect, it
        /// zeros both periods, sets both unit selections to none and clears both infinite flags
        /// before returning.
        /// </summary>
        public bool IsEnterpiseOrCompliance
        {
            get
            {
                // Example: an IsTradVol volume with none set takes this branch, as does a volume
                // that is not IsTradVol under an aggregate whose SnapLock is None. Each write here
                // changes the dictionary and so also reaches ReceiveWeakEvent.
                if ((IsNone && IsTradVol) || (!IsTradVol && IsParentAggrSnapLockOptionNone))
                {
                    DefaultPeriod = 0;
                    SelectedDefaultPeriod = "none";
                    MaximumPeriod = 0;
                    SelectedMaximumPeriod = "none";
                    IsInfiniteDefaultPeriod = false;
                    IsInfiniteMaximumPeriod = false;
                }
                // For IsTradVol volumes the answer comes from this volume's own none flag;
                // otherwise it comes from the parent aggregate, so a volume with no aggregate
                // returns true.
                if (IsTradVol)
                {
                    return !IsNone;
                }
                return !IsParentAggrSnapLockOptionNone;
            }
        }

        
        /// <summary>
        /// Gets and sets the default retention period, in months, days, hours or minutes.
        /// </summary>
        public int DefaultPeriod
        {
            get
            {
                return GetDefaultPeriod();
            }

            set
            {
                SetDefaultPeriod(value);
            }
        }

        /// <summary>
        /// Gets and sets the maximum retention period, in months, days, hours or minutes.
        /// </summary>
        public int MaximumPeriod
        {
            get
            {
                return GetMaximumPeriod();
            }

            set
            {
                SetMaximumPeriod(value);
            }
        }

        public string SelectedDefaultPeriod
        {
            get
            {
                return GetDefaultPeriodType();
            }
            set
            {
                SetDefaultPeriodType(value);
            }
        }

        public string SelectedMaximumPeriod
        {
            get
            {
                return GetMaximumPeriodType();
            }
            set
            {
                SetMaximumPeriodType(value);
            }
        }

        /// <summary>
        /// Gets and sets whether the default retention period will be set to Infinite.
        /// </summary>
        public bool IsInfiniteDefaultPeriod
        {
            get
            {
                return GetInfiniteDefaultPeriod();

            }
            set
            {
                SetInfiniteDefaultPeriod(value);
            }
        }

        /// <summary>
        /// Gets and sets whether the maximum retention period will be set to Infinite.
        /// </summary>
        public bool IsInfiniteMaximumPeriod
        {
            get
            {
                return GetInfiniteMaximumPeriod();
            }
            set
            {
                SetInfiniteMaximumPeriod(value);
            }
        }


        /// <summary>
        /// Clears the maximum period and its unit whenever the infinite flag is set, so an infinite
        /// maximum keeps no leftover finite value.
        /// </summary>
        public bool IsNotInfiniteMaximumPeriod
        {
            get
            {
                if (IsInfiniteMaximumPeriod)
                {
                    MaximumPeriod = 0;
                    SelectedMaximumPeriod = "none";
                }
                
                return !IsInfiniteMaximumPeriod;
            }
        }

        /// <summary>
        /// Mirrors IsNotInfiniteMaximumPeriod for the default period and its unit.
        /// </summary>
        public bool IsNotInfiniteDefaultPeriod
        {
            get
            {
                if (IsInfiniteDefaultPeriod)
                {
                    DefaultPeriod = 0;
                    SelectedDefaultPeriod = "none";
                }
                return !IsInfiniteDefaultPeriod;
            }
        }
        
            /// <summary>
            /// False when the volume has no aggregate.
            /// </summary>
            public bool IsTradVol
            {
                get { return volume.Aggregate != null && volume.Aggregate.IsTradVolume; }
            }

            /// <summary>
            /// Also false when there is no aggregate, so IsEnterpiseOrCompliance returns true for
            /// such a volume.
            /// </summary>
            public bool IsParentAggrSnapLockOptionNone
            {
                get { return volume.Aggregate != null && (volume.Aggregate.SnapLock == SnapLockType.None); }
            }

        #endregion

        #region IWeakEventListener
        /// <summary>
        /// Called for every collection change on SnapLockSettings, whichever key changed; returning
        /// true reports the event as handled.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // An empty property name tells WPF bindings that all properties changed, so every
            // getter is read again, including the ones that write settings.
            Post.Cast<VolumeSnapLockViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged(string.Empty);
            return true;
        }

        #endregion
    }
}
#pragma warning restore 1591
