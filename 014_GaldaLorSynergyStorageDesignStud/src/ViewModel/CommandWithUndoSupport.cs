/*
 * Base classes for commands. One carries a navigator as a dependency property, and the other wraps
 * each execution between BeginUndoGroup and EndUndoGroup on an undo provider, labelled by a
 * description the subclass supplies.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    public abstract class CommandWithNavigatorBase : CommandBase
    {
        /// <summary>
        /// Registered with a null default, so Navigator stays null until it is bound or set.
        /// </summary>
        public static readonly DependencyProperty NavigatorProperty = DependencyProperty.Register("Navigator", typeof(INavigateToEditor), typeof(CommandWithNavigatorBase), new UIPropertyMetadata(null));
        public INavigateToEditor Navigator
        {
            get
            {
                return (INavigateToEditor) GetValue(NavigatorProperty);
            }
            set
            {
                SetValue(NavigatorProperty, value);
            }
        }

    }

    public abstract class CommandWithUndoSupport : CommandWithNavigatorBase
    {
        public static readonly DependencyProperty UndoProviderProperty = DependencyProperty.Register("UndoProvider", typeof(IProvideUndo), typeof(CommandWithUndoSupport), new UIPropertyMetadata(null));
        public IProvideUndo UndoProvider
        {
            get
            {
                return (IProvideUndo) GetValue(UndoProviderProperty);
            }
            set
            {
                SetValue(UndoProviderProperty, value);
            }
        }

        /// <summary>
        /// Sealed so that subclasses put their work in ExecuteInsideUndoGroup and cannot skip the
        /// grouping. UndoProvider must be set before this runs.
        /// </summary>
        public sealed override void Execute(object parameter)
        {
            var operationDescription = GetOperationDescription(parameter);
            // The description is obtained before the group opens. If either call throws, the try
            // block is never entered and EndUndoGroup is not called.
            UndoProvider.BeginUndoGroup(operationDescription);
            try
            {
                ExecuteInsideUndoGroup(parameter);
            }
            finally
            {
                // Placed in finally so the group is closed even when the command's work throws,
                // which keeps Begin and End paired.
                UndoProvider.EndUndoGroup();
            }
        }
        protected abstract void ExecuteInsideUndoGroup(object parameter);
        protected abstract string GetOperationDescription(object parameter);
    }
}
