/*
 * Validates one property of a main part by checking it against groups of related sub parts.
 * ValidateProperty stores the main value and lets a subclass skip it. It then collects sub parts
 * from the current part, groups them by a sub property, and calls the abstract comparison once per
 * group. Along the way the shared targets list is copied after the sub parts are gathered and
 * restored before each group. Each group's messages then point at the main targets plus only that
 * group's sub-property targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Model.Validation
{
    /// <summary>
    /// Subclasses supply how to find sub parts, how to read their sub property and how to compare;
    /// this base fixes the order of those calls and the target bookkeeping between them.
    /// </summary>
    public abstract class ValidatesSpecificPropertyAgainstGroupsOfObjects
        <TMainPart, TMainProperty, TSubPart, TSubProperty> :
        ValidatesSpecificProperty<TMainPart, TMainProperty>
            where TMainPart : class
            where TSubPart : class
    {
        /// <summary>
        /// Snapshot of targets taken once per ValidateProperty call and copied back before every
        /// group.
        /// </summary>
        private IEnumerable<MessageTarget> mainTargets;
        /// <summary>
        /// Kept so the per-group callback, which receives only a grouping, can pass the main value
        /// on.
        /// </summary>
        private TMainProperty mainProperty;

        protected abstract bool ShouldSkipValidation(TMainProperty value);

        /// <summary>
        /// Sealed so subclasses cannot reorder the skip, gather, snapshot and group steps.
        /// </summary>
        protected sealed override void ValidateProperty(TMainProperty value)
        {
            this.mainProperty = value;
            // A skipped value gets only a debug message; no sub parts are read and no targets for
            // them are added.
            if(ShouldSkipValidation(value))
            {
                AddMessageForSkippedValidation(value);
                return;
            }

            var parts = GetValueAndEnsureTargetsWereAdded(GetSubParts).ToList();
            // With no sub parts, the result is a debug message and no group is validated.
            if(parts.Count == 0)
            {
                AddMessageForNoSubParts(CurrentPart);
                return;
            }

            // Taken after GetSubPartsAndAddTargets has added its targets but before grouping adds
            // sub-property targets for every part.
            PreserveMainTargets();

            // Grouping calls GetSubPropertyAndAddTargets for every part. Parts A, B, C with sub
            // properties x, x, y give two calls: (main, x, [A, B]) then (main, y, [C]).
            var grouped = GetValueAndEnsureTargetsWereAdded(()=>GroupSubParts(parts));
            grouped.ForEach(PrepareTargetsAndValidateGroupOfSubParts);
        }

        private List<TSubPart> GetSubParts()
        {
            return GetSubPartsAndAddTargets(CurrentPart).ToList();
        }

        private List<IGrouping<TSubProperty, TSubPart>> GroupSubParts(IEnumerable<TSubPart> parts)
        {
            return parts.GroupBy(GetSubPropertyAndAddTargets).ToList();
        }

        private T GetValueAndEnsureTargetsWereAdded<T>(Func<T> method)
        {
            var initialCount = targets.Count();
            var value = method();
            return value;
        }

        private void PrepareTargetsAndValidateGroupOfSubParts(IGrouping<TSubProperty, TSubPart> group)
        {
            // Restore must come first; otherwise targets added by earlier groups and by the
            // grouping pass would stay on this group's messages.
            RestoreMainTargets();
            RecreateGroupTargets(group);

            ValidateSubPropertyAgainstMainProperty(mainProperty, group.Key, group.AsEnumerable());
        }

        protected abstract IEnumerable<TSubPart> GetSubPartsAndAddTargets(TMainPart mainPart);
        protected abstract TSubProperty GetSubPropertyAndAddTargets(TSubPart part);
        protected abstract void ValidateSubPropertyAgainstMainProperty(TMainProperty mainProperty, TSubProperty subProperty, IEnumerable<TSubPart> subParts);
        private void PreserveMainTargets()
        {
            this.mainTargets = this.targets.ToList();
        }

        private void RestoreMainTargets()
        {
            this.targets.Clear();
            this.targets.AddTargets(mainTargets);
        }

        /// <summary>
        /// Re-reads each part's sub property only for the targets it adds; the returned value is
        /// discarded.
        /// </summary>
        private void RecreateGroupTargets(IGrouping<TSubProperty, TSubPart> group)
        {
            foreach(var subPart in group)
            {
                GetSubPropertyAndAddTargets(subPart);
            }
        }

        protected virtual void AddMessageForSkippedValidation(TMainProperty value)
        {
            // The value is formatted with its ToString, and a null value prints as empty text.
            var msg = string.Format("cannot validate with main value of {0}", value);
            this.Add.Debug(msg);
        }

        protected virtual void AddMessageForNoSubParts(TMainPart mainPart)
        {
            var msg = string.Format("{0} has no {1} to check against", mainPart, typeof(TSubPart).Name);
            this.Add.Debug(msg);
        }
    }
}
