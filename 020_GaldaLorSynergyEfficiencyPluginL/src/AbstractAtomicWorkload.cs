/*
 * One slice of a use case for a single year. It keeps the owning use case and year and copies the
 * use case's Type at construction. Whenever the use case reports any change, it re-raises a fixed
 * list of property names. Subclasses provide the default name and the size in GiB.
 */
using System;
using System.ComponentModel;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public abstract class AbstractAtomicWorkload : IAtomicWorkload
    {
        public AbstractAtomicWorkload ( IUseCase useCase, int yearsSincePurchase )
        {
            UseCase = useCase;
            YearsSincePurchase = yearsSincePurchase;
            Name = DefaultName;
            // Copied once, so later changes to the use case's Type are not seen here.
            Type = useCase.Type;
            // The use case's event now references this workload, keeping it alive as long as the
            // use case lives; this class never unsubscribes.
            useCase.PropertyChanged += PropagatePropertyChangesFromUseCase;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract string DefaultName { get; }

        public abstract decimal DataSize_GiB { get; }

        public IUseCase UseCase { get; private set; }

        public int YearsSincePurchase { get; private set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public override string ToString ()
        {
            return string.Format ( "{0} for {1} in year {2}", Name, UseCase, YearsSincePurchase );
        }

        protected void PropagatePropertyChangesFromUseCase ( object sender, PropertyChangedEventArgs e )
        {
            // The incoming property name is ignored: any use-case change fires all seven names, so
            // a binding to DataSize_GiB refreshes even when only Name changed.
            var properties = new [] {
                            "DataSize_GiB",
                            "RandomWorkingSetProportion_Percent",
                            "InternalDuplication_Percent",
                            "Compression_Percent",
                            "DeduplicationPlusCompression_Percent",
                            "BlockTurnOverPerActiveDay_Percent",
                            "FileTurnOverPerDay_Percent"
                    };
            foreach ( var property in properties ) {
                OnPropertyChanged ( property );
            }
        }

        protected void OnPropertyChanged ( string name )
        {
            if ( PropertyChanged != null ) {
                PropertyChanged ( this, new PropertyChangedEventArgs ( name ) );
            }
        }
    }
}
