using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using JetBrains.Annotations;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
	/// <summary>
	///   Represents an SACS HighFlex (infinite) volume
	/// </summary>
	[Serializable]
	public class InfiniteVolume : Volume, IWeakEventListener
	{
		[NonSerialized]
		private Lazy<INotifiableCollection<Volume>> constituents;

		[NonSerialized]
		private ObservableCollection<string> namespaceMirrorAggregates;

		private bool updatingNamespaceMirrorAggregates;

		[AutoNotifyProperty(OnChangedMethodNameSuffix = "AndInvalidateRequery")]
		public Aggregate NamespaceAggregate { get; set; }

		[AutoNotifyProperty]
		public long MaxDataConstituentSize { get; set; }

		[AutoNotifyProperty]
		public long MaxNamespaceConstituentSize { get; set; }

		[AutoNotifyProperty]
		public bool EnableSnapdiff { get; set; }

		/// <summary>
		///   Initializes a new instance of the <see cref="InfiniteVolume" /> class.
		/// </summary>
		public InfiniteVolume()
		{
			// HACK: Since PostSharp Laos doesn't handle Serializable attribute in derived classes at the moment
			AssignAspectRuntimeInstances();

			// The collection is created before the list is defaulted to empty. With a null list
			// the replace step just yields an empty collection.
			InitializeNamespaceMirrorAggregatesCollection();
			InitializeSpaceDelimitedNamespaceMirrorAggregatesList();
		}

		/// <summary>
		///   Collection of constituent volumes that are part of this SACS HighFlex (infinite) volume
		/// </summary>
		[UsedImplicitly]
		public INotifiableCollection<Volume> Constituents
		{
			get { return constituents.Value; }
		}

		#region IComparable Implementation

		/// <summary>
		/// Always returns 1, whatever is passed in, including null or this instance.
		/// </summary>
		public int CompareTo(object obj)
		{
			return 1;
		}

		#endregion IComparable Implementation

		[OnDeserialized]
		internal void OnDeserialized(StreamingContext context)
		{
			// The collection is NonSerialized, so it has to be rebuilt from the deserialized list
			// and the weak listener registered again.
			InitializeNamespaceMirrorAggregatesCollection();
		}

		#region InfiniteVolume Namespace Aggregates Collection Implementation

		/// <summary>
		///   Collection of mirror Aggregates associated with the SACS HighFlex (infinite) volume.
		/// </summary>
		/// <remarks>
		///   Exposed for data binding purposes only.
		/// </remarks>
		public ObservableCollection<string> NamespaceMirrorAggregates
		{
			get
			{
				RefreshContentsOfNamespaceMirrorAggregatesCollection();
				return namespaceMirrorAggregates;
			}
		}

		/// <summary>
		///   Deletes all managed objects that belong to this instance.
		/// </summary>
		public override void Clear()
		{
			// ToList takes a snapshot first, because Delete may change the model while the query
			// is being enumerated.
			var constituent = from v in Model.OfType<Volume>() where ReferenceEquals(v.InfiniVol, this) select v;

			foreach (var volume in constituent.ToList())
			{
				volume.Delete();
			}

			base.Clear();
		}

		/// <summary>
		///   Gets or sets the 'whitespace' delimited list of Aggregates that mirror the contents of the
		///   SACS HighFlex (infinite) volume namespace constituent.
		/// </summary>
		/// <remarks>
		///   Exposed for data binding purposes only.
		/// </remarks>
		[AutoNotifyProperty]
		public string SpaceDelimitedNamespaceMirrorAggregatesList { get; set; }

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// The base handler runs first, so the mirror synchronization adds to the inherited
			// weak-event handling rather than replacing it.
			base.ReceiveWeakEvent(managerType, sender, e);

			// when the ObservableCollection is updated, update the corresonding delimiter list
			if (ReferenceEquals(sender, namespaceMirrorAggregates) && !updatingNamespaceMirrorAggregates)
			{
				// Rebuilds the list from the collection, which raises PropertyChanged for
				// SpaceDelimitedNamespaceMirrorAggregatesList. That comes back through the second
				// branch, where the Contains check leaves the collection unchanged, so the round
				// trip ends there.
				SpaceDelimitedNamespaceMirrorAggregatesList = string.Join(" ", namespaceMirrorAggregates);
			}
			else if (ReferenceEquals(sender, this) && e is PropertyChangedEventArgs &&
				     ((PropertyChangedEventArgs)e).PropertyName == "SpaceDelimitedNamespaceMirrorAggregatesList")
			{
				// when the delimiter list is updated, update the corresponding ObservableCollection
				ReplaceContentsOfNamespaceMirrorAggregatesCollection();
			}

			return true;
		}

		private void InitializeNamespaceMirrorAggregatesCollection()
		{
			namespaceMirrorAggregates = new ObservableCollection<string>();
			ReplaceContentsOfNamespaceMirrorAggregatesCollection();
			CollectionChangedEventManager.AddListener(namespaceMirrorAggregates, this);
		}

		/// <summary>
		/// If the collection is empty but the list is not, it is filled on first read. This covers
		/// the case where the list was assigned without the change notification reaching this
		/// instance, for example when it is restored by deserialization.
		/// </summary>
		private void RefreshContentsOfNamespaceMirrorAggregatesCollection()
		{
			// check to see if collection is populated
			if (namespaceMirrorAggregates.Count < 1 && !string.IsNullOrEmpty(SpaceDelimitedNamespaceMirrorAggregatesList))
			{
				ReplaceContentsOfNamespaceMirrorAggregatesCollection();
			}
		}

		/// <summary>
		/// Sets the flag so the CollectionChanged events raised by the Adds below are not written
		/// back into the delimited list. The list is split on single spaces and empty entries are
		/// skipped, so "a  b a" adds "a" and "b" once each. Existing items are never removed here,
		/// so only entries missing from the collection get added.
		/// </summary>
		private void ReplaceContentsOfNamespaceMirrorAggregatesCollection()
		{
			updatingNamespaceMirrorAggregates = true;

			string delimitedNamespaceMirrorAggregates = SpaceDelimitedNamespaceMirrorAggregatesList ?? string.Empty;

			foreach (string nextMirrorAggregate in delimitedNamespaceMirrorAggregates.Split(' ').Distinct())
			{
				if (!(string.IsNullOrEmpty(nextMirrorAggregate) || namespaceMirrorAggregates.Contains(nextMirrorAggregate)))
				{
					namespaceMirrorAggregates.Add(nextMirrorAggregate);
				}
			}

			updatingNamespaceMirrorAggregates = false;
		}

		private void InitializeSpaceDelimitedNamespaceMirrorAggregatesList()
		{
			if (SpaceDelimitedNamespaceMirrorAggregatesList == null)
			{
				SpaceDelimitedNamespaceMirrorAggregatesList = string.Empty;
			}
		}

		#endregion InfiniteVolume Namespace Aggregates Collection Implementation

		protected override void DeclareMoreIndexes(IHandleIndexRegistrations registry)
		{
			// The index holds every Volume whose InfiniVol is this exact instance. The
			// Constituents property reads it lazily, so it is only valid after the indexes have
			// been declared.
			constituents = registry.DeclareIndex<Volume>(this, v => ReferenceEquals(v.InfiniVol, this));
		}

		#region PostSharp Aspect Infrastructure

		/// <summary>
		/// The aspect instances are NonSerialized, so they have to exist before the deserialized
		/// field values are assigned and notifications begin.
		/// </summary>
		[OnDeserializing]
		public void OnDeserializing(StreamingContext streamingContext)
		{
			// HACK: Since PostSharp Laos doesn't handle Serializable attribute in derived classes at the moment
			AssignAspectRuntimeInstances();
		}

		/// <summary>
		///   Assigns reconstituted runtime instances of the aspect instances when this class is being deserialized.
		/// </summary>
		private void AssignAspectRuntimeInstances()
		{
			amb = new AutoNotifyPropertyChangedAttribute();
			amb.BaseOnPropertyChanged = OnPropertyChanged;
			amb.BaseOnExtendedPropertyChanged = OnExtendedPropertyChanged;
			amb.RuntimeInitializeInstance();
		}

		/// <summary>
		///   Reinitializes all runtime aspects.
		/// </summary>
		protected override void InitializeAspects()
		{
			base.InitializeAspects();
			AssignAspectRuntimeInstances();
		}

		[NonSerialized]
		private AutoNotifyPropertyChangedAttribute amb;

		#endregion PostSharp Aspect Infrastructure
	}
}
