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
    public class ValidatorRuleTests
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

        class LunOffsetRule : LunOffsetIsWellFormed
        {
            public string Offset;

            // Runs the rule on the given value; the debug note stops the part-bound steps.
            protected override void FetchBeforeValidation()
            {
                ValidateProperty(Offset);
                Add.Debug("checked");
            }
        }

        static string[] Errors(string offset)
        {
            return new LunOffsetRule { Offset = offset }.GetMessages(null)
                .Where(m => m.WarningLevel == Message.Level.Error).Select(m => m.Text).ToArray();
        }

        [Fact]
        public void ALunOffsetWithAnythingButDigitsIsAnError()
        {
            Assert.Empty(Errors("512"));
            Assert.Empty(Errors(""));
            Assert.Equal(new[] { "lun offset can only be numbers." }, Errors("512k"));
        }

        [Fact]
        public void AShortDSShelfNameLeavesTheBandwidthUnread()
        {
            Assert.Null(new ParseShelfName("DS14").BandWidth);
            Assert.Equal(6, new ParseShelfName("DS2246").BandWidth);
        }
    }
}
