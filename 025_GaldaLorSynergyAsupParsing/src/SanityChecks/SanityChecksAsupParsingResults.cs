/*
 * Check empties the failure list, then walks the controller, shelf, disk drive, aggregate, volume
 * and LUN tables in that order. It hands each table to CheckEach with a new checker of that kind.
 * Checkers report back through Fail, which reaches AddFailure here, or through AddWaring. Check
 * throws only after every table has been walked, so one run gathers all failures.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Portability;

namespace GaldaLor.Synergy.Asup.Parsing.SanityChecks
{
    /// <summary>
    /// Runs the sanity checks over every controller, shelf, disk drive, aggregate, volume and LUN
    /// of a parsed portable model. Warnings go to the parser's messenger; failures are gathered
    /// and, if there are any, the result is refused with one ParsingFailureException naming them.
    /// </summary>
    public class SanityChecksAsupParsingResults
    {
        private readonly AsupParser parser;
        private readonly List<string> failures = new List<string>();

        public SanityChecksAsupParsingResults(AsupParser parser)
        {
            this.parser = parser;
        }

        public DM DataManager
        {
            get { return parser.DataManager; }
        }

        public void Check()
        {
            // Without this, a second Check on the same instance would keep the failures from the
            // earlier run.
            failures.Clear();
            PortableModel model = parser.PortableModel;

            CheckEach(model.Controller.Cast<PortableModel.ControllerRow>(), new SanityChecksControllers());
            CheckEach(model.Shelf.Cast<PortableModel.ShelfRow>(), new SanityChecksShelves());
            CheckEach(model.DiskDrive.Cast<PortableModel.DiskDriveRow>(), new SanityChecksDiskDrives());
            CheckEach(model.Aggregate.Cast<PortableModel.AggregateRow>(), new SanityChecksAggregates());
            CheckEach(model.Volume.Cast<PortableModel.VolumeRow>(), new SanityChecksVolumes());
            CheckEach(model.Lun.Cast<PortableModel.LunRow>(), new SanityChecksLuns());

            // For example, failures "a" and "b" give the message "sanity check: a; b".
            if (failures.Count > 0)
                throw parser.Messenger.MakeFailureException("sanity check: {0}", string.Join("; ", failures.ToArray()));
        }

        private void CheckEach<T>(IEnumerable<T> rows, SanityChecksOneAspect<T> check)
        {
            // Fail goes through Parent, so Parent must be set before any row is checked.
            check.Parent = this;
            foreach (var row in rows.ToList())
            {
                check.SUT = row;
                check.Check();
            }
        }

        public void AddWaring(string format, params object[] args)
        {
            parser.Messenger.AddWarning(format, args);
        }

        internal void AddFailure(string format, params object[] args)
        {
            // The text is formatted once here and passed on as "{0}", so any braces in it are not
            // read as format items again.
            var message = string.Format(format, args);
            failures.Add(message);
            parser.Messenger.AddMessage(AsupParsingMessage.WarningLevel.Error, "{0}", message);
        }
    }
}
