using System.Linq;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.Model.Validation.Validators;
using Xunit;

namespace GaldaLor.Synergy.Tests.Validation
{
    public class ValidationTests
    {
        /// <summary>
        /// Model parts made without their constructors: BelongsToModel's constructor (and
        /// ScenarioModel's) subscribe through WindowsBase's weak event managers, which Mono leaves
        /// unimplemented. Each part gets its own identifier so the model's store keeps them apart.
        /// </summary>
        static T Part<T>(SimpleModel model = null)
        {
            var part = (T)FormatterServices.GetUninitializedObject(typeof(T));
            ((IHaveGloballyUniqueIdentifier)part).GetNewIdentifier();
            if (model != null)
            {
                model.Add(part);
            }
            return part;
        }

        static Message[] Check(IValidate rule, object part)
        {
            return rule.GetMessages(part).ToArray();
        }

        static bool Names(Message message, object target)
        {
            return message.Targets.Any(t => ReferenceEquals(t.TargetObject, target));
        }

        [Fact]
        public void ValidatesTheModelWithEveryRuleFoundAndCountsMessagesBySeverity()
        {
            var model = new SimpleModel(new SimpleStorageForModels());
            var controller = Part<Controller>(model);
            controller.Name = "ctl1";
            var vlan = Part<VLAN>(model);
            var first = Part<CIFSShare>(model);
            first.Name = "home";
            var second = Part<CIFSShare>(model);
            second.Name = "home";

            // The rules ModelValidatorFactory hands the engine: every rule type of the assembly,
            // each built (a property name a rule checks that its model type lacks throws here).
            var validators = FindsValidators.ForScenarioModel.ToList();
            Assert.True(validators.Count > 200);
            Assert.Equal(validators.Count, validators.Select(v => v.GetType()).Distinct().Count());

            var messages = new RunsValidators(validators).Validate(model).ToList();
            var summary = new MessageSummary();
            messages.ForEach(summary.Add);

            foreach (Message.Level level in System.Enum.GetValues(typeof(Message.Level)))
            {
                Assert.Equal(messages.Count(m => m.WarningLevel == level), summary[level.ToString()]);
            }
            Assert.Contains(messages, m => m.WarningLevel == Message.Level.Error && m.Text == "controller is not connected" && Names(m, controller));
            Assert.Contains(messages, m => m.WarningLevel == Message.Level.Error && m.Text == "id should be from 1 to 4094" && Names(m, vlan));
            Assert.Contains(messages, m => m.WarningLevel == Message.Level.Error && m.Text == "duplicate cifsshare name" && Names(m, first) && Names(m, second));
            // A rule that throws on a part gives one fatal message naming the rule.
            Assert.All(messages.Where(m => m.WarningLevel == Message.Level.Fatal), m => Assert.StartsWith("rule failed: ", m.Text));
        }

        [Fact]
        public void ANameClashIsOneErrorOnEveryClashingPartAndEndsWithARename()
        {
            var model = new SimpleModel(new SimpleStorageForModels());
            var first = Part<CIFSShare>(model);
            first.Name = "home";
            var second = Part<CIFSShare>(model);
            second.Name = "home";
            var other = Part<CIFSShare>(model);
            other.Name = "data";
            var rule = new CifsNameDoesNotClash();

            var clash = Check(rule, first).Single();
            Assert.Equal(Message.Level.Error, clash.WarningLevel);
            Assert.Equal(2, clash.TargetCount);
            Assert.True(Names(clash, second) && !Names(clash, other));
            Assert.All(clash.Targets, t => Assert.Equal("Name", t.TargetPropertyName));
            Assert.Equal(Message.Level.Success, Check(rule, other).Single().WarningLevel);

            second.Name = "scratch";
            var after = Check(rule, first).Single();
            Assert.Equal(Message.Level.Success, after.WarningLevel);
            // The newer message takes the place of the clash it ends.
            Assert.True(rule.NewMessageReplacesOldMessage(clash, after));
        }

        [Fact]
        public void AVlanIdOutsideOneTo4094IsAnError()
        {
            var rule = new VlanIdIsSpecifiedWithinCorrectRange();
            var vlan = Part<VLAN>();
            foreach (var id in new[] { 0, 4095, -1 })
            {
                vlan.ID = id;
                Assert.Equal(Message.Level.Error, Check(rule, vlan).Single().WarningLevel);
            }
            foreach (var id in new[] { 1, 4094 })
            {
                vlan.ID = id;
                Assert.Equal(Message.Level.Success, Check(rule, vlan).Single().WarningLevel);
            }
        }

        [Fact]
        public void AControllerWithoutItsSystemOrSerialNumberIsFlagged()
        {
            var controller = Part<Controller>();
            var connected = new ControllerIsConnected();

            var missing = Check(connected, controller).Single();
            Assert.Equal(Message.Level.Error, missing.WarningLevel);
            Assert.Equal("StorageSystem", missing.Targets.Single().TargetPropertyName);

            controller.StorageSystem = Part<StorageSystem>();
            Assert.Equal(Message.Level.Debug, Check(connected, controller).Single().WarningLevel);

            var serial = new ControllerHasAValidSerialNumberSpecified();
            Assert.Equal(Message.Level.Warning, Check(serial, controller).Single().WarningLevel);
            controller.ImportedSerialNumber = "1111";
            Assert.Equal("same serial number should not be repeated.", Check(serial, controller).Single().Text);
        }
    }
}
