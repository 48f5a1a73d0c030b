/*
 * Contract class for IProvideUndo whose preconditions bind every implementation: opening a change
 * group needs a description that is not null, empty or only whitespace, closing a group requires
 * one to be open, and the most recent change description may be read only while there are changes
 * to undo. Only the Contract calls carry meaning; the other bodies return defaults.
 */
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.Core.ModelSupport {

    [ContractClassFor(typeof(IProvideUndo))]
    internal abstract class IProvideUndoContract : IProvideUndo {

        public void StartTracking() {
        }

        public void StopTracking() {
        }

        public void UndoAndStopTracking() {
        }

        public void UndoOnce() {
        }

        public void BeginUndoGroup(string changeDescription) {
            Contract.Requires<System.ArgumentException>(!string.IsNullOrWhiteSpace(changeDescription));
        }

        public void EndUndoGroup() {
            Contract.Requires<System.InvalidOperationException>(IsInsideUndoGroup);
        }

        public string DescriptionOfMostRecentChange {
            get { 
                Contract.Requires<System.InvalidOperationException>(HasChangesToUndo);
                return default(string);
            }
        }

        public bool IsInsideUndoGroup {
            get { return default(bool); }
        }

        public bool IsTracking {
            get { return default(bool); }
        }

        public bool HasChangesToUndo {
            get { 
                // The raise only refers to the event and sets no rule for implementers.
                if (PropertyChanged != null) {
                    PropertyChanged(null, null);
                }
                return default(bool);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

}
