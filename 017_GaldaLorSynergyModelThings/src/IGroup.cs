/*
 * Models a storage initiator group whose member list is held twice: as a space-delimited string
 * and as an observable collection. Weak event listeners keep the two in step in both directions.
 * The string is the serialized form, and the collection is rebuilt from it at construction and
 * after deserialization. A shared updatingMembers flag stops each side's update from echoing back.
 * The group's LUN mappings come from an index that the registry supplies through DeclareIndexes,
 * and deleting the group deletes those mappings first.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Windows;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
	[Serializable]
	[AutoNotifyPropertyChanged]
	public class IGroup : BelongsToScenario, IWantToRegisterIndexes, IWeakEventListener
	{
		/// <summary>
		/// Filled only by DeclareIndexes, so LunMappings, Clear and Delete need that call to have
		/// happened first.
		/// </summary>
		[NonSerialized]
		private Lazy<INotifiableCollection<LunMapping>> lunMappings;

		[NonSerialized]
		private ObservableCollection<string> members;
		/// <summary>
		/// True while one side is being written from the other, so the change event this raises is
		/// ignored instead of rewriting the source.
		/// </summary>
		private bool updatingMembers;

		public string Name { get; set; }

		public Controller Controller { get; set; }

		public Portset Portset { get; set; }

		[GetValuesFromStringConstantsOnAttribute(typeof (Protocols))]
		public string Protocol { get; set; }

		// "OS Type" specifies the operating system of the IGroup's intended initiator(s)
		[GetValuesFromStringConstantsOnAttribute(typeof (OSTypes))]
		public string OSType { get; set; }

		// Static class
		[ProvidesStringConstantsForAttribute(typeof (IGroup), "OSType")]
		public static class OSTypes
		{
			public static StringConstantCollection GetMap()
			{
				return StringConstantCollection.From(typeof (OSTypes));
			}
		}

		// Static class
		[ProvidesStringConstantsForAttribute(typeof (IGroup), "Protocol")]
		[ProvidesStringConstantsForAttribute(typeof (IGroup), "Initiator")]
		public static class Protocols
		{
			public static StringConstantCollection GetMap()
			{
				return StringConstantCollection.From(typeof (Protocols));
			}
		}

		public string SpaceDelimitedMemberList { get; set; }

		public ObservableCollection<string> Members
		{
			get { return members; }
		}

		public bool SupportALUA { get; set; }

		public IGroup()
		{
			Protocol = "";
			OSType = "";
			InitializeMembersCollection();
			InitializeSpaceDelimitedMemberList();
		}

		/// <summary>
		/// The members collection is not serialized, so it is rebuilt from the deserialized string
		/// and its listeners are registered again.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			InitializeMembersCollection();
		}

		private void InitializeMembersCollection()
		{
			members = new ObservableCollection<string>();
			ReplaceContentsOfMembersCollection();
			// The weak listener is registered on the members collection and on the group's own
			// SpaceDelimitedMemberList changes, so either side keeps the other up to date.
			CollectionChangedEventManager.AddListener(members, this);
			PropertyChangedEventManager.AddListener((INotifyPropertyChanged) this, this, "SpaceDelimitedMemberList");
		}

		/// <summary>
		/// Splits on single spaces and skips empty tokens and repeats. For "a  b a" the collection
		/// becomes [a, b] but the string keeps its original form, because the Clear and Add events
		/// arrive while the flag is set.
		/// </summary>
		private void ReplaceContentsOfMembersCollection()
		{
			updatingMembers = true;
			members.Clear();
			var membersString = SpaceDelimitedMemberList ?? string.Empty;
			foreach (var member in membersString.Split(' '))
			{
				if (!String.IsNullOrEmpty(member) && !members.Contains(member))
				{
					members.Add(member);
				}
			}
			updatingMembers = false;
		}

		private void InitializeSpaceDelimitedMemberList()
		{
			if (SpaceDelimitedMemberList == null)
			{
				SpaceDelimitedMemberList = string.Empty;
			}
		}

		public void Clear()
		{
			// Delete any lun mappings that still exist.
			LunMappings.DeleteAll();
		}

		/// <summary>
		/// Mappings are removed and the controller reference is dropped before the base deletion
		/// runs.
		/// </summary>
		public override void Delete()
		{
			Clear();
			Controller = null;
			base.Delete();
		}

		public INotifiableCollection<LunMapping> LunMappings
		{
			get { return lunMappings.Value; }
		}

		void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
		{
			lunMappings = registry.DeclareIndex<LunMapping>(this, lunMapping => (lunMapping.IGroup == this));
		}

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (ReferenceEquals(sender, members) && !updatingMembers)
			{
				updatingMembers = true;
				// Joining [a, b] gives "a b".
				SpaceDelimitedMemberList = string.Join(" ", members);
				updatingMembers = false;
			}
			else if (ReferenceEquals(sender, this) && !updatingMembers && e is PropertyChangedEventArgs &&
			         ((PropertyChangedEventArgs) e).PropertyName == "SpaceDelimitedMemberList")
			{
				ReplaceContentsOfMembersCollection();
			}
			return true;
		}
	}
}
