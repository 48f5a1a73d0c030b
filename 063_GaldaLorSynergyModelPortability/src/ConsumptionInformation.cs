using System;
using System.Xml.Serialization;
using System.Xml;
namespace GaldaLor.Synergy.Model.Portability
{
    /// <summary>
    /// Holds space figures for either a volume or a LUN. The letter tags on the properties (A to F)
    /// name the figures that the derived totals combine.
    /// </summary>
    [Serializable]
    public class ConsumptionInformation:IXmlSerializable
    {
        /// <summary>
        /// Allocated and UsedIncludingMetadataToMaintainFlexibleVolume are not set here and so keep
        /// the long default of 0.
        /// </summary>
        public ConsumptionInformation()
        {
            SizeAfterSnapshotReserve = 0;
            UsedByData = 0; 
            AvailableForAdditionalData = 0;
            SizeOfSnapshotReserve = 0;
            UsedBySnapshots = 0;
            AvailableInSnapshotReserve = 0;
            SizeAfterSnapshotReserve = 0;
            LunReserved = 0;
            Deduped = false;
            Saved = 0;
            SavedPct = 0;
            ClonesName = string.Empty;
        }

        public long SizeAfterSnapshotReserve { get; set; } //A: VOL = total volume size; LUN = total volume size
        public long UsedByData { get; set; }  //B: VOL = total data usage; LUN = Total Used 
        /// <summary>
        /// This is stored, not computed, so whoever sets A or B must also set C. For example, A=100
        /// and B=130 gives C=0, not -30.
        /// </summary>
        public long AvailableForAdditionalData { get; set; } //C: VOL = MAX(0,A-B); LUN = MAX(0, A-B)

        public long SizeOfSnapshotReserve { get; set; } //D: VOL = size of snapshot reserve; LUN = size of snapshot reserve (entire volume)
        public long UsedBySnapshots { get; set; } //E: VOL = snapshot usage; LUN = snapshot usage
        /// <summary>
        /// This is stored like C, so D or E changes must be followed by setting F. For example,
        /// D=20 and E=5 gives F=15.
        /// </summary>
        public long AvailableInSnapshotReserve { get; set; } //F: VOL = MAX(0,D-E); LUN = MAX(0, D-E)

        /// <summary>
        /// The total is always derived and never serialized. For example, A=100 and D=20 gives 120.
        /// </summary>
        public long TotalSizeIncludingSnapshotReserve { get { return SizeAfterSnapshotReserve + SizeOfSnapshotReserve; } } //A+D
        public long TotalUsedIncludingSnapshots { get { return UsedByData + UsedBySnapshots; } } //B+E
        /// <summary>
        /// The two stored values are summed as they are, so this is only accurate if C and F were
        /// kept at MAX(0, ...).
        /// </summary>
        public long TotalAvailableIncludingSnapshotReserve { get { return AvailableForAdditionalData + AvailableInSnapshotReserve; } } //C+F

        public long LunReserved { get; set; } //VOL = sum of all LUN size; LUN = size of LUN
        public bool Deduped { get; set; } //VOL = Reprsents whether the volume is deduped; LUN = is quivalend to OS type == WMware
        public long Saved { get; set; } //VOL = The bytes saved when dedupe is saving space; 0 otherwise

        /// <summary>
        /// This is a whole number, not a fraction, because the type is long.
        /// </summary>
        public long SavedPct { get; set; } //VOL = The percent saved when dedupe is saving space; 0 Otherwise;   

        public long Allocated { get; set; }

        public long UsedIncludingMetadataToMaintainFlexibleVolume { get; set; }

        public string ClonesName { get; set; }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable pattern when no schema is supplied.
            return null;
        }

        /// <summary>
        /// Every value is read by name from the reader's current node. A name that is missing
        /// returns null, so the ToString call then throws a NullReferenceException. Text that is
        /// not numeric or not a boolean makes Convert throw a FormatException.
        /// The reader is then moved past the element, as the serializer expects.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            SizeAfterSnapshotReserve = Convert.ToInt64(reader["SizeAfterSnapshotReserve"].ToString());
            UsedByData= Convert.ToInt64(reader["UsedByData"].ToString());
            AvailableForAdditionalData = Convert.ToInt64(reader["AvailableForAdditionalData"].ToString());
            SizeOfSnapshotReserve = Convert.ToInt64(reader["SizeOfSnapshotReserve"].ToString());
            UsedBySnapshots = Convert.ToInt64(reader["UsedBySnapshots"].ToString());
            AvailableInSnapshotReserve = Convert.ToInt64(reader["AvailableInSnapshotReserve"].ToString());
            LunReserved = Convert.ToInt64(reader["LunReserved"].ToString());
            Deduped = Convert.ToBoolean(reader["Deduped"].ToString());
            Saved = Convert.ToInt64(reader["Saved"].ToString());
            SavedPct = Convert.ToInt64(reader["SavedPct"].ToString()); 
            Allocated = Convert.ToInt64(reader["Allocated"].ToString());
            UsedIncludingMetadataToMaintainFlexibleVolume = Convert.ToInt64(reader["UsedIncludingMetadataToMaintainFlexibleVolume"].ToString());
            // The XML name is "CloneName" in both directions, although the property is ClonesName.
            // Renaming either name breaks files already written.
            ClonesName = reader["CloneName"].ToString();
            // Past the element, so the serializer goes on at the next node.
            reader.Skip();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Attribute names must match the names ReadXml looks up. Derived totals are not written
            // because they are recomputed from the stored parts.
            writer.WriteAttributeString("SizeAfterSnapshotReserve", this.SizeAfterSnapshotReserve.ToString());
            writer.WriteAttributeString("UsedByData", this.UsedByData.ToString());
            writer.WriteAttributeString("AvailableForAdditionalData", this.AvailableForAdditionalData.ToString());
            writer.WriteAttributeString("SizeOfSnapshotReserve", this.SizeOfSnapshotReserve.ToString());
            writer.WriteAttributeString("UsedBySnapshots", this.UsedBySnapshots.ToString());
            writer.WriteAttributeString("AvailableInSnapshotReserve", this.AvailableInSnapshotReserve.ToString());
            writer.WriteAttributeString("LunReserved", this.LunReserved.ToString());
            // bool.ToString writes "True" or "False", which Convert.ToBoolean reads back.
            writer.WriteAttributeString("Deduped", this.Deduped.ToString());
            writer.WriteAttributeString("Saved", this.Saved.ToString());
            writer.WriteAttributeString("SavedPct", this.SavedPct.ToString());
            writer.WriteAttributeString("Allocated", this.Allocated.ToString());
            writer.WriteAttributeString("UsedIncludingMetadataToMaintainFlexibleVolume", this.UsedIncludingMetadataToMaintainFlexibleVolume.ToString());
            // This throws if ClonesName has been set to null. The constructor starts it as empty.
            writer.WriteAttributeString("CloneName", this.ClonesName.ToString());
        }

    }
}
