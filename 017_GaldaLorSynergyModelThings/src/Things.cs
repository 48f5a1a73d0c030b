#region Using Directives
using System;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport.Serialization;
using PostSharp.Aspects;

#endregion

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// This is the object that represents an NFS Export on a Qtree
    /// </summary>
    [Serializable]
    public class NFSExport : BelongsToScenario, IHavePath, IAdjustMyDeserialization, ISerializable
    {
        #region Constructors
        /// <summary>
        /// The default constructor
        /// </summary>
        public NFSExport()
        {
            // Strings start empty rather than null, so a new export has no null Hostname,
            // RelativePath or ExportString.
            InitializeNotifier();
            Hostname = string.Empty;
            RelativePath = string.Empty;
            ExportString = string.Empty;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Clear this instance
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// Deletes this instance
        /// </summary>
        public override void Delete()
        {
            // Links are cleared before base.Delete so this export no longer refers to its qtree,
            // volume or controller once deleted.
            Clear();

            Qtree = null;
            Volume = null;
            Controller = null;
            base.Delete();
        }

        /// <summary>
        /// Allows the serialization code to move things from old property locations to new property locations
        /// </summary>
        /// <param name="assistant">Use this instance to handle all the bookkeeping for you</param>
        void IAdjustMyDeserialization.AdjustDeserialization(IAdjustSerializationEntries assistant)
        {
            //0.2.0.0 -> 0.3.0.0 extracting relative paths to another class
            if (assistant.OriginalEntry.MatchesProperty<string>("Path"))
            {
                // Files saved under the older layout stored this value under "Path"; it is
                // redirected into RelativePath so those files still load.
                assistant.ChangeTargetToProperty("RelativePath");
            }
        }

        /// <summary>
        /// Serializes this instance
        /// </summary>
        /// <param name="info">The info</param>
        /// <param name="context">The streaming context</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationAssistant.GetObjectData(this, info, context);
        }

        /// <summary>
        /// Deserializes this instance
        /// </summary>
        /// <param name="info">The info</param>
        /// <param name="context">The streaming context</param>
        protected NFSExport(SerializationInfo info, StreamingContext context)
        {
            // Set up the notifier before SetObjectData fills in properties, so that property
            // assignments made while restoring find a live notifier.
            InitializeNotifier();
            SerializationAssistant.SetObjectData(this, info, context);
        }

        /// <summary>
        /// Serializes this instance
        /// </summary>
        /// <param name="info">The info</param>
        /// <param name="context">The streaming context</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationAssistant.GetObjectData(this, info, context);
        }
        #endregion

        // AutoNotifyPropertyChanged

        #region Aspect Set-up Code
        /// <summary>
        /// The aspect from which each instance's notifier is created
        /// </summary>
        private static readonly AutoNotifyPropertyChangedAttribute NotifierAspect = new AutoNotifyPropertyChangedAttribute();

        /// <summary>
        /// This instance's PropertyChanged notification provider
        /// </summary>
        [NonSerialized]
        private AutoNotifyPropertyChangedAttribute _myNotifier;

        /// <summary>
        /// Initialize this instance's aspects
        /// </summary>
        private void InitializeNotifier()
        {
            // Each instance gets its own notifier made from the shared static aspect, so
            // property-change notification is wired per object rather than shared between
            // instances.
            _myNotifier = (AutoNotifyPropertyChangedAttribute)NotifierAspect.CreateInstance(new AdviceArgs(this));
            // The notifier raises events through this object's own OnPropertyChanged and
            // OnExtendedPropertyChanged, so these two hooks must be assigned before
            // RuntimeInitializeInstance runs.
            _myNotifier.BaseOnPropertyChanged = this.OnPropertyChanged;
            _myNotifier.BaseOnExtendedPropertyChanged = this.OnExtendedPropertyChanged;
            _myNotifier.RuntimeInitializeInstance();
        }

        /// <summary>
        /// This gets called during deserialization
        /// </summary>
        /// <param name="streamingContext">Who cares</param>
        [OnDeserializing]
        public void OnDeserializing(StreamingContext streamingContext)
        {
            // The notifier field is NonSerialized and the deserializing path skips the default
            // constructor, so without this call a restored object would have no notifier.
            InitializeNotifier();
        }

        /// <summary>
        /// This gets called by our base object to setup all the things
        /// </summary>
        protected override void InitializeAspects()
        {
            // The base class's aspects are set up first, and this class's notifier is added after
            // them.
            base.InitializeAspects();
            InitializeNotifier();
        }
        #endregion

        // Properties and Fields
        #region Properties and Fields

        private Controller _Controller;
        public Controller Controller
        {
            get { return _Controller; }
            set { var originalValue = _Controller; _Controller = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Controller", originalValue); }
        }

        private Volume _Volume;
        /// <summary>
        /// Changing the volume can change the computed FullPath, so listeners of FullPath are also
        /// notified.
        /// </summary>
        [AlsoNotifyForDerivedProperties("FullPath")]
        public Volume Volume
        {
            get { return _Volume; }
            set
            {
                var originalValue = _Volume;
                _Volume = value;
                if (!Equals(originalValue, value))
                {
                    OnExtendedPropertyChanged("Volume", originalValue);
                    OnExtendedPropertyChanged("FullPath", ExtendedPropertyChangedEventArgs.OriginalValueOmittedForChangeToDerivedProperty);
                }
            }
        }

        private Qtree _Qtree;
        /// <summary>
        /// Changing the qtree changes PathParent and therefore FullPath, so FullPath listeners are
        /// notified as well.
        /// </summary>
        [AlsoNotifyForDerivedProperties("FullPath")]
        public Qtree Qtree
        {
            get { return _Qtree; }
            set
            {
                var originalValue = _Qtree;
                _Qtree = value;
                if (!Equals(originalValue, value))
                {
                    OnExtendedPropertyChanged("Qtree", originalValue);
                    OnExtendedPropertyChanged("FullPath", ExtendedPropertyChangedEventArgs.OriginalValueOmittedForChangeToDerivedProperty);
                }
            }
        }

        public IContainObjectsWithRelativePaths PathParent
        {
            get
            {
                // Qtree takes priority over Volume as the path parent; when neither is set this
                // returns null, and FullPath is then built with no parent.
                IContainObjectsWithRelativePaths temp = Qtree;
                if (Qtree == null)
                {
                    temp = Volume;
                }
                return temp;
            }
        }


        #region Hostname

        private string _Hostname;
        public string Hostname
        {
            get { return _Hostname; }
            set { _Hostname = value; }
        }

        #endregion

        #region RelativePath

        private string _RelativePath;
        /// <summary>
        /// FullPath is derived from RelativePath, so a change here also raises a change for
        /// FullPath.
        /// </summary>
        [AlsoNotifyForDerivedProperties("FullPath")]
        public string RelativePath
        {
            get { return _RelativePath; }
            set
            {
                var originalValue = _RelativePath;
                _RelativePath = value;
                if (!Equals(originalValue, value))
                {
                    OnExtendedPropertyChanged("RelativePath", originalValue);
                    OnExtendedPropertyChanged("FullPath", ExtendedPropertyChangedEventArgs.OriginalValueOmittedForChangeToDerivedProperty);
                }
            }
        }

        #endregion

        #region ExportString

        private string _ExportString;
        public string ExportString
        {
            get { return _ExportString; }
            set { _ExportString = value; }
        }
        #endregion

        #region Full Path
        /// <summary>
        /// Gets the fully qualified path
        /// </summary>
        public string FullPath
        {
            // Computed on every read from PathParent and RelativePath; nothing is cached, so it
            // always reflects the current parent.
            get { return ExtendsToProvidePath.GetFullPath(this); }
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// This is the object that represents a CIFS Share on a Qtree
    /// </summary>
    [Serializable]
    public class CIFSShare : BelongsToScenario, IHavePath, IAdjustMyDeserialization, ISerializable
    {
        #region Constructors
        /// <summary>
        /// The default constructor
        /// </summary>
        public CIFSShare()
        {
            InitializeNotifier();
            // A new share always starts with an empty access list rather than null; Name and
            // RelativePath, unlike in NFSExport, start as null.
            AccessControlList = new AccessControlList();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Deletes this instance
        /// </summary>
        public override void Delete()
        {
            // The access list and parent links are dropped before base.Delete, so a deleted share
            // holds no references to them.
            this.AccessControlList = null;

            Qtree = null;
            Volume = null;
            base.Delete();
        }

        /// <summary>
        /// Allows the serialization code to move things from old property locations to new property locations
        /// </summary>
        /// <param name="assistant">Use this instance to handle all the bookkeeping for you</param>
        void IAdjustMyDeserialization.AdjustDeserialization(IAdjustSerializationEntries assistant)
        {
            //0.2.0.0 -> 0.3.0.0 extracting relative paths to another class
            if (assistant.OriginalEntry.MatchesProperty<string>("OtherPath"))
            {
                // Files saved under the older layout stored this value under "OtherPath"; it is
                // redirected into RelativePath so those files still load.
                assistant.ChangeTargetToProperty("RelativePath");
            }
        }

        /// <summary>
        /// Serializes this instance
        /// </summary>
        /// <param name="info">The info</param>
        /// <param name="context">The streaming context</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationAssistant.GetObjectData(this, info, context);
        }

        /// <summary>
        /// Deserializes this instance
        /// </summary>
        /// <param name="info">The info</param>
        /// <param name="context">The streaming context</param>
        protected CIFSShare(SerializationInfo info, StreamingContext context)
        {
            // The notifier must exist before SetObjectData assigns restored values.
            InitializeNotifier();
            SerializationAssistant.SetObjectData(this, info, context);
        }

        /// <summary>
        /// Serializes this instance
        /// </summary>
        /// <param name="info">The info</param>
        /// <param name="context">The streaming context</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationAssistant.GetObjectData(this, info, context);
        }
        #endregion

        // AutoNotifyPropertyChanged

        #region Aspect Set-up Code
        /// <summary>
        /// The aspect from which each instance's notifier is created
        /// </summary>
        private static readonly AutoNotifyPropertyChangedAttribute NotifierAspect = new AutoNotifyPropertyChangedAttribute();

        /// <summary>
        /// This instance's PropertyChanged notification provider
        /// </summary>
        [NonSerialized]
        private AutoNotifyPropertyChangedAttribute _myNotifier;

        /// <summary>
        /// Initialize this instance's aspects
        /// </summary>
        private void InitializeNotifier()
        {
            _myNotifier = (AutoNotifyPropertyChangedAttribute)NotifierAspect.CreateInstance(new AdviceArgs(this));
            _myNotifier.BaseOnPropertyChanged = this.OnPropertyChanged;
            _myNotifier.BaseOnExtendedPropertyChanged = this.OnExtendedPropertyChanged;
            _myNotifier.RuntimeInitializeInstance();
        }

        /// <summary>
        /// This gets called during deserialization
        /// </summary>
        /// <param name="streamingContext">Who cares</param>
        [OnDeserializing]
        public void OnDeserializing(StreamingContext streamingContext)
        {
            // The notifier is NonSerialized and must be rebuilt for each deserialized instance.
            InitializeNotifier();
        }

        /// <summary>
        /// This gets called by our base object to setup all the things
        /// </summary>
        protected override void InitializeAspects()
        {
            base.InitializeAspects();
            InitializeNotifier();
        }
        #endregion

        // Properties and Fields
        #region Properties and Fields
        #region Name

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        #endregion

        #region Volume
        private Volume _Volume;
        [AlsoNotifyForDerivedProperties("FullPath")]
        public Volume Volume
        {
            get { return _Volume; }
            set
            {
                var originalValue = _Volume;
                _Volume = value;
                if (!Equals(originalValue, value))
                {
                    OnExtendedPropertyChanged("Volume", originalValue);
                    OnExtendedPropertyChanged("FullPath", ExtendedPropertyChangedEventArgs.OriginalValueOmittedForChangeToDerivedProperty);
                }
            }
        }
        #endregion

        private Qtree _Qtree;
        [AlsoNotifyForDerivedProperties("FullPath")]
        public Qtree Qtree
        {
            get { return _Qtree; }
            set
            {
                var originalValue = _Qtree;
                _Qtree = value;
                if (!Equals(originalValue, value))
                {
                    OnExtendedPropertyChanged("Qtree", originalValue);
                    OnExtendedPropertyChanged("FullPath", ExtendedPropertyChangedEventArgs.OriginalValueOmittedForChangeToDerivedProperty);
                }
            }
        }

        public IContainObjectsWithRelativePaths PathParent
        {
            get
            {
                // Qtree takes priority over Volume; when neither is set this returns null.
                IContainObjectsWithRelativePaths temp = Qtree;
                if (Qtree == null)
                {
                    temp = Volume;
                }
                return temp;
            }
        }

        #region RelativePath

        private string _RelativePath;
        /// <summary>
        /// FullPath depends on RelativePath, so FullPath listeners are notified when it changes.
        /// </summary>
        [AlsoNotifyForDerivedProperties("FullPath")]
        public string RelativePath
        {
            get { return _RelativePath; }
            set
            {
                var originalValue = _RelativePath;
                _RelativePath = value;
                if (!Equals(originalValue, value))
                {
                    OnExtendedPropertyChanged("RelativePath", originalValue);
                    OnExtendedPropertyChanged("FullPath", ExtendedPropertyChangedEventArgs.OriginalValueOmittedForChangeToDerivedProperty);
                }
            }
        }
        
        #endregion

        #region AccessControlList

        private AccessControlList _AccessControlList;
        public AccessControlList AccessControlList
        {
            get { return _AccessControlList; }
            set { _AccessControlList = value; }
        }

        #region Full Path
        /// <summary>
        /// Gets the fully qualified path
        /// </summary>
        public string FullPath
        {
            // Recomputed on each read from the current PathParent and RelativePath.
            get { return ExtendsToProvidePath.GetFullPath(this); }
        }
        #endregion	

        #endregion

        #endregion
    }
}
