using System;
using System.ComponentModel;
using GaldaLor.Synergy.CommonMath.Spares;
using GaldaLor.Synergy.Core.Aspects;


namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Binary serialization stores these private fields by name, so renaming or retyping a field
    /// breaks reading previously saved models.
    /// </summary>
    [Serializable]
    public class SpareDrivePolicy : Policy
    {
        // custom spares counts (only used if IsFollowBestPractice is false)
        private int custom_MinimumSparesPerDriveTypePerController;

        private int custom_LimitOnDrivesPerSpare;

        // spares follow best practice or is custom
        private bool isFollowBestPractice;

        // spares level
        private SparesLevel sparesLevel;

        // Match Drive Size for spare calculation
        private bool matchDriveSize;

        // Treat SAS and FC as Equivalent (else your spare 10K SAS drives won't give you
        // gift-wrapped coverage over 10K FC drives)
        private bool treatSASAndFCAsEquivalent;

        public SpareDrivePolicy()
        {
            // These values must stay in step with the DefaultValue attributes. The attributes only
            // tell designers and serializers what the default is; they never assign it.
            CustomMinimumSparesPerDriveTypePerController = 2;
            // One spare per 100 drives by default. This custom limit, like the minimum above, is
            // ignored while IsFollowBestPractice is true.
            CustomLimitOnDrivesPerSpare = 100;
            IsFollowBestPractice = true;
            SparesLevel = SparesLevel.Balanced;
            MatchDriveSize = true;
            TreatSASAndFCAsEquivalent = true;
        }

        /// <summary>
        /// Changing a default here without changing the constructor makes serializers skip a value
        /// that differs from what new instances actually hold.
        /// </summary>
        [DefaultValue(2)]
        public int CustomMinimumSparesPerDriveTypePerController
        {
            get { return custom_MinimumSparesPerDriveTypePerController; }
            set { custom_MinimumSparesPerDriveTypePerController = value; }
        }

        [DefaultValue(100)]
        public int CustomLimitOnDrivesPerSpare
        {
            get { return custom_LimitOnDrivesPerSpare; }
            set { custom_LimitOnDrivesPerSpare = value; }
        }

        [DefaultValue(true)]
        public bool IsFollowBestPractice
        {
            get { return isFollowBestPractice; }
            set { isFollowBestPractice = value; }
        }

        [DefaultValue(SparesLevel.Balanced)]
        public SparesLevel SparesLevel
        {
            get { return sparesLevel; }
            set { sparesLevel = value; }
        }

        [DefaultValue(true)]
        public bool MatchDriveSize
        {
            get { return matchDriveSize; }
            set { matchDriveSize = value; }
        }

        [DefaultValue(true)]
        public bool TreatSASAndFCAsEquivalent
        {
            get { return treatSASAndFCAsEquivalent; }
            set { treatSASAndFCAsEquivalent = value; }
        }
    }
}
