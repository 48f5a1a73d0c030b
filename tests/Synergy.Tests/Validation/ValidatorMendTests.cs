using System.Linq;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.Model.Validation.Validators;
using Xunit;

namespace GaldaLor.Synergy.Tests.Validation
{
    /// <summary>
    /// No model part can be made under Mono (see ValidationTests), so each rule here is handed its
    /// value from the prefetch step; a message added there ends the run before the part is read.
    /// </summary>
    public class ValidatorMendTests
    {
        class CronHours : CronJobScheduleHoursIsWellFormed
        {
            public string Value;
            protected override void FetchBeforeValidation() { ValidateProperty(Value); }
        }

        [Fact]
        public void ACronHourTooLargeForAnIntIsOutOfRangeNotARuleFailure()
        {
            var message = new CronHours { Value = "99999999999" }.GetMessages(null).Single();
            Assert.Equal(Message.Level.Warning, message.WarningLevel);
            Assert.Equal("cron job schedule Hour out of range", message.Text);
        }

        class SnapMirrorDaysOfMonth : SnapMirrorScheduleDaysOfMonthIsWellFormed
        {
            public string Value;
            protected override void FetchBeforeValidation() { ValidateProperty(Value); }
        }

        [Fact]
        public void ASnapMirrorDayOfMonthOfZeroIsOutOfRange()
        {
            var message = new SnapMirrorDaysOfMonth { Value = "0" }.GetMessages(null).Single();
            Assert.Equal(Message.Level.Warning, message.WarningLevel);
            Assert.Equal("SnapMirror Schedule Days of Month out of range", message.Text);
        }
    }
}
