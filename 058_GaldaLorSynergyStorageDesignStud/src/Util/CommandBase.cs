/*
 * Abstract base for WPF commands that subclasses finish by implementing CanExecute and Execute.
 * Because it derives from a Freezable-based class it can carry dependency properties, here a
 * Notifier that can be set or bound. EffectiveNotifier falls back to the shared Notifier.Current
 * when none is set. CanExecuteChanged does not keep its own handler list; it forwards
 * subscriptions to CommandManager.RequerySuggested, so WPF re-queries CanExecute whenever the
 * command manager suggests a requery.
 */
using System.Windows.Input;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    public abstract class CommandBase : DependencyObjectStealingDataContext,
        ICommand
    {
        #region Properties

        #region EffectiveNotifier

        /// <summary>
        /// Subclasses should report through this rather than Notifier, so that an unset property
        /// still reaches the shared notifier.
        /// </summary>
        public INotifyTheUser EffectiveNotifier
        {
            get { return Notifier ?? UILibrary.Util.Notifier.Current; }
        }

        #endregion

        #region Notifier

        public INotifyTheUser Notifier
        {
            get { return (INotifyTheUser)GetValue(NotifierProperty); }
            set { SetValue(NotifierProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="Notifier"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NotifierProperty = 
            DependencyProperty.Register(
                "Notifier", 
                typeof(INotifyTheUser), 
                typeof(CommandBase), 
                new UIPropertyMetadata(null));

        #endregion // Notifier
        #endregion // Properties

        #region Overridden

        #region Constructors

        protected CommandBase()
        {
        }

        #endregion // Constructors

        #region Methods

        public abstract bool CanExecute(object parameter);

        public abstract void Execute(object parameter);

        #endregion // Methods
        #endregion // Overridden

        #region Interface Implementations

        #region ICommand members

        public event EventHandler CanExecuteChanged
        {
            // The command never raises this event itself; handlers are attached to the static
            // RequerySuggested event, so CanExecute is re-evaluated whenever WPF raises that event
            // for all commands.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        #endregion // ICommand members
        #endregion // Interface Implementations
    }
}
