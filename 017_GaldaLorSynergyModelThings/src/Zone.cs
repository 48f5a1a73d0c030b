/*
 * Models a zone, which refers to a switch and a zone set and holds zone members, along with the
 * member type itself. A zone does not store its member list; the registry builds a lazy index of
 * every ZoneMember whose Zone is this zone, so membership follows each member's Zone property.
 * Deleting a zone first calls DeleteAll on that index, then drops its own references.
 */
using System;
using GaldaLor.Synergy.Core;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [AutoNotifyPropertyChanged]
    public class Zone : BelongsToScenario, IWantToRegisterIndexes
    {
        /// <summary>
        /// Because this field is NonSerialized, it is null after deserialization until
        /// DeclareIndexes runs again, and reading Members before then fails.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<ZoneMember>> members;

        public Zone()
        {
            Switch = null;
            ZoneSet = null;
        }

        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            members = registry.DeclareIndex<ZoneMember>(this, m => m.Zone == this);
        }


        public Switch Switch { get; set; }

        public ZoneSet ZoneSet { get; set; }

        public string Name { get; set; }

        public INotifiableCollection<ZoneMember> Members
        {
            get { return members.Value; }
        }

        public bool Existing { get; set; }

        public void Clear()
        {
            Members.DeleteAll();
        }

        public override void Delete()
        {
            Clear();

            Switch = null;

            ZoneSet = null;

            base.Delete();
        }
    }

    [Serializable]
    [AutoNotifyPropertyChanged]
    public class ZoneMember : BelongsToScenario
    {
        public ZoneMember()
        {
            Zone = null;

            // Initialize the property value
            MemberType = -1;
        }

        public Zone Zone { get; set; }

        public string Name { get; set; }

        public bool Existing { get; set; }

        public int MemberType { get; set; }

        public override void Delete()
        {
            Zone = null;

            base.Delete();
        }
    }
}
