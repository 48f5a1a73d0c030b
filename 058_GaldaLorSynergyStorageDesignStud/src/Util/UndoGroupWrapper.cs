/*
 * Wraps a block of model changes in an undo group and is meant for a using statement. The
 * constructor begins a group and Dispose ends it, but only when no group was already open. Nested
 * wrappers therefore fold into the outermost group. The factory extensions reach the undo provider
 * through the member's scenario model.
 */
using System;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    public class UndoGroupWrapper : IDisposable
    {
        private readonly IProvideUndo undoProvider;
        /// <summary>
        /// This is captured once at construction, so Dispose ends only a group that this instance
        /// began, keeping begin and end calls paired.
        /// </summary>
        private readonly bool makingOwnUndoGroup;

        /// <summary>
        /// The description is built with String.Format; for example, format "Delete {0}" with the
        /// argument "vol1" gives "Delete vol1".
        /// </summary>
        public UndoGroupWrapper(IProvideUndo undoProvider, string format, params object[] args)
            : this(undoProvider, String.Format(format, args))
        {
        }

        public UndoGroupWrapper(IProvideUndo undoProvider, string description)
        {
            this.undoProvider = undoProvider;
            makingOwnUndoGroup = !undoProvider.IsInsideUndoGroup;
            BeginUndoGroup(description);
        }

        private void BeginUndoGroup(string description)
        {
            if (makingOwnUndoGroup)
            {
                undoProvider.BeginUndoGroup(description);
            }
        }

        private void EndUndoGroup()
        {
            if (makingOwnUndoGroup)
            {
                undoProvider.EndUndoGroup();
            }
        }

        /// <summary>
        /// Because this is an explicit implementation, Dispose can be called only through
        /// IDisposable, which is how a using block calls it.
        /// </summary>
        void IDisposable.Dispose()
        {
            EndUndoGroup();
        }
    }

    public static class UndoGroupWrapperFactory
    {
        public static UndoGroupWrapper GetUndoGroupWrapper(this Model.Things.BelongsToScenario member, string format,
                                                           params object[] args)
        {
            IProvideUndo undoProvider = GetUndoProvider(member);
            return new UndoGroupWrapper(undoProvider, format, args);
        }

        public static UndoGroupWrapper GetUndoGroupWrapper(this Model.Things.BelongsToScenario member, string description)
        {
            IProvideUndo undoProvider = GetUndoProvider(member);
            return new UndoGroupWrapper(undoProvider, description);
        }

        private static IProvideUndo GetUndoProvider(Model.Things.BelongsToScenario member)
        {
            // The member's Model must be a ScenarioModel; any other type throws
            // InvalidCastException here.
            return ((Model.Things.ScenarioModel) (object) member.Model).UndoProvider;
        }
    }
}
