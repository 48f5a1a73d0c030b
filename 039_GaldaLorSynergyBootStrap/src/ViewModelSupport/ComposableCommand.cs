using System;
using System.ComponentModel;
using GaldaLor.Synergy.BootStrap;

namespace GaldaLor.Synergy.Core.ViewModelSupport
{
	/// <summary>
	/// The view models' name for CustomCommand: runs an action, and can follow a bool property of
	/// the object that notifies its changes for CanExecute.
	/// </summary>
	public class ComposableCommand : CustomCommand
	{
		public ComposableCommand(Action action)
			: base(action)
		{
		}

		public ComposableCommand(Action<Object> action)
			: base(action)
		{
		}

		/// <summary>
		/// The source is taken as object because view models get INotifyPropertyChanged from the
		/// AutoNotifyPropertyChanged aspect, after compilation.
		/// </summary>
		public ComposableCommand(Action action, Object notifySource, string canExecutePropertyName)
			: base(action, (INotifyPropertyChanged)notifySource, canExecutePropertyName)
		{
		}
	}
}
