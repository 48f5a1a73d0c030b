using System;
using System.Runtime.Serialization;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Serialization;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Represents a Site (the grouping of things at a single geographical location).
    /// </summary>
    [Serializable]
    [AutoNotifyPropertyChanged]
    public class Site : BelongsToScenario, IWantToRegisterIndexes, IAdjustMyDeserialization, ISerializable
    {
        /// <summary>
        /// Marked non-serialized because the index is rebuilt rather than stored; it stays unset
        /// until DeclareIndexes runs, so it must run before Members is read.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<IBelongToSite>> members;

        /// <summary>
        /// Gets or sets the name of the site.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Site"/> class.
        /// </summary>
        public Site() :  base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Site"/> class from serialized data.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected Site(SerializationInfo info, StreamingContext context)
        {
            // The deserialization constructor does not chain to the base constructors, so all
            // state restored here comes from the assistant.
            SerializationAssistant.SetObjectData(this, info, context);
        }

        /// <summary>
        /// Gets the gets the collection of machines, racks, and rows that
        ///  belong to the site.
        /// </summary>
        public INotifiableCollection<IBelongToSite> Members
        {
            // Reading this before DeclareIndexes has run throws a null reference, because the lazy
            // holder is only assigned there.
            get { return members.Value; }
        }

        /// <summary>
        /// Declares the indexes.
        /// </summary>
        /// <param name="registry">A handle to the registration mechanism used to define new indexes for this instance.</param>
        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            // The index keeps every site member whose Site property refers to this very instance,
            // so the membership follows each member's own Site value and nothing is added by hand.
            members = registry.DeclareIndex<Model.Things.IBelongToSite>(this, m => m.Site == this);
        }

        /// <summary>
        /// Adjusts the serialized entries before deserialization.
        /// </summary>
        /// <param name="assistant">The assistant used to adjust the entries.</param>
        public void AdjustDeserialization(IAdjustSerializationEntries assistant)
        {
        }

        /// <summary>
        /// Populates the serialization information with the data of this instance.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialization goes through the shared assistant so that it stays symmetric with the
            // deserialization constructor.
            SerializationAssistant.GetObjectData(this, info, context);
        }
    }
}
