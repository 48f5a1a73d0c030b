/*
 * Models a virtual filer within a scenario, holding its controller, IP space, name, address,
 * remote partner filer, protocol allow flags and root storage. Volumes and Qtrees are not stored
 * here: they are lazy indexes obtained from a registry, which match items whose VirtualFiler
 * points back to this filer. DeclareIndexes must therefore run before either collection is read,
 * because the lazy fields stay null until then. Delete first unlinks the child items, then drops
 * the controller, and then hands over to the base deletion.
 */
namespace GaldaLor.Synergy.Model.Things
{
    using GaldaLor.Synergy.Core;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.ModelSupport;
    using GaldaLor.Synergy.Model.Things.Interfaces;
    using System;
    using System.Linq;
    using System.Runtime.Serialization;

    [Serializable]
    public class VirtualFiler : BelongsToScenario, IWantToRegisterIndexes, IHaveIPAddress
    {
        /// <summary>
        /// Both index fields are excluded from serialization, so after deserializing they are null
        /// until DeclareIndexes is called again.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<Volume>> volumes;
        [NonSerialized]
        private Lazy<INotifiableCollection<Qtree>> qtrees;

        public VirtualFiler()
        {
            Controller = null;
        }

        public Controller Controller { get; set; }
        public IPSpace IPSpace { get; set; }
        public string Name { get; set; }
        public string IPAddress { get; set; }
        public bool RequiresAddress { get { return true; } }
        public VirtualFiler RemoteVirtualFiler { get; set; }
        public bool AllowCifsProtocol
        {
            get { return allowCifsProtocol; }
            // The setter stores the new value first and then raises a change notification carrying
            // the old value, but only on a real change. For example, going from false to true
            // notifies with false, while setting true over true raises nothing.
            set { var originalValue = allowCifsProtocol; allowCifsProtocol = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("AllowCifsProtocol", originalValue); }
        }
        private bool allowCifsProtocol;
        public bool AllowRshProtocol
        {
            get { return allowRshProtocol; }
            set { var originalValue = allowRshProtocol; allowRshProtocol = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("AllowRshProtocol", originalValue); }
        }
        private bool allowRshProtocol;
        public bool AllowNfsProtocol
        {
            get { return allowNfsProtocol; }
            set { var originalValue = allowNfsProtocol; allowNfsProtocol = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("AllowNfsProtocol", originalValue); }
        }
        private bool allowNfsProtocol;
        public bool AllowFtpProtocol
        {
            get { return allowFtpProtocol; }
            set { var originalValue = allowFtpProtocol; allowFtpProtocol = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("AllowFtpProtocol", originalValue); }
        }
        private bool allowFtpProtocol;
        public bool AllowIscsiProtocol
        {
            get { return allowIscsiProtocol; }
            set { var originalValue = allowIscsiProtocol; allowIscsiProtocol = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("AllowIscsiProtocol", originalValue); }
        }
        private bool allowIscsiProtocol;
        public bool AllowHttpProtocol
        {
            get { return allowHttpProtocol; }
            set { var originalValue = allowHttpProtocol; allowHttpProtocol = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("AllowHttpProtocol", originalValue); }
        }
        private bool allowHttpProtocol;
        public ICanBeRootStorage RootStorage { get; set; }

        public INotifiableCollection<Volume> Volumes { get { return volumes.Value; } }
        public INotifiableCollection<Qtree> Qtrees { get { return qtrees.Value; } }

        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            // The predicates select volumes and qtrees by their back-reference to this filer, so
            // the contents follow each item's VirtualFiler property.
            volumes = registry.DeclareIndex<Volume>(this, v => v.VirtualFiler == this);
            qtrees = registry.DeclareIndex<Qtree>(this, q => q.VirtualFiler == this);
        }

        public void Clear()
        {
            // Each index is copied to a list first, because setting VirtualFiler to null makes an
            // item fail the index predicate while the loop is still walking the items.
            Volumes.ToList().ForEach(v => v.VirtualFiler = null);
            Qtrees.ToList().ForEach(q => q.VirtualFiler = null);
        }

        public override void Delete()
        {
            // Children are unlinked before base deletion runs, so they do not keep pointing at a
            // deleted filer.
            Clear();
            Controller = null;
            base.Delete();
        }

        /// <summary>
        /// Runs before serialized fields are restored and does no work.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializing(StreamingContext streamingContext)
        {
        }
    }
}
