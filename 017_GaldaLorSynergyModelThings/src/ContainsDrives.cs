/*
 * Abstract base for scenario objects that hold drives: it links each one to a StorageSystem and
 * exposes a live index of the drives whose Container is this object. Subclasses add their own
 * indexes through DeclareMoreIndexes, which runs right after the drive index is declared.
 * Serialization is custom: GetObjectData and the protected deserializing constructor both hand the
 * work to SerializationAssistant, and AdjustDeserialization supplies the type-specific entry
 * adjustments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

using GaldaLor.Synergy.Model.Things.Interfaces;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Core.ModelSupport.Serialization;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    public abstract class ContainsDrives : BelongsToScenario, IWantToRegisterIndexes, IAdjustMyDeserialization, ISerializable
    {
        /// <remarks>XMLSerializable</remarks>
        public StorageSystem StorageSystem { get; set; }


        [NonSerialized]
        private Lazy<INotifiableCollection<Drive>> _drives;

        /// <summary>
        /// 与ContainsDrives关联的Drive
        /// </summary>
        public INotifiableCollection<Drive> Drives
        {
            get { return _drives.Value; }
        }


        protected ContainsDrives()
        {
            this.InitializeAspects();
        }

        #region IWantToRegisterIndexes Members

        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            this._drives = registry.DeclareIndex<Drive>(
                this, drive => drive.Container == this);

            // This runs after _drives is assigned, so an override can already read Drives.
            this.DeclareMoreIndexes(registry);
        }

        /// <summary>
        /// 由子类重写添加更多的表
        /// </summary>
        protected virtual void DeclareMoreIndexes(IHandleIndexRegistrations registry)
        {
        }

        #endregion

        private void Clear()
        {
            this.Drives.DeleteAll();
        }

        public override void Delete()
        {
            // Drives indexed to this container are deleted before the base deletion. Clear reads
            // the lazy index, so DeclareIndexes must have run first.
            this.Clear();
            base.Delete();
        }

        protected ContainsDrives(SerializationInfo info, StreamingContext context)
        {
            // Aspects are initialized before SerializationAssistant fills in the fields, in the
            // same order as in the parameterless constructor.
            this.InitializeAspects();
            SerializationAssistant.SetObjectData(this, info, context);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationAssistant.GetObjectData(this, info, context);
        }

        public void AdjustDeserialization(IAdjustSerializationEntries assistant)
        {
            AdjustsDeserializationOfContainsDrivesObjects.AdjustDeserialization(assistant);
        }
    }



}
