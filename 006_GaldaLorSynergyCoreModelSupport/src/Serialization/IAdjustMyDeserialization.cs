/*
 * Extends ISerializable with a hook that receives an IAdjustSerializationEntries, through which an
 * implementer can replace an entry's value or retarget it to another property.
 */
namespace GaldaLor.Synergy.Core.ModelSupport.Serialization {
    /// <summary>
    /// Certain serializable objects will implement this interface when they're renamed, so they can reactively
    /// change how deserialization reconstitutes their contents.
    /// </summary>
    public interface IAdjustMyDeserialization : System.Runtime.Serialization.ISerializable {
        void AdjustDeserialization(IAdjustSerializationEntries assistant);
    }
}
