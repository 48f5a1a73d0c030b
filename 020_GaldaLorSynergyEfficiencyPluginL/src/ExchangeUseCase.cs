/*
 * Mail use case sized by user count, per-user quota and a crude yearly growth, yielding a data
 * workload and a log workload for each year. Its labels are literal strings, not resource keys.
 * Both constructors end by overwriting the clone and snapshot settings in the provisioning options
 * created by the base constructor. Those values are therefore the fixed starting point for every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GaldaLor.Synergy.EfficiencyPlugin.Logic.Localization;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class ExchangeUseCase : AbstractUseCase,
            IUseCase
    {
        /// <summary>
        /// Starting values: 1000 users, 256 MiB each, 20 percent crude growth per year.
        /// </summary>
        private int userCount = 1000;
        private int mailQuota_MiB = 256;
        private decimal crudeGrowthPerYear_Percent = 20;

        public ExchangeUseCase ()
        {
            ConformProvisioningOptions ();
        }

        public ExchangeUseCase ( string name )
            : base ( name )
        {
            ConformProvisioningOptions ();
        }


        /// <summary>
        /// The leading space in the category name sorts it ahead of other categories in the
        /// property grid's alphabetical view.
        /// </summary>
        [DesignOnly ( false )]
        [Browsable ( true )]
        [Description ( "The number of users" )]
        [DisplayName ( "Number of users" )]
        [Category ( " Exchange Use Case" )]
        [ReadOnly ( false )]
        [Bindable ( true )]
        public int UserCount
        {
            get {
                return userCount;
            }
            set {
                userCount = value;
                OnPropertyChanged ( "UserCount" );
            }
        }

        [Category ( " Exchange Use Case" )]
        [Bindable ( true )]
        [ReadOnly ( false )]
        [Browsable ( true )]
        [DisplayName ( "Mailbox quota" )]
        [DesignOnly ( false )]
        [Description ( "Each user's mailbox quota" )]
        public int MailQuota_MiB
        {
            get {
                return mailQuota_MiB;
            }
            set {
                mailQuota_MiB = value;
                OnPropertyChanged ( "MailQuota_MiB" );
            }
        }

        /// <summary>
        /// Unlike the user count and quota, this setting carries a 0 to 100 CustomRange and sits
        /// under the generic category rather than the mail one.
        /// </summary>
        [Description ( "Specifies the crude growth per year (range 0 to 100)" )]
        [DesignOnly ( false )]
        [CustomRange ( "0", "100" )]
        [Bindable ( true )]
        [Category ( " Generic Use Case" )]
        [DisplayName ( "Crude growth per year (Percent)" )]
        [Browsable ( true )]
        [ReadOnly ( false )]
        public decimal CrudeGrowthPerYear_Percent
        {
            get {
                return crudeGrowthPerYear_Percent;
            }
            set {
                crudeGrowthPerYear_Percent = value;
                OnPropertyChanged ( "CrudeGrowthPerYear_Percent" );
            }
        }

        [Bindable ( true )]
        [Browsable ( false )]
        public override string DefaultName
        {
            get {
                return "Exchange 2007";
            }
        }

        /// <summary>
        /// Public, so callers can reapply these settings later. It needs
        /// WorkloadProvisioningOptions to be non-null, which the base constructor guarantees. It
        /// keeps 14 daily snapshots, no weekly ones, and disables clones.
        /// </summary>
        public void ConformProvisioningOptions ()
        {
            WorkloadProvisioningOptions.GaldaLor_ClonesEnabled = false;
            WorkloadProvisioningOptions.GaldaLor_SnapshotRetentionCountForDailySnapshots = 14;
            WorkloadProvisioningOptions.GaldaLor_SnapshotRetentionCountForWeeklySnapshots = 0;
        }

        /// <summary>
        /// Data comes first and log second; NominalSize_TiB reads only the first entry, so swapping
        /// the order changes the reported size.
        /// </summary>
        public sealed override IEnumerable<IAtomicWorkload> YieldAtomicWorkloadsForYear ( int yearsSincePurchase )
        {
            yield return new ExchangeDataAtomicWorkload ( this, yearsSincePurchase );
            yield return new ExchangeLogAtomicWorkload ( this, yearsSincePurchase );
        }
    }
}
