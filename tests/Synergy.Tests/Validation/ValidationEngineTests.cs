/*
 * Checks two engine lookups. MessageIndex files a message under each object and property it
 * targets. MessageTargetCollector reads a value through a property lambda and reports a null start
 * object as a failed result.
 */
using System.Linq;
using GaldaLor.Synergy.Model.Validation;
using Xunit;

namespace GaldaLor.Synergy.Tests.Validation
{
    public class ValidationEngineTests
    {
        class Port
        {
            public string Address { get; set; }
            public object Controller { get; set; }
        }

        [Fact]
        public void APropertyLookupFindsOnlyMessagesOnThatObjectsOwnProperty()
        {
            var a = new Port();
            var b = new Port();
            var index = new MessageIndex();
            // One message with two targets is indexed under (a, Address) and (b, Controller), and
            // under no other pair.
            index.Add(new Message(null, Message.Level.Error, "a's address, b's controller",
                new MessageTarget(a, "Address"), new MessageTarget(b, "Controller")));

            // An object and property with no messages gives null, not an empty sequence.
            Assert.Null(index.GetMessagesFor(a, "Controller"));
            Assert.Single(index.GetMessagesFor(a, "Address"));
            Assert.Single(index.GetMessagesFor(b, "Controller"));
        }

        [Fact]
        public void ANullStartingObjectGivesAFailedResultAndNoStaleProperty()
        {
            var collector = new MessageTargetCollector();
            // A successful read on the same collector comes first, so the next assert can check
            // that its property name does not leak into the later failure message.
            Assert.Equal("ctl", collector.GetValueOrDefault(new Port { Controller = "ctl" }, p => p.Controller));

            var result = collector.GetResult<Port, string>(null, p => p.Address);
            Assert.False(result.HasValue);
            Assert.DoesNotContain("Controller", result.Exception.Message);
            // GetValueOrDefault turns the same failure into null instead of throwing.
            Assert.Null(new MessageTargetCollector().GetValueOrDefault<Port, string>(null, p => p.Address));
        }
    }
}
