/*
 * Single-workload use case described by size, block turnover, active days, yearly growth and three
 * savings percentages. Each setting appears in the property grid with localized category, label
 * and description keys, and most carry a CustomRange bound. Every setter stores the value and
 * raises PropertyChanged, which reaches the per-year GenericAtomicWorkload objects that subscribe
 * to it. Defaults come from a virtual method called by both constructors, so subclasses such as
 * FileSharingUseCase replace the starting values without constructor logic of their own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GaldaLor.Synergy.EfficiencyPlugin.Logic.Localization;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class GenericUseCase : AbstractUseCase,
            IProvidesGenericUseCaseProperties
    {
        /// <summary>
        /// Percent fields hold values on a 0 to 100 scale, as their CustomRange attributes declare,
        /// not fractions.
        /// </summary>
        private decimal blockTurnOverPerActiveDay_Percent;
        private decimal blockTurnOverDailyOverlap_Percent;
        /// <summary>
        /// The only field with an initializer. SetDefaultGenericUseCaseProperties leaves this
        /// field, compression_Percent and deduplicationPlusCompression_Percent alone, so here they
        /// keep 5, 0 and 0 unless an override or a caller changes them.
        /// </summary>
        private int activeDaysPerWeek = 5;
        private decimal dataGrowthPerYear_Percent;
        private decimal internalDuplication_Percent;
        private decimal compression_Percent;
        private decimal deduplicationPlusCompression_Percent;

        private decimal dataSize_TiB;

        /// <summary>
        /// Name stays at DefaultName, "generic", as set by the base constructor.
        /// </summary>
        public GenericUseCase ()
        {
            SetDefaultGenericUseCaseProperties ();
        }

        public GenericUseCase ( string name )
            : base ( name )
        {
            // Runs after the base constructor has set the name and created
            // WorkloadProvisioningOptions, so overrides may write into those options.
            SetDefaultGenericUseCaseProperties ();
        }

        /// <summary>
        /// Range bounds are passed as strings to CustomRange. The setter itself does no range
        /// check, and the default method writes the field directly, bypassing both the setter and
        /// the notification.
        /// </summary>
        [GaldaLorCategory ( "Category_GenericUseCase" )]
        [Bindable ( true )]
        [CustomRange ( "1", "1024" )]
        [GaldaLorDescription ( "Description_UseCase_DataSize_TiB" )]
        [DesignOnly ( false )]
        [GaldaLorDisplayName ( "DisplayName_UseCase_DataSize_TiB" )]
        [Browsable ( true )]
        [ReadOnly ( false )]
        public decimal DataSize_TiB
        {
            get {
                return dataSize_TiB;
            }
            set {
                dataSize_TiB = value;
                OnPropertyChanged ( "DataSize_TiB" );
            }
        }

        /// <summary>
        /// Percentage on a 0 to 100 scale; FileSharingUseCase starts it at 0.5, so fractional
        /// percents are expected here.
        /// </summary>
        [GaldaLorCategory ( "Category_GenericUseCase" )]
        [DesignOnly ( false )]
        [GaldaLorDescription ( "Description_UseCase_BlockTurnOverPerActiveDay_Percent" )]
        [CustomRange ( "0", "100" )]
        [Browsable ( true )]
        [GaldaLorDisplayName ( "DisplayName_UseCase_BlockTurnOverPerActiveDay_Percent" )]
        [ReadOnly ( false )]
        [Bindable ( true )]
        public decimal BlockTurnOverPerActiveDay_Percent
        {
            get {
                return blockTurnOverPerActiveDay_Percent;
            }
            set {
                blockTurnOverPerActiveDay_Percent = value;
                OnPropertyChanged ( "BlockTurnOverPerActiveDay_Percent" );
            }
        }

        [DesignOnly ( false )]
        [ReadOnly ( false )]
        [Bindable ( true )]
        [GaldaLorDescription ( "Description_UseCase_BlockTurnOverDailyOverlap_Percent" )]
        [CustomRange ( "0", "100" )]
        [GaldaLorDisplayName ( "DisplayName_UseCase_BlockTurnOverDailyOverlap_Percent" )]
        [GaldaLorCategory ( "Category_GenericUseCase" )]
        [Browsable ( true )]
        public decimal BlockTurnOverDailyOverlap_Percent
        {
            get {
                return blockTurnOverDailyOverlap_Percent;
            }
            set {
                blockTurnOverDailyOverlap_Percent = value;
                OnPropertyChanged ( "BlockTurnOverDailyOverlap_Percent" );
            }
        }

        /// <summary>
        /// Carries no CustomRange, unlike the decimal settings, so the grid declares no bounds for
        /// the number of active days.
        /// </summary>
        [GaldaLorDescription ( "Description_ActiveDaysPerWeek" )]
        [GaldaLorDisplayName ( "DisplayName_UseCase_ActiveDaysPerWeek" )]
        [Browsable ( true )]
        [DesignOnly ( false )]
        [GaldaLorCategory ( "Category_GenericUseCase" )]
        [ReadOnly ( false )]
        [Bindable ( true )]
        public int ActiveDaysPerWeek
        {
            get {
                return activeDaysPerWeek;
            }
            set {
                activeDaysPerWeek = value;
                OnPropertyChanged ( "ActiveDaysPerWeek" );
            }
        }

        [Bindable ( true )]
        [DesignOnly ( false )]
        [GaldaLorCategory ( "Category_GenericUseCase" )]
        [GaldaLorDisplayName ( "DisplayName_UseCase_DataGrowthPerYear_Percent" )]
        [GaldaLorDescription ( "Description_UseCase_DataGrowthPerYear_Percent" )]
        [Browsable ( true )]
        [ReadOnly ( false )]
        [CustomRange ( "0", "100" )]
        public decimal DataGrowthPerYear_Percent
        {
            get {
                return dataGrowthPerYear_Percent;
            }
            set {
                dataGrowthPerYear_Percent = value;
                OnPropertyChanged ( "DataGrowthPerYear_Percent" );
            }
        }

        [Bindable ( true )]
        [CustomRange ( "0", "100" )]
        [Browsable ( true )]
        [GaldaLorDescription ( "Description_UseCase_InternalDuplication_Percent" )]
        [GaldaLorDisplayName ( "DisplayName_UseCase_InternalDuplication_Percent" )]
        [GaldaLorCategory ( "Category_GenericUseCase" )]
        [ReadOnly ( false )]
        [DesignOnly ( false )]
        public decimal InternalDuplication_Percent
        {
            get {
                return internalDuplication_Percent;
            }
            set {
                internalDuplication_Percent = value;
                OnPropertyChanged ( "InternalDuplication_Percent" );
            }
        }

        /// <summary>
        /// RefreshProperties.All makes the property grid re-query every property after this one
        /// changes, so related entries are redrawn with current values.
        /// </summary>
        [RefreshProperties ( RefreshProperties.All )]
        [GaldaLorCategory ( "Category_GenericUseCase" )]
        [GaldaLorDisplayName ( "DisplayName_UseCase_Compression_Percent" )]
        [Browsable ( true )]
        [ReadOnly ( false )]
        [Bindable ( true )]
        [DesignOnly ( false )]
        [GaldaLorDescription ( "Description_UseCase_Compression_Percent" )]
        [CustomRange ( "0", "100" )]
        public decimal Compression_Percent
        {
            get {
                return compression_Percent;
            }
            set {
                compression_Percent = value;
                OnPropertyChanged ( "Compression_Percent" );
            }
        }

        /// <summary>
        /// Entered on its own rather than derived from compression and internal duplication;
        /// FileSharingUseCase sets 65 here against 50 compression and 30 duplication.
        /// </summary>
        [Browsable ( true )]
        [ReadOnly ( false )]
        [Bindable ( true )]
        [GaldaLorCategory ( "Category_GenericUseCase" )]
        [RefreshProperties ( RefreshProperties.All )]
        [GaldaLorDisplayName ( "DisplayName_UseCase_DeduplicationPlusCompression_Percent" )]
        [DesignOnly ( false )]
        [GaldaLorDescription ( "Description_UseCase_DeduplicationPlusCompression_Percent" )]
        [CustomRange ( "0", "100" )]
        public decimal DeduplicationPlusCompression_Percent
        {
            get {
                return deduplicationPlusCompression_Percent;
            }
            set {
                deduplicationPlusCompression_Percent = value;
                OnPropertyChanged ( "DeduplicationPlusCompression_Percent" );
            }
        }

        /// <summary>
        /// A constant, because the base constructor reads it before this class's constructor body
        /// runs.
        /// </summary>
        [Browsable ( false )]
        [Bindable ( true )]
        public override string DefaultName
        {
            get {
                return "generic";
            }
        }

        /// <summary>
        /// Writes fields directly, so no PropertyChanged fires during construction. Overrides that
        /// use the setters do raise events, but nothing has subscribed yet at that point.
        /// DataOntapVersion is a base auto-property set through its setter.
        /// </summary>
        public virtual void SetDefaultGenericUseCaseProperties ()
        {
            blockTurnOverPerActiveDay_Percent = 0m;
            dataGrowthPerYear_Percent = 0m;
            internalDuplication_Percent = 0m;
            dataSize_TiB = 0m;
            DataOntapVersion = "Auto";
        }

        /// <summary>
        /// Sealed so subclasses change only the settings, not the one-workload shape. Because this
        /// is an iterator, each enumeration builds a new GenericAtomicWorkload, for example on
        /// every read of NominalSize_TiB.
        /// </summary>
        public sealed override IEnumerable<IAtomicWorkload> YieldAtomicWorkloadsForYear ( int yearsSincePurchase )
        {
            // Only one atomic workload for generic workloads
            yield return new GenericAtomicWorkload ( this, yearsSincePurchase );
        }
    }
}
