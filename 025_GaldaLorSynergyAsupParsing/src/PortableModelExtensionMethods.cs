using System.Linq;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Portability;
using static GaldaLor.Synergy.Model.Portability.PortableModel;

namespace GaldaLor.Synergy.Asup.Parsing
{
    public static class PortableModelExtensionMethods
    {
        /// <summary>
        /// In many cases, the Volume Name alone is not unique. Other non-HA members assertions
        /// have triggered because of that. To ensure that all the entities that will reside in
        /// their respective nodes have unique IDs, always use volume name and controller ID.
        /// </summary>
        public static VolumeRow FindVolumeOwnedByController( this VolumeDataTable volume, string volumeName, int controllerId )
        {
            // Rows with a null ControllerId are filtered out first, so the comparison never reads
            // a null column.
            var rowOfVolume = volume
                .Where( vr => !vr.IsControllerIdNull() && vr.ControllerId == controllerId )
                .Where( vr => vr.Name.Equals( volumeName ) )
                .FirstOrDefault();

            return rowOfVolume;
        }

        /// <summary>
        /// In many cases, the Aggregate Name alone is not unique. Other non-HA members assertions
        /// have triggered because of that. To ensure that all the entities that will reside in
        /// their respective nodes have unique IDs, always use aggregate name and controller ID.
        /// </summary>
        public static AggregateRow FindAggregateOwnedByController( this AggregateDataTable aggregates, string aggrName, int controllerId )
        {
            // Unlike the volume lookup, this does not check for a null ControllerId, so every
            // aggregate row is expected to carry one.
            var aggrRow = aggregates
                .Where( a => a.ControllerId == controllerId )
                .Where( a => a.Name.Equals( aggrName ) )
                .FirstOrDefault();

            return aggrRow;
        }

        /// <summary>
        /// Returns the decoded consumption data, or an empty ConsumptionInformation when nothing is
        /// encoded yet.
        /// </summary>
        public static ConsumptionInformation InitializeConsumptionInformationIfNull( this VolumeRow volRow )
        {
            // A new instance is returned but not assigned to the row; callers must store it back
            // themselves if it should persist.
            if ( volRow.EncodedConsumptionInformation == null ) {
                return new ConsumptionInformation();
            }
            return volRow.VolumeConsumptionInformation;
        }
    }
}
