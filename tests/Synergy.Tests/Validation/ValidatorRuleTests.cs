/*
 * Runs single validation rules on values passed straight to ValidateProperty from an overridden
 * FetchBeforeValidation, so GetMessages is called with a null part. Each subclass keeps the value
 * to check in a public field that the override passes on. The shelf tests instead build
 * StorageSystem, Shelf and Stack objects without running constructors. They point the system's
 * private shelves field at an ObservableCollection through reflection and look shelf models up in
 * the data manager.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.Model.Validation.Validators;
using Xunit;

namespace GaldaLor.Synergy.Tests.Validation
{
    /// <summary>
    /// No model part can be made under Mono (see ValidationTests), so each rule here is handed its
    /// value from the prefetch step; a message added there ends the run before the part is read.
    /// The shelf rules run on parts made uninitialized and linked through their setters.
    /// </summary>
    public class ValidatorRuleTests
    {
        class CronHours : CronJobScheduleHoursIsWellFormed
        {
            public string Value;
            /// <summary>
            /// Hands the stored text to the hours check as the property value.
            /// </summary>
            protected override void FetchBeforeValidation() { ValidateProperty(Value); }
        }

        [Fact]
        public void ACronHourTooLargeForAnIntIsOutOfRangeNotARuleFailure()
        {
            // 99999999999 exceeds int.MaxValue (2147483647), yet the result is an out-of-range
            // Warning, not a Fatal rule failure.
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
            // Day 0 comes before the first day of a month, so it is out of range.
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

        /// <summary>
        /// Keeps only the Error texts and drops the Debug note the subclass adds on every run.
        /// </summary>
        static string[] Errors(string offset)
        {
            return new LunOffsetRule { Offset = offset }.GetMessages(null)
                .Where(m => m.WarningLevel == Message.Level.Error).Select(m => m.Text).ToArray();
        }

        [Fact]
        public void ALunOffsetWithAnythingButDigitsIsAnError()
        {
            Assert.Empty(Errors("512"));
            // An empty offset gives no error.
            Assert.Empty(Errors(""));
            // A single letter after the digits is enough to fail.
            Assert.Equal(new[] { "lun offset can only be numbers." }, Errors("512k"));
        }

        /// <summary>
        /// Supplies the INotifiableCollection&lt;Shelf&gt; type that the system's lazy shelves
        /// field expects, with ObservableCollection's change notifications.
        /// </summary>
        class ShelfList : ObservableCollection<Shelf>, INotifiableCollection<Shelf> { }

        static Shelf StackedShelf(StorageSystem system, int number, string model)
        {
            // No constructor runs, so only the values set through the setters below are present.
            var shelf = (Shelf)FormatterServices.GetUninitializedObject(typeof(Shelf));
            shelf.StorageSystem = system;
            // A Stack object is attached, and its own fields stay unset.
            shelf.Stack = (Stack)FormatterServices.GetUninitializedObject(typeof(Stack));
            shelf.Number = number;
            // A null model leaves ShelfModelIfKnown null, which is the unknown-model case.
            shelf.ShelfModelIfKnown = model == null ? null : LazyDataManagerLoader.DataManager.Shelf.FindByShelfName(model);
            // Adding the shelf to the system lets the shelf-ID rules see every other shelf in it.
            system.Shelves.Add(shelf);
            return shelf;
        }

        [Fact]
        public void AStackedShelfOfUnknownModelLeavesTheShelfIdRulesRunning()
        {
            // The system's shelves are a plain list in place of the model's index.
            var system = (StorageSystem)FormatterServices.GetUninitializedObject(typeof(StorageSystem));
            var shelves = new ShelfList();
            // Points the private lazy shelves field at this list so the system's Shelves reads it.
            // If the field name no longer matches, GetField returns null and this line throws.
            typeof(StorageSystem).GetField("shelves", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(system, new Lazy<INotifiableCollection<Shelf>>(() => shelves));
            // Two shelves share ID 10, and a third shelf of unknown model has ID 11.
            var sas = StackedShelf(system, 10, "DS2246");
            StackedShelf(system, 10, "DS4246");
            var unknown = StackedShelf(system, 11, null);

            // The SAS rule flags the duplicate ID 10 with the uniqueness error.
            var clash = new SASExternalShelfHaveShelfIdInBetween1To98().GetMessages(sas).Single();
            Assert.Equal(Message.Level.Error, clash.WarningLevel);
            Assert.Equal("SAS shelfId has to be unique in whole system", clash.Text);
            // On the unknown-model shelf the FC rule gives only Debug, so a missing model neither
            // stops nor fails the shelf-ID rules.
            Assert.Equal(Message.Level.Debug, new FCShelfShouldHaveShelfIdInBetween1To6().GetMessages(unknown).Single().WarningLevel);
        }

        [Fact]
        public void AShortDSShelfNameLeavesTheBandwidthUnread()
        {
            // A name as short as DS14 leaves BandWidth null, while DS2246 yields 6.
            Assert.Null(new ParseShelfName("DS14").BandWidth);
            Assert.Equal(6, new ParseShelfName("DS2246").BandWidth);
        }
    }
}
