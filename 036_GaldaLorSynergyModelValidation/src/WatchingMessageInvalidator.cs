/*
 * Watches the properties named by message targets and calls a revalidation callback on the first
 * relevant change. Construction subscribes weakly to PropertyChanged for each target property. It
 * also subscribes to CollectionChanged when the property's current value is an observable
 * collection, and records an unsubscribe action for each subscription. The first event not flagged
 * safe to ignore removes every subscription, then invokes and drops the callback. If nothing could
 * be subscribed, the callback is dropped at construction.
 */
namespace GaldaLor.Synergy.Model.Validation
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Collections.Specialized;
	using System.Diagnostics;
	using System.Linq;
	using System.Reflection;
	using System.Windows;
	using Core.Aspects;
	using Core.ModelSupport;


	public class WatchingMessageInvalidator : IWeakEventListener
	{
		/// <summary>
		/// Type.Property keys already traced, so each is logged once.
		/// </summary>
		private readonly HashSet<string> alarmedProperties;
		private Action revalidate;
		/// <summary>
		/// One removal action per subscription; null once unhooked or when nothing was watched,
		/// which UnhookAll treats as already done.
		/// </summary>
		private List<Action> unhook;
		private bool tracedCallers;

		public static WatchingMessageInvalidator WatchAndRequestKill(Action revalidate, IEnumerable<MessageTarget> targets)
		{
			return new WatchingMessageInvalidator(revalidate, targets);
		}

		private WatchingMessageInvalidator(Action revalidate, IEnumerable<MessageTarget> targets)
		{
			this.alarmedProperties = new HashSet<string>();
			this.revalidate = revalidate;
			this.Watch(targets);
		}


		[Conditional("DEBUG")]
		private void TraceCallers()
		{
			if (this.tracedCallers)
			{
				return;
			}

			var callers =
				this
				.GetCallingMethods()
				.Select(m => string.Format("{0}.{1}", m.DeclaringType.Name, m.Name))
				.Take(5)
				.Reverse()
				;

			Trace.TraceInformation("WMI: {0} => WatchAndRequestKill", string.Join(" => ", callers));

			this.tracedCallers = true;
		}


		private void Watch(IEnumerable<MessageTarget> targets)
		{
			this.unhook = new List<Action>();

			foreach (var target in targets)
			{
				this.Watch(target);
			}

			// With no subscriptions no event can arrive, so the callback is released and UnhookAll
			// will return false.
			if (this.unhook.Count == 0)
			{
				this.unhook = null;
				this.revalidate = null;
			}
		}


		private void Watch(MessageTarget target)
		{
			// Targets without a property name are skipped, not watched.
			if (target.TargetPropertyName == null)
			{
				return;
			}

			var prop = CachingPropertyInfoGetter.DefaultInstance.GetPropertyInfo(target.TargetObject, target.TargetPropertyName);

			if (prop == null)
			{
				var error = string.Format("property {0} not found on {1}", target, target.GetType().Name);
				throw new ArgumentException(error, "target");
			}

			this.WatchTargetProperty(target, prop);
		}


		[Conditional("DEBUG")]
		private void TraceTargetTypeNameAndPropertyNameIfNotYetTraced(MessageTarget target)
		{
			var typeAndPropertyName = string.Format("{0}.{1}", target.TargetObject.GetType().Name, target.TargetPropertyName);

			if (!this.alarmedProperties.Contains(typeAndPropertyName))
			{
				this.alarmedProperties.Add(typeAndPropertyName);

				Trace.TraceInformation("WMI: {0}", typeAndPropertyName);
			}
		}


		private void WatchTargetProperty(MessageTarget target, PropertyInfo propInfo)
		{
			if (target.TargetObject is INotifyPropertyChanged)
			{
				// The removal lambda reuses the same object and property name, so it removes
				// exactly this listener.
				PropertyChangedEventManager.AddListener((INotifyPropertyChanged)target.TargetObject, this, target.TargetPropertyName);
				this.unhook.Add(() =>
					PropertyChangedEventManager.RemoveListener((INotifyPropertyChanged)target.TargetObject, this, target.TargetPropertyName)
				);
			}
			else
			{
				Trace.TraceWarning("WMI: can't watch {0}.{1} for property changes", target.TargetObject.GetType().Name, target.TargetPropertyName);
			}

			// Only the collection held now is watched; replacing it is noticed through the
			// PropertyChanged listener, when the owner raises that event.
			var value = propInfo.GetValue(target.TargetObject, null);

			if (value is INotifyCollectionChanged)
			{
				var collection = (INotifyCollectionChanged)value;
				CollectionChangedEventManager.AddListener(collection, this);
				this.unhook.Add(() => CollectionChangedEventManager.RemoveListener(collection, this));

			}
			else if(value is System.Collections.IEnumerable && !(value is string))
			{
				// Properties marked with this attribute skip the warning, since only replacement
				// of the whole collection is expected there.
				var noticeCollectionChanges = propInfo.GetCustomAttributes(typeof(CollectionWillAlwaysBeReplacedAttribute), true).Any();

				if (!noticeCollectionChanges)
				{
					Trace.TraceWarning("WMI: can't watch {0}.{1} for collection changes", target.TargetObject.GetType().Name, target.TargetPropertyName);
				}
			}
		}


		private IEnumerable<MethodBase> GetCallingMethods()
		{
			var trace = new StackTrace(fNeedFileInfo: true);

			// Frames from this class are skipped, so the first method returned is the outside
			// caller.
			return trace.GetFrames()
				.SkipWhile(frame => frame.GetMethod().DeclaringType == this.GetType())
				.Select(frame => frame.GetMethod())
				;
		}


		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// Property changes flagged safe to ignore leave the subscriptions in place and are
			// simply reported as handled.
			if (managerType == typeof(PropertyChangedEventManager) && e is ExtendedPropertyChangedEventArgs && ((ExtendedPropertyChangedEventArgs)e).IsSafeToIgnoreForValidationChecks)
			{
				return true;
			}

			// UnhookAll returns true only on its first call, so the callback runs at most once
			// even if several events arrive.
			if (this.UnhookAll())
			{
				this.NotifyRevalidation();
			}

			return true;
		}


		private void NotifyRevalidation()
		{
			this.revalidate.Invoke();
			this.revalidate = null;
		}


		/// <summary>
		/// Returns false if already unhooked or nothing was watched; calling it before any event
		/// arrives cancels the revalidation.
		/// </summary>
		public bool UnhookAll()
		{
			if (this.unhook == null)
			{
				return false;
			}

			foreach (var item in this.unhook)
			{
				item.Invoke();
			}

			this.unhook = null;

			return true;
		}
	}
}
