/*
 * Implements WPF's ICommand around a delegate, optionally tying CanExecute to a boolean property
 * on an object that raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Input;

namespace GaldaLor.Synergy.BootStrap
{
	public class CustomCommand : ICommand
	{
		/// <summary>
		/// Stays true until a watched property says otherwise, so commands built without one are
		/// always enabled.
		/// </summary>
		private bool canExecute = true;

		#region Initial Setup
		#region Non - Dependent
		public CustomCommand(Action action)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}

			this.execute = action;
		}

		public CustomCommand(Action<Object> action)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}

			this.executeWithParam = action;
		}
		#endregion
		public CustomCommand(Action action, INotifyPropertyChanged objectToWatch, string propertyName)
			: this(action)
		{
			if (objectToWatch == null)
			{
				throw new ArgumentNullException("viewModel");
			}

			if (propertyName == null)
			{
				throw new ArgumentNullException("propertyName");
			}

			this.model = objectToWatch;
			this.canExecutePropertyName = propertyName;
			// The property must be public on the object's runtime type and of type bool, since its
			// value is cast to Boolean whenever it is read.
			this.watchedProperty = objectToWatch.GetType().GetProperty(propertyName);

			if (this.watchedProperty == null)
			{
				//PropertyInfo shouldn't be null, we want to throw an exception if it is.
				throw new ArgumentOutOfRangeException(propertyName);
			}

			this.canExecute = this.CurrentValueOfWatchedProperty;
			// Subscribing after reading the first value means later changes are tracked from the
			// current state.
			this.model.PropertyChanged += new PropertyChangedEventHandler(this.ViewModel_PropertyChanged);
		}
		#endregion

		private string canExecutePropertyName;
		private Action execute;
		private Action<Object> executeWithParam;

		private INotifyPropertyChanged model;
		private PropertyInfo watchedProperty;

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(Object parameter)
		{
			return this.canExecute;
		}

		/// <summary>
		/// A null parameter runs the parameterless action and any other value runs the
		/// Action&lt;Object&gt;, so the command must be built with the constructor that matches how
		/// it will be invoked.
		/// </summary>
		public void Execute(Object parameter)
		{
			if (parameter == null)
			{
				this.execute.Invoke();
			}
			else
			{
				this.executeWithParam.Invoke(parameter);
			}
		}

		private bool CurrentValueOfWatchedProperty
		{
			get
			{
				return (Boolean)this.watchedProperty.GetValue(this.model, null);
			}
		}
		private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			// A null or empty name means all properties changed, so the value is read again in
			// that case too. CanExecuteChanged fires only when the value actually flips.
			if (string.IsNullOrEmpty(args.PropertyName) || args.PropertyName.Equals(canExecutePropertyName))
			{
				bool newVal = this.CurrentValueOfWatchedProperty;
				if (newVal != this.canExecute)
				{
					this.canExecute = newVal;
					if (CanExecuteChanged != null)
					{
						CanExecuteChanged(this, EventArgs.Empty);
					}
				}
			}
		}
	}
}
