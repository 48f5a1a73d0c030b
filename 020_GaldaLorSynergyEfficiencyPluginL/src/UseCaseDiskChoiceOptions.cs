/*
 * Disk-type choice for the two compared solutions: one flag for the GaldaLor solution, defaulting
 * to SATA, and one for the status-quo solution, defaulting to FC or SAS. Each setter raises
 * PropertyChanged with its own property name so bound views refresh. The event field is not
 * serialized, so restored copies start with no subscribers.
 */
using System;
using System.ComponentModel;
using GaldaLor.Synergy.EfficiencyPlugin.Logic.Localization;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class UseCaseDiskChoiceOptions : INotifyPropertyChanged
    {
        /// <summary>
        /// For the custom (GaldaLor / DataOntap) solution, use SATA disk? Otherwise: FC or SAS
        /// </summary>
        private bool galdaLor_UseSata = true;

        /// <summary>
        /// For the traditional (status quo) solution, use SATA disk? Otherwise: FC or SAS
        /// </summary>
        private bool statusQuo_UseSata;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// True selects SATA; false means FC or SAS, and the code does not tell those two apart.
        /// </summary>
        [ReadOnly ( false )]
        [DesignOnly ( false )]
        [Bindable ( true )]
        [Browsable ( true )]
        [DisplayName ( "Use SATA for GaldaLor" )]
        [Description ( "Use SATA for the GaldaLor solution. Otherwise: FC or SAS." )]
        [Category ( "SATA" )]
        public bool GaldaLor_UseSata
        {
            get {
                return galdaLor_UseSata;
            }
            set {
                galdaLor_UseSata = value;
                OnPropertyChanged ( "GaldaLor_UseSata" );
            }
        }

        /// <summary>
        /// Starts false, so the un-optimized comparison begins on FC or SAS disks while the
        /// GaldaLor solution begins on SATA.
        /// </summary>
        [Browsable ( true )]
        [ReadOnly ( false )]
        [Bindable ( true )]
        [DisplayName ( "Use SATA for the un-optimized solution" )]
        [Description ( "Use SATA for the un-optimized GaldaLor solution. Otherwise: FC or SAS." )]
        [Category ( "SATA" )]
        [DesignOnly ( false )]
        public bool StatusQuo_UseSata
        {
            get {
                return statusQuo_UseSata;
            }
            set {
                statusQuo_UseSata = value;
                OnPropertyChanged ( "StatusQuo_UseSata" );
            }
        }

        /// <summary>
        /// Does nothing while no view or workload is bound to this object.
        /// </summary>
        protected void OnPropertyChanged ( string name )
        {
            if ( PropertyChanged != null ) {
                PropertyChanged ( this, new PropertyChangedEventArgs ( name ) );
            }
        }
    }
}
