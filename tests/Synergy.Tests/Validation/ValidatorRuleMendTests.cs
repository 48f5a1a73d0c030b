using System.Linq;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.Model.Validation.Validators;
using Xunit;

namespace GaldaLor.Synergy.Tests.Validation
{
    /// <summary>
    /// Model rules checked on their plain value logic, without a model part (none can be made
    /// under Mono).
    /// </summary>
    public class ValidatorRuleMendTests
    {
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
