/*
 * Exposes a volume's deduplication settings, which are stored as strings in a keyed collection, as
 * typed properties that views can bind to. Getters return a default when a key is absent and
 * otherwise parse the stored text. Setters write string values back. Any change to the collection
 * raises a change notification for all properties. Setting the automatic flag also rewrites the
 * schedule.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using PostSharp;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    [AutoNotifyPropertyChanged]
    public partial class VolumeDeduplicationViewModel : IWeakEventListener
    {
        private readonly Volume volume;

        public VolumeDeduplicationViewModel(Volume volume)
        {
            this.volume = volume;

            // The weak registration keeps the settings collection from holding this view model
            // alive, and ReceiveWeakEvent runs on each collection change.
            CollectionChangedEventManager.AddListener(volume.DedupeSettings, this);
        }

        public bool EnableDeduplication
        {
            get
            {
                if (!volume.DedupeSettings.ContainsKey("deduplication"))
                {
                    return false;
                }
                // bool.Parse reads the "True"/"False" text the setter writes; any other stored
                // text throws FormatException.
                return bool.Parse(volume.DedupeSettings["deduplication"]);
            }
            set
            {
                volume.DedupeSettings["deduplication"] = value.ToString();
            }
        }

        public string Schedule
        {
            get
            {
                if (!volume.DedupeSettings.ContainsKey("schedule"))
                {
                    return string.Empty;
                }
                return volume.DedupeSettings["schedule"];
            }
            set
            {
                volume.DedupeSettings["schedule"] = value;
            }
        }

        public bool IsScheduleEnabled
        {
            get
            {
                return !IsAutomaticSchedule;
            }
        }

        public bool IsAutomaticSchedule
        {
            get
            {
                if (!volume.DedupeSettings.ContainsKey("automatic"))
                {
                    return false;
                }
                return bool.Parse(volume.DedupeSettings["automatic"]);
            }
            set
            {
                volume.DedupeSettings["automatic"] = value.ToString();
                // Setting the flag to true stores "auto" as the schedule, and setting it to false
                // clears the schedule to an empty string.
                Schedule = value ? "auto" : string.Empty;
                // IsScheduleEnabled is derived from IsAutomaticSchedule, so its change is
                // announced explicitly here.
                Post.Cast<VolumeDeduplicationViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsScheduleEnabled");
            }
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // An empty property name tells bindings that every property may have changed, and
            // returning true marks the event as handled.
            Post.Cast<VolumeDeduplicationViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged(string.Empty);
            return true;
        }

    }
}
