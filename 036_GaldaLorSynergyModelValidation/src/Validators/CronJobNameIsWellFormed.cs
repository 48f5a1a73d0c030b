/*
 * Checks a cron job's Name by passing it to the cluster-name check and recording each message that
 * check reports as an error prefixed with "cron job name ".
 */
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class CronJobNameIsWellFormed : ValidatesSpecificProperty<CronJob, string>
    {
        public override string PropertyName
        {
            get { return "Name"; }
        }

        protected override void ValidateProperty(string name)
        {
            ONTAPIdentifierIsOK.ValidateClusterName(name, s => Add.Error("cron job name " + s));
        }

    }
}
