/*
 * Base for every use case. It holds the name, provisioning options, type and version strings, and
 * raises PropertyChanged so that bound views and subscribing workloads refresh. Subclasses supply
 * a default name and the atomic workloads for each year. The size shown by ToString comes from the
 * first workload of year 0. Both constructors create the provisioning options before the name is
 * set, so subclass constructors can adjust those options right away.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GaldaLor.Synergy.EfficiencyPlugin.Logic.Localization;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public abstract class AbstractUseCase : CustomRangeAttributeObject, IUseCase
    {
        private string name;
        private UseCaseProvisioningOptions workloadProvisioningOptions;

        public AbstractUseCase ()
        {
            // Created first, so subclass constructors that write into WorkloadProvisioningOptions
            // never find it null.
            WorkloadProvisioningOptions = new UseCaseProvisioningOptions ();
            // DefaultName is abstract, so this call runs the subclass getter before the subclass
            // constructor body has run; the overrides shown return constants, which is why this
            // order works.
            Name = DefaultName;
        }

        public AbstractUseCase ( string name )
            : this ()
        {
            Name = name;
        }

        /// <summary>
        /// NonSerialized on the backing field keeps subscribers such as views and workloads out of
        /// the serialized graph, so a deserialized use case starts with no subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable ( false )]
        [Bindable ( true )]
        public abstract string DefaultName { get; }

        public abstract IEnumerable<IAtomicWorkload> YieldAtomicWorkloadsForYear ( int yearsSinceSolutionBought );

        [Bindable ( true )]
        [Browsable ( false )]
        public virtual decimal NominalSize_TiB
        {
            get {
                // Year 0 is the purchase year. Only the first yielded workload counts, so a use
                // case that yields a data and a log workload reports the data size alone. An empty
                // sequence makes the index throw ArgumentOutOfRangeException. Example: 10240 GiB /
                // 1024 = 10 TiB.
                var workloads = new List<IAtomicWorkload> ( YieldAtomicWorkloadsForYear ( 0 ) );
                var firstWorkload = workloads [ 0 ];
                return firstWorkload.DataSize_GiB / 1024.0m;
            }
        }

        [Browsable ( false )]
        [Bindable ( true )]
        public UseCaseProvisioningOptions WorkloadProvisioningOptions
        {
            get {
                return workloadProvisioningOptions;
            }
            set {
                workloadProvisioningOptions = value;
                OnPropertyChanged ( "WorkloadProvisioningOptions" );
            }
        }

        [Browsable ( true )]
        [Bindable ( true )]
        public string Name
        {
            get {
                return name;
            }
            set {
                name = value;
                OnPropertyChanged ( "Name" );
            }
        }

        [Browsable ( false )]
        [Bindable ( true )]
        public string Type
        {
            get;
            set;
        }

        [Browsable ( false )]
        [Bindable ( true )]
        public string DataOntapVersion
        {
            get;
            set;
        }

        public override string ToString ()
        {
            return string.Format ( "Use case {0} (~{1:N1}TiB)", Name, NominalSize_TiB );
        }

        protected void OnPropertyChanged ( string name )
        {
            if ( PropertyChanged != null ) {
                PropertyChanged ( this, new PropertyChangedEventArgs ( name ) );
            }
        }

        private void WorkloadProvisioningOptions_PropertyChanged ( object sender, PropertyChangedEventArgs e )
        {
            OnPropertyChanged ( "WorkloadProvisioningOptions" );
        }
    }
}
