/*
 * Exercises validation rules and message bookkeeping without model objects. Small Port rules
 * derive from the clash and mandatory-connection base classes, and their messages are counted by
 * MessageSummary and looked up by MessageIndex. The first test also builds every rule type of the
 * assembly, filters them by target type, and checks that a rule failing on a wrong-typed part
 * yields one Fatal message. The clash rule reads its All list on each GetMessages call, so
 * changing a Port's Address between calls changes the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.Model.Validation.Validators;
using Xunit;

namespace GaldaLor.Synergy.Tests.Validation
{
    /// <summary>
    /// No model object can be made under Mono (BelongsToModel subscribes through WindowsBase's weak
    /// event managers, which Mono leaves unimplemented), and the engine itself schedules through
    /// the same managers and Dispatcher.BeginInvoke(Delegate, ...), also unimplemented. So the
    /// rules run here on plain parts, through the base classes every model rule derives from.
    /// </summary>
    public class ValidationTests
    {
        /// <summary>
        /// A plain part whose two properties the rules below check.
        /// </summary>
        class Port
        {
            public string Address { get; set; }
            public object Controller { get; set; }
        }

        /// <summary>
        /// The clash base compares the Address of the part under check with every part that
        /// FindPotentiallyClashingParts yields, here the All list each test fills.
        /// </summary>
        class PortAddressDoesNotClash : ValidatesSpecificPropertyForClashing<Port, string>
        {
            public List<Port> All = new List<Port>();
            public override string PropertyName { get { return "Address"; } }
            protected override IEnumerable<Port> FindPotentiallyClashingParts() { return All; }
        }

        /// <summary>
        /// Checks that Controller is set, unless Skip returns true for the current part.
        /// </summary>
        class PortIsConnected : ValidatesMandatoryConnection<Port, object>
        {
            public override string PropertyName { get { return "Controller"; } }
            /// <summary>
            /// CurrentPart is the part passed to GetMessages. A port addressed "internal" is
            /// skipped and gets a Debug message instead of an error.
            /// </summary>
            protected override bool Skip() { return CurrentPart.Address == "internal"; }
        }

        static bool Names(Message message, object target)
        {
            // Compares by reference, because two Ports with equal values are still distinct parts.
            return message.Targets.Any(t => ReferenceEquals(t.TargetObject, target));
        }

        [Fact]
        public void FindsEveryRuleAndCountsAndIndexesItsMessagesBySeverity()
        {
            // What ModelValidatorFactory hands the engine: each rule type of the assembly, built
            // (a rule whose property its model type lacks throws here).
            var validators = FindsValidators.ForScenarioModel.ToList();
            // More than 200 rules are expected, and no type appears twice, so each rule type is
            // built once.
            Assert.True(validators.Count > 200);
            Assert.Equal(validators.Count, validators.Select(v => v.GetType()).Distinct().Count());
            // Rule types marked Obsolete are left out of the set.
            Assert.DoesNotContain(validators, v => v.GetType().IsDefined(typeof(ObsoleteAttribute), false));

            // The result includes rules whose Target is Controller or one of its base types, as
            // the Assert.All below checks.
            var forControllers = new RunsValidators(validators).GetValidatorsForType(typeof(Controller)).ToList();
            Assert.Contains(forControllers, v => v is ControllerNameDoesNotClash);
            Assert.Contains(forControllers, v => v is ControllerIsConnected);
            Assert.All(forControllers, v => Assert.True(v.Target.IsAssignableFrom(typeof(Controller))));
            // Clash rules can also be reached through IValidateForClashing.
            Assert.Contains(forControllers.OfType<IValidateForClashing>(), v => v is ControllerSerialNumberDoesNotClash);

            // A rule that throws on a part gives one fatal message naming the rule.
            var failed = forControllers.OfType<ControllerIsConnected>().Single().GetMessages("not a controller").Single();
            // Passing a string where a Controller is expected makes the rule throw. The failure
            // comes back as a Fatal message whose text starts with "rule failed: " and the rule's
            // name in words.
            Assert.Equal(Message.Level.Fatal, failed.WarningLevel);
            Assert.StartsWith("rule failed: controller is connected", failed.Text);

            // Both ports hold "x", so a's clash check gives one Error naming both.
            var a = new Port { Address = "x" };
            var b = new Port { Address = "x" };
            var clash = new PortAddressDoesNotClash();
            clash.All.AddRange(new[] { a, b });
            // The list holds the address clash (Error), a's missing controller (Error), the
            // connected port (Debug) and the fatal failure, which gives the counts asserted below.
            var messages = clash.GetMessages(a)
                .Concat(new PortIsConnected().GetMessages(a))
                .Concat(new PortIsConnected().GetMessages(new Port { Controller = "ctl" }))
                .Concat(new[] { failed })
                .ToList();
            var summary = new MessageSummary();
            var index = new MessageIndex();
            messages.ForEach(summary.Add);
            messages.ForEach(index.Add);

            Assert.Equal(2, summary["Error"]);
            Assert.Equal(1, summary["Debug"]);
            Assert.Equal(1, summary["Fatal"]);
            Assert.Equal(0, summary["Warning"]);
            // A null property name returns every message on the object, and b appears only in the
            // clash.
            Assert.Equal(new[] { "duplicate port address" }, index.GetMessagesFor(b, null).Select(m => m.Text));
            Assert.Equal(new[] { "port is not connected" }, index.GetMessagesFor(a, "Controller").Select(m => m.Text));
            // a is named by both the clash and its missing connection.
            Assert.Equal(2, index.GetMessagesFor(a, null).Count());
            // Remove lowers the count for the removed message's level, taking errors from 2 to 1.
            summary.Remove(messages[0]);
            Assert.Equal(1, summary["Error"]);
        }

        [Fact]
        public void AClashIsOneErrorOverEveryPartHoldingTheValueAndEndsWithAChange()
        {
            var a = new Port { Address = "0a:00" };
            var b = new Port { Address = "0a:00" };
            var c = new Port { Address = "0b:00" };
            var rule = new PortAddressDoesNotClash();
            // c holds a different address, so it must not be drawn into the a/b clash.
            rule.All.AddRange(new[] { a, b, c });

            var clash = rule.GetMessages(a).Single();
            Assert.Equal(Message.Level.Error, clash.WarningLevel);
            // The single clash message targets both clashing parts, each on the Address property.
            Assert.Equal(2, clash.TargetCount);
            Assert.True(Names(clash, b) && !Names(clash, c));
            Assert.All(clash.Targets, t => Assert.Equal("Address", t.TargetPropertyName));
            // A part with no clash still gets one Success message, not none.
            Assert.Equal(Message.Level.Success, rule.GetMessages(c).Single().WarningLevel);

            b.Address = "0c:00";
            var after = rule.GetMessages(a).Single();
            // Once b moves to another address, a's check ends in Success.
            Assert.Equal(Message.Level.Success, after.WarningLevel);
            // The new message takes the place of the clash it ends.
            Assert.True(rule.NewMessageReplacesOldMessage(clash, after));

            // Two parts without a value clash too.
            a.Address = null;
            // With a and c both null, c's check finds a as a clash, so an unset value is not
            // exempt.
            c.Address = null;
            Assert.True(Names(rule.GetMessages(c).Single(m => m.WarningLevel == Message.Level.Error), a));
        }

        [Fact]
        public void AMissingConnectionIsAnErrorUnlessTheRuleSkipsIt()
        {
            var rule = new PortIsConnected();
            // A Port with no Controller gives one Error aimed at the Controller property.
            var missing = rule.GetMessages(new Port()).Single();
            Assert.Equal(Message.Level.Error, missing.WarningLevel);
            Assert.Equal("Controller", missing.Targets.Single().TargetPropertyName);

            // A set connection and a skipped part both give Debug, so Debug marks a passed or
            // skipped check rather than no message.
            Assert.Equal(Message.Level.Debug, rule.GetMessages(new Port { Controller = "ctl" }).Single().WarningLevel);
            Assert.Equal(Message.Level.Debug, rule.GetMessages(new Port { Address = "internal" }).Single().WarningLevel);
        }

        [Fact]
        public void NetmasksAndNamesOutsideTheirRulesAreCaught()
        {
            Assert.True(IPAddress.Parse("255.255.255.0").IsValidateNetmask());
            Assert.True(IPAddress.Parse("255.255.254.0").IsValidateNetmask());
            Assert.False(IPAddress.Parse("255.0.255.0").IsValidateNetmask());
            Assert.False(IPAddress.Parse("255.255.253.0").IsValidateNetmask());

            // The validators report each problem through the callback, and the list gathers them
            // across calls in call order.
            var errors = new List<string>();
            " vol 1".ValidateONTAPIdentifier(errors.Add);
            // The leading space and the inner space give two separate errors for one identifier.
            Assert.Equal(new[] { "begins with whitespace", "contains invalid characters" }, errors);
            errors.Clear();
            "node-01.example".ValidateHostName(errors.Add);
            "".ValidateClusterName(errors.Add);
            "share name".ValidateCIFSName(errors.Add);
            "a*b".ValidateCIFSName(errors.Add);
            // Four inputs yield only two errors, so not every input fails, and the errors follow
            // the order of the calls.
            Assert.Equal(new[] { "is empty", "contains invalid characters" }, errors);
        }
    }
}
