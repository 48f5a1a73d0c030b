/*
 * Keeps a time-stamped log of tool open and close events for a scenario, each stamped with the
 * model's change count at that moment, and uses it to tell whether the model changed since a tool
 * was last closed. Entries are appended in call order, so the list stays chronological. The model
 * must be set before marking or querying.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    public class ToolUsageInformation : IEnumerable<ToolUsageInformation.Entry>
    {
        // Store an entry for each tool open/close in the scenario
        [Serializable]
        public class Entry
        {
            private readonly DateTime timestamp;
            private readonly string toolIdentifier;
            private readonly string entryType;
            private readonly long modelChangeCount;

            public string ToolIdentifier { get { return toolIdentifier; } }
            public string EntryType { get { return entryType; } }
            public long ModelChangeCount { get { return modelChangeCount; } }
            public DateTime TimeStampUTC { get { return timestamp; } }

            public Entry(string toolIdentifier, string entryType, long modelChangeCount)
            {
                // The timestamp is taken in UTC when the entry is built, not supplied by the
                // caller.
                this.timestamp = DateTime.UtcNow;
                this.toolIdentifier = toolIdentifier;
                this.entryType = entryType;
                this.modelChangeCount = modelChangeCount;
            }
        }

        private const string EntryTypeOpen = "open";
        private const string EntryTypeClose = "close";

        private readonly List<Entry> entries;

        /// <summary>
        /// The model is not serialized, so after deserialization it is null and the marking and
        /// query methods would throw until Model is assigned again.
        /// </summary>
        [NonSerialized]
        private ScenarioModel model;
        
        public ToolUsageInformation( ScenarioModel model )
        {
            this.model = model;
            this.entries = new List<Entry>();
        }

        public ScenarioModel Model
        {
            get { return model; }
            set { model = value; }
        }

        public void MarkOpen( string toolIdentifier )
        {
            entries.Add( new Entry( toolIdentifier, EntryTypeOpen, model.ChangeCount ) );
        }

        public void MarkClosed( string toolIdentifier )
        {
            entries.Add( new Entry( toolIdentifier, EntryTypeClose, model.ChangeCount ) );
        }

        //
        // Returns true
        // 1) if the model has a ChangeCount greater than zero  -AND-
        // 2) if the model ChangeCount is larger than the one recorded at the last instance of the specified toolIdentifier being closed
        //
        public bool ModelHasChangedSinceLastCloseOf(string toolIdentifier)
        {
            // A model with no changes at all never counts as changed, whatever the log holds.
            if (model.ChangeCount == 0L)
            {
                return false;
            }

            // Since entries are only appended, the last match is the most recent close of this
            // tool; the identifier match is exact and case-sensitive.
            var lastClosedEntryForToolIdentifier = entries.LastOrDefault( e => e.ToolIdentifier.Equals( toolIdentifier ) && e.EntryType.Equals( EntryTypeClose ) );
            
            if (lastClosedEntryForToolIdentifier == null)
            {
                // A tool that was never closed reports false even if the model has changed.
                return false;
            }

            // Example: if the tool closed at count 5 and the model is now at 7, this is true; at 5
            // it is false.
            return lastClosedEntryForToolIdentifier.ModelChangeCount < model.ChangeCount;
        }

        #region IEnumerable Members

        public IEnumerator<Entry> GetEnumerator()
        {
            return entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return entries.GetEnumerator();
        }

        #endregion
    }
}
