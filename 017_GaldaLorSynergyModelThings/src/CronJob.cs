using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;
using System.Xml.Serialization;
using PostSharp.Aspects;
using PostSharp.Reflection;
using System;
using System.Linq;
using System;
using System.Linq;
using System;
using System;
using System;
using System;
using System;
using static GaldaLor.Synergy.Data.DM;
using PostSharp.Reflection;
using System.Windows.Threading;
using System;
using System.Collections.ObjectModel;
using PostSharp.Reflection;
using System;
using System.Linq;
using System;
using System.Collections.ObjectModel;
using static GaldaLor.Synergy.Data.DM;
using PostSharp.Reflection;
using System;
using System.Linq;
using System;
using System.Collections.ObjectModel;
using PostSharp.Reflection;
using System;
using System.Linq;
using System;
using System;
using System.Linq;
using System;
using System.Collections.ObjectModel;
using System;
using PostSharp.Reflection;
using System;
using System.Linq;
using System;
using System.Linq;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [AutoNotifyPropertyChanged]
    public partial class CronJob
        : BelongsToScenario
    {
        #region Construction & Finalization
        /// <summary>
        /// Constructs the CronJob object.
        /// </summary>
        public CronJob() : base()
        {
            // Runs before the field defaults so the aspects set up by InitializeAspects are in
            // place when the setters below raise change notification.
            InitializeAspects();

            //Need to set a default values here as we need instance fields to notify
            Minute = string.Empty;
            // Every schedule field starts as an empty string, never null, because Equals and
            // GetHashCode call methods on them without a null check; setting one to null later
            // makes those throw.
            Hour = string.Empty;
            DayOfMonth = string.Empty;
            DayOfWeek = string.Empty;
            Month = string.Empty;
        }

        #endregion

        #region Initialization

        #endregion

        #region Model Reference Properties

        /// <summary>
        /// Delete clears this to detach the job; Equals compares it by reference, so two jobs on
        /// equal but distinct Cluster instances are never equal.
        /// </summary>
        public Cluster Cluster
        {
            get { return cluster; }
            set { var originalValue = cluster; cluster = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Cluster", originalValue); }
        }
        private Cluster cluster;
        #endregion

        #region Instance Variable Properties

        /// <summary>
        /// Gets and sets the Name field for this instance.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets and sets the Minute field for this instance.
        /// </summary>
        public string Minute { get; set; }

        /// <summary>
        /// Gets and sets the Hour field for this instance.
        /// </summary>
        public string Hour { get; set; }

        /// <summary>
        /// Gets and sets the DayOfMonth field for this instance.
        /// </summary>
        public string DayOfMonth { get; set; }

        /// <summary>
        /// Gets and sets the DayOfWeek field for this instance.
        /// </summary>
        public string DayOfWeek { get; set; }

        /// <summary>
        /// Gets and sets the Month field for this instance.
        /// </summary>
        public string Month { get; set; }
        #endregion

        #region Model Collection Properties

        #endregion

        #region Methods

        /// <summary>
        /// Marks this instance as deleted.
        /// </summary>
        public override void Delete()
        {
            // Remove from Parent's collection.
            this.Cluster = null;

            // The cluster link is cleared before the base delete runs, so the base logic sees the
            // job already detached.
            base.Delete();
        }




        /// <summary>
        /// Standard overload
        /// </summary>
        public override bool Equals(object obj)
        {
            // Any object that is not a CronJob, including null, compares unequal.
            var otherObj = obj as CronJob;
            if (otherObj == null)
                return false;

            // Name alone is null-tolerant: a null name and an empty name count as equal, both here
            // and in GetHashCode.
            var nameUpdated = this.Name ?? string.Empty;
            // Minute, Hour, DayOfWeek, DayOfMonth and Month compare by ordinal string equality, so
            // "5" and "05" are different schedules.
            bool result =
                nameUpdated.Equals(otherObj.Name ?? string.Empty) &&
                Minute.Equals(otherObj.Minute) &&
                Hour.Equals(otherObj.Hour) &&
                DayOfWeek.Equals(otherObj.DayOfWeek) &&
                DayOfMonth.Equals(otherObj.DayOfMonth) &&
                Month.Equals(otherObj.Month) &&
                ReferenceEquals(Cluster, otherObj.Cluster);

            // Equal jobs share the same cluster instance and therefore the same cluster name,
            // which keeps the hash below consistent with this test.
            return result;
        }

        /// <summary>
        /// Standard overload
        /// </summary>
        public override int GetHashCode()
        {
            // XOR of the field hashes: two fields with the same text cancel, e.g. Hour "1" and
            // Month "1" contribute nothing, so such jobs collide more often; the result stays
            // valid because equal jobs still hash alike.
            return ((this.Name ?? string.Empty).GetHashCode() ^ 
                Minute.GetHashCode() ^ 
                Hour.GetHashCode() ^ 
                DayOfWeek.GetHashCode() ^ 
                DayOfMonth.GetHashCode() ^ 
                Month.GetHashCode() ^
                ((this.Cluster != null && this.Cluster.Name != null) ? this.Cluster.Name : string.Empty).GetHashCode());
        }


        #endregion

        #region OnDeserializing

        /// <summary>
        /// Deserialization skips the constructor, so the aspects must be set up again here before
        /// any field is restored.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializing(StreamingContext streamingContext)
        {
            InitializeAspects();
        }

        #endregion

        /// <summary>
        /// Has no effect unless another part of this partial class implements it.
        /// </summary>
        partial void InitializeAspects();
    }
}
